// Stand-in for the SmartFox 1.x client's Data.Room and Data.User: plain replacement so the game's scripts run
// without the SmartFox library.
namespace SmartFoxClientAPI.Data
{
	public class Room
	{
		int id;
		string name;
		bool isPrivate;

		public Room(int id, string name, bool isPrivate)
		{
			this.id = id;
			this.name = name;
			this.isPrivate = isPrivate;
		}

		public int GetId() { return id; }
		public string GetName() { return name; }
		public bool IsPrivate() { return isPrivate; }
	}

	public class User
	{
		int id;
		string name;

		public User(int id, string name)
		{
			this.id = id;
			this.name = name;
		}

		public int GetId() { return id; }
		public string GetName() { return name; }
	}
}
