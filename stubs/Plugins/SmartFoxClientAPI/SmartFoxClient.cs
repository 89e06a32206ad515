// Stand-in for the SmartFox 1.x client (SmartFoxClientAPI.SmartFoxClient): plain replacement so the game's
// scripts run without the SmartFox library. It talks TCP to the address it is given and raises the SFSEvent
// events from its reader thread.
// Wire framing (this project's own, shared with stubs/GameServer): one UTF-8 line per message, fields
// separated by tabs; inside a field '\' '\t' '\n' '\r' are written as \\ \t \n \r.
//   client -> server: login zone name pass | logout | join idOrName | xt ext cmd type param...
//   server -> client: login 1|0 name error | logout | rooms (id name private)... | join id name private
//                     | pub roomId userId userName message | xt data   (data = "module%room%action%json")
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SmartFoxClientAPI
{
	public class SmartFoxClient
	{
		class Link
		{
			public TcpClient tcp;
			public NetworkStream stream;
			public int closed;
		}

		static readonly UTF8Encoding utf8 = new UTF8Encoding(false);

		bool debug;
		object sync = new object();
		Link link;				// the open connection, null when there is none
		int generation;			// bumped by Disconnect/Dispose so a connect still under way is dropped
		Data.Room activeRoom;

		public SmartFoxClient(bool debug)
		{
			this.debug = debug;
		}

		// Connects on a background thread; raises onConnection(true, "") or onConnection(false, error).
		public void Connect(string ip, int port)
		{
			if (IsConnected()) {
				Log("Connect: already connected");
				return;
			}
			int gen;
			lock (sync) gen = generation;
			Thread t = new Thread(() => Open(ip, port, gen));
			t.IsBackground = true;
			t.Name = "SmartFoxClient";
			t.Start();
		}

		public bool IsConnected()
		{
			lock (sync) return link != null;
		}

		public void Login(string zone, string name, string pass)
		{
			Send("login", zone, name, pass);
		}

		public void Logout()
		{
			Send("logout");
		}

		// Closes the connection; the game expects onConnectionLost to follow (its OnDisconnect cleans up).
		public void Disconnect()
		{
			Link l;
			lock (sync) {
				generation++;
				l = link;
			}
			if (l != null)
				Close(l, true);
		}

		// Closes the connection quietly (no event); the client can connect again afterwards.
		public void Dispose()
		{
			Link l;
			lock (sync) {
				generation++;
				l = link;
			}
			if (l != null)
				Close(l, false);
		}

		public void JoinRoom(object idOrName)
		{
			Send("join", Convert.ToString(idOrName, CultureInfo.InvariantCulture));
		}

		public Data.Room GetActiveRoom()
		{
			lock (sync) return activeRoom;
		}

		public void SendXtMessage(string extName, string cmd, ICollection paramObj, string type)
		{
			string[] fields = new string[4 + (paramObj == null ? 0 : paramObj.Count)];
			fields[0] = "xt";
			fields[1] = extName;
			fields[2] = cmd;
			fields[3] = type;
			int i = 4;
			if (paramObj != null)
				foreach (object p in paramObj)
					fields[i++] = Convert.ToString(p, CultureInfo.InvariantCulture);
			Send(fields);
		}

		// Runs on the connection's own thread: connects, raises onConnection, then reads until the socket closes.
		void Open(string ip, int port, int gen)
		{
			IPAddress address;
			if (!IPAddress.TryParse((ip ?? string.Empty).Trim(), out address)) {
				Raise(() => SFSEvent.RaiseConnection(false, "not an IP address: " + ip));
				return;
			}
			TcpClient tcp = new TcpClient(address.AddressFamily);
			try {
				tcp.Connect(address, port);
			} catch (Exception e) {
				tcp.Dispose();
				lock (sync) if (gen != generation) return;
				Log("connect failed: " + e.Message);
				Raise(() => SFSEvent.RaiseConnection(false, e.Message));
				return;
			}
			tcp.NoDelay = true;
			Link l = new Link { tcp = tcp, stream = tcp.GetStream() };
			lock (sync) {
				if (gen != generation || link != null) {
					tcp.Dispose();
					return;
				}
				link = l;
				activeRoom = null;
			}
			Log("connected to " + address + ":" + port);
			Raise(() => SFSEvent.RaiseConnection(true, string.Empty));
			Read(l);
		}

		void Read(Link l)
		{
			try {
				StreamReader reader = new StreamReader(l.stream, utf8);
				string line;
				while ((line = reader.ReadLine()) != null) {
					Log("received: " + line);
					Raise(() => Handle(Wire.Split(line)));
				}
			} catch (IOException) {
			} catch (ObjectDisposedException) {
			}
			Raise(() => Close(l, true));
		}

		void Handle(string[] f)
		{
			switch (f[0]) {
			case "login":
				SFSEvent.RaiseLogin(f[1] == "1", f[2], f[3]);
				break;
			case "logout":
				lock (sync) activeRoom = null;
				SFSEvent.RaiseLogout();
				break;
			case "rooms":
				Hashtable rooms = new Hashtable();
				for (int i = 1; i + 2 < f.Length; i += 3) {
					Data.Room r = ToRoom(f, i);
					rooms[r.GetId()] = r;
				}
				SFSEvent.RaiseRoomListUpdate(rooms);
				break;
			case "join":
				Data.Room room = ToRoom(f, 1);
				lock (sync) activeRoom = room;
				SFSEvent.RaiseJoinRoom(room);
				break;
			case "pub":
				SFSEvent.RaisePublicMessage(f[4], new Data.User(int.Parse(f[2], CultureInfo.InvariantCulture), f[3]), int.Parse(f[1], CultureInfo.InvariantCulture));
				break;
			case "xt":
				SFSEvent.RaiseExtensionResponse(f[1], "str");
				break;
			default:
				Log("unknown message: " + f[0]);
				break;
			}
		}

		static Data.Room ToRoom(string[] f, int i)
		{
			return new Data.Room(int.Parse(f[i], CultureInfo.InvariantCulture), f[i + 1], f[i + 2] == "1");
		}

		// Closes a connection once; raise tells whether onConnectionLost follows.
		void Close(Link l, bool raise)
		{
			if (Interlocked.Exchange(ref l.closed, 1) != 0)
				return;
			lock (sync) {
				if (link == l) {
					link = null;
					activeRoom = null;
				}
			}
			l.tcp.Close();
			Log("connection closed");
			if (raise)
				SFSEvent.RaiseConnectionLost();
		}

		void Send(params string[] fields)
		{
			Link l;
			lock (sync) l = link;
			if (l == null) {
				Log("not connected, dropped: " + fields[0]);
				return;
			}
			string line = Wire.Join(fields);
			Log("sending: " + line);
			byte[] bytes = utf8.GetBytes(line + "\n");
			try {
				lock (l) l.stream.Write(bytes, 0, bytes.Length);
			} catch (IOException) {		// the reader thread reports the lost connection
			} catch (ObjectDisposedException) {
			}
		}

		// An exception thrown by a handler on the reader thread is logged (as Unity logs it) and reading goes on.
		static void Raise(Action raise)
		{
			try {
				raise();
			} catch (Exception e) {
				UnityEngine.Debug.LogError("SmartFoxClient: " + e);
			}
		}

		void Log(string message)
		{
			if (debug)
				SFSEvent.RaiseDebugMessage(message);
		}
	}
}
