// Stand-in for the SmartFox 1.x client's SFSEvent: plain replacement so the game's scripts run without the
// SmartFox library. The static events the game subscribes to; SmartFoxClient raises them from its reader thread.
using System.Collections;

namespace SmartFoxClientAPI
{
	public static class SFSEvent
	{
		public delegate void OnConnectionDelegate(bool success, string error);
		public delegate void OnConnectionLostDelegate();
		public delegate void OnLoginDelegate(bool success, string name, string error);
		public delegate void OnLogoutDelegate();
		public delegate void OnRoomListUpdateDelegate(Hashtable roomList);
		public delegate void OnJoinRoomDelegate(Data.Room room);
		public delegate void OnPublicMessageDelegate(string message, Data.User sender, int roomId);
		public delegate void OnDebugMessageDelegate(string message);
		public delegate void OnExtensionResponseDelegate(object data, string type);

		public static event OnConnectionDelegate onConnection;
		public static event OnConnectionLostDelegate onConnectionLost;
		public static event OnLoginDelegate onLogin;
		public static event OnLogoutDelegate onLogout;
		public static event OnRoomListUpdateDelegate onRoomListUpdate;
		public static event OnJoinRoomDelegate onJoinRoom;
		public static event OnPublicMessageDelegate onPublicMessage;
		public static event OnDebugMessageDelegate onDebugMessage;
		public static event OnExtensionResponseDelegate onExtensionResponse;

		internal static void RaiseConnection(bool success, string error) { onConnection?.Invoke(success, error); }
		internal static void RaiseConnectionLost() { onConnectionLost?.Invoke(); }
		internal static void RaiseLogin(bool success, string name, string error) { onLogin?.Invoke(success, name, error); }
		internal static void RaiseLogout() { onLogout?.Invoke(); }
		internal static void RaiseRoomListUpdate(Hashtable roomList) { onRoomListUpdate?.Invoke(roomList); }
		internal static void RaiseJoinRoom(Data.Room room) { onJoinRoom?.Invoke(room); }
		internal static void RaisePublicMessage(string message, Data.User sender, int roomId) { onPublicMessage?.Invoke(message, sender, roomId); }
		internal static void RaiseDebugMessage(string message) { onDebugMessage?.Invoke(message); }
		internal static void RaiseExtensionResponse(object data, string type) { onExtensionResponse?.Invoke(data, type); }
	}
}
