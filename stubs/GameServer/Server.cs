// The game server's stand-in: a plain replacement of the server the game talks to (not rebuilt; it holds no
// game rules). It speaks the wire framing of stubs/Plugins/SmartFoxClientAPI (one UTF-8 line per message,
// tab-separated fields, \\ \t \n \r escaped), answers login with success, the room list holding "The Hall" and
// the join, pushes the 6/601 profile after login, passes public messages to the room, answers each extension
// request with the replies listed in data/replies/<module>_<action>.txt (or set by a test), and serves
// data/files/ over HTTP GET. Everything listens on 127.0.0.1 only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace GameServer
{
	// One extension request as the client sent it: params[0] = module, params[1] = action, the rest = args.
	public class Request
	{
		public string User;			// login name of the sender (null before login)
		public string Extension;	// e.g. "F"
		public string Command;		// e.g. "P", "R", "G", "H"
		public string[] Params;		// the raw params
		public string Module;
		public string Action;
		public string[] Args;

		public override string ToString()
		{
			return Module + "/" + Action + (Args.Length > 0 ? " [" + string.Join(", ", Args) + "]" : string.Empty);
		}
	}

	public class Server : IDisposable
	{
		public const string HallName = "The Hall";
		const int HallId = 1;

		class Client
		{
			public int id;
			public TcpClient tcp;
			public NetworkStream stream;
			public string name;
			public bool loggedIn;
			public int roomId = -1;
		}

		static readonly UTF8Encoding utf8 = new UTF8Encoding(false);
		static readonly Regex otherReply = new Regex(@"^(\d+)/(\d+)(?:\s+(.*))?$", RegexOptions.Singleline);

		object sync = new object();
		List<Client> clients = new List<Client>();
		List<Request> received = new List<Request>();
		Dictionary<string, string[]> replies = new Dictionary<string, string[]>();
		Dictionary<string, string> files = new Dictionary<string, string>();
		TcpListener socketListener;
		TcpListener httpListener;
		int nextClientId;

		public int SocketPort { get; private set; }
		public int HttpPort { get; private set; }
		public string DataDir { get; private set; }
		// Where one line per connection/request is printed; null (the default, in-process) prints nothing.
		public TextWriter Log { get; set; }
		public string LastLoginName { get; private set; }
		public string LastLoginPassword { get; private set; }

		public Server(int socketPort = 9000, int httpPort = 10001, string dataDir = null)
		{
			SocketPort = socketPort;
			HttpPort = httpPort;
			DataDir = dataDir ?? Path.Combine(AppContext.BaseDirectory, "data");
		}

		public void Start()
		{
			socketListener = Listen(SocketPort);
			httpListener = Listen(HttpPort);
			Run("GameServer socket", () => Accept(socketListener, ServeClient));
			Run("GameServer http", () => Accept(httpListener, ServeHttp));
		}

		public void Stop()
		{
			TcpListener s, h;
			lock (sync) {
				s = socketListener;
				h = httpListener;
				socketListener = httpListener = null;
			}
			if (s != null)
				s.Stop();
			if (h != null)
				h.Stop();
			DropClients();
		}

		public void Dispose()
		{
			Stop();
		}

		// The test's own replies for module/action: each a bare JSON body (sent back with the request's
		// module/action) or "M/A json" (another module/action). No replies = answer nothing.
		// Overrides data/replies/ for that request.
		public void SetReply(string module, string action, params string[] replies)
		{
			lock (sync) this.replies[module + "/" + action] = replies ?? new string[0];
		}

		// Sends a server-initiated message to every logged-in client.
		public void Push(string module, string action, string json)
		{
			foreach (Client c in Snapshot())
				if (c.loggedIn)
					SendXt(c, module, action, json);
		}

		// Passes a public message from the given sender to every client in the hall.
		public void SendPublicMessage(string sender, string message)
		{
			foreach (Client c in Snapshot())
				if (c.roomId == HallId)
					Send(c, "pub", HallId.ToString(), "0", sender, message);
		}

		public List<Request> Received
		{
			get { lock (sync) return new List<Request>(received); }
		}

		public void ClearReceived()
		{
			lock (sync) received.Clear();
		}

		// Waits until a request module/action has been received (since the last ClearReceived).
		public bool WaitFor(string module, string action, int timeoutMs)
		{
			DateTime end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
			lock (sync) {
				while (!received.Exists(r => r.Module == module && r.Action == action)) {
					int left = (int)(end - DateTime.UtcNow).TotalMilliseconds;
					if (left <= 0)
						return false;
					Monitor.Wait(sync, left);
				}
				return true;
			}
		}

		// Overrides a file served over HTTP (name as the game asks for it, e.g. "prop_9000.txt"); null answers 404.
		public void SetFile(string name, string content)
		{
			lock (sync) files[name.TrimStart('/')] = content;
		}

		// Closes every client socket: the clients see their connection lost.
		public void DropClients()
		{
			foreach (Client c in Snapshot()) {
				try {
					c.tcp.Client.Shutdown(SocketShutdown.Both);
				} catch (SocketException) {
				} catch (ObjectDisposedException) {
				}
				c.tcp.Close();
			}
		}

		// ---- socket side ----

		void ServeClient(TcpClient tcp)
		{
			Client c = new Client { id = Interlocked.Increment(ref nextClientId), tcp = tcp, stream = tcp.GetStream() };
			lock (sync) clients.Add(c);
			Print("client " + c.id + " connected from " + tcp.Client.RemoteEndPoint);
			try {
				StreamReader reader = new StreamReader(c.stream, utf8);
				string line;
				while ((line = reader.ReadLine()) != null) {
					try {
						Handle(c, SmartFoxClientAPI.Wire.Split(line));
					} catch (Exception e) {
						Console.Error.WriteLine("GameServer: error handling \"" + line + "\": " + e);
					}
				}
			} catch (IOException) {
			} catch (ObjectDisposedException) {
			}
			lock (sync) clients.Remove(c);
			tcp.Close();
			Print("client " + c.id + " disconnected");
		}

		void Handle(Client c, string[] f)
		{
			switch (f[0]) {
			case "login":
				lock (sync) {
					LastLoginName = f[2];
					LastLoginPassword = f[3];
				}
				c.name = f[2];
				c.loggedIn = true;
				Print("client " + c.id + " login " + c.name);
				Send(c, "login", "1", c.name, string.Empty);
				Send(c, "rooms", HallId.ToString(), HallName, "0");
				Answer(c, "6", "601");
				break;
			case "logout":
				Print("client " + c.id + " logout");
				c.loggedIn = false;
				c.roomId = -1;
				Send(c, "logout");
				break;
			case "join":
				if (f[1] != HallName && f[1] != HallId.ToString()) {
					Print("client " + c.id + " join unknown room " + f[1]);
					break;
				}
				Print("client " + c.id + " join " + HallName);
				c.roomId = HallId;
				Send(c, "join", HallId.ToString(), HallName, "0");
				break;
			case "pub":
				Print("client " + c.id + " public message " + f[1]);
				foreach (Client other in Snapshot())
					if (other.roomId == c.roomId && c.roomId != -1)
						Send(other, "pub", c.roomId.ToString(), c.id.ToString(), c.name, f[1]);
				break;
			case "xt":
				string[] p = new string[f.Length - 4];
				Array.Copy(f, 4, p, 0, p.Length);
				if (p.Length < 2) {
					Print("client " + c.id + " xt without module/action");
					break;
				}
				Request r = new Request { User = c.name, Extension = f[1], Command = f[2], Params = p, Module = p[0], Action = p[1], Args = new string[p.Length - 2] };
				Array.Copy(p, 2, r.Args, 0, r.Args.Length);
				lock (sync) {
					received.Add(r);
					Monitor.PulseAll(sync);
				}
				Print("client " + c.id + " request " + r);
				Answer(c, r.Module, r.Action);
				break;
			default:
				Print("client " + c.id + " unknown message " + f[0]);
				break;
			}
		}

		// Sends the replies listed for module/action: the test's own (SetReply), else data/replies/.
		void Answer(Client c, string module, string action)
		{
			string[] list;
			lock (sync) replies.TryGetValue(module + "/" + action, out list);
			if (list == null)
				list = ReadReplies(module, action);
			foreach (string reply in list) {
				Match m = otherReply.Match(reply.Trim());
				if (m.Success)
					SendXt(c, m.Groups[1].Value, m.Groups[2].Value, m.Groups[3].Value);
				else
					SendXt(c, module, action, reply.Trim());
			}
		}

		// data/replies/<module>_<action>.txt: one reply per non-empty line; lines starting with # are comments.
		string[] ReadReplies(string module, string action)
		{
			string path = Path.Combine(DataDir, "replies", module + "_" + action + ".txt");
			if (!File.Exists(path))
				return new string[0];
			List<string> list = new List<string>();
			foreach (string line in File.ReadAllLines(path, utf8))
				if (line.Trim().Length > 0 && !line.TrimStart().StartsWith("#"))
					list.Add(line);
			return list.ToArray();
		}

		void SendXt(Client c, string module, string action, string json)
		{
			Print("client " + c.id + " reply " + module + "/" + action);
			Send(c, "xt", module + "%" + c.roomId + "%" + action + "%" + json);
		}

		void Send(Client c, params string[] fields)
		{
			byte[] bytes = utf8.GetBytes(SmartFoxClientAPI.Wire.Join(fields) + "\n");
			try {
				lock (c) c.stream.Write(bytes, 0, bytes.Length);
			} catch (IOException) {
			} catch (ObjectDisposedException) {
			}
		}

		List<Client> Snapshot()
		{
			lock (sync) return new List<Client>(clients);
		}

		// ---- HTTP side: GET of the files in data/files/ (HTTP/1.0, one request per connection) ----

		void ServeHttp(TcpClient tcp)
		{
			using (tcp) {
				try {
					tcp.ReceiveTimeout = 5000;
					NetworkStream stream = tcp.GetStream();
					StreamReader reader = new StreamReader(stream, Encoding.ASCII);
					string requestLine = reader.ReadLine();
					if (requestLine == null)
						return;
					string header;
					while (!string.IsNullOrEmpty(header = reader.ReadLine())) {
					}
					string[] parts = requestLine.Split(' ');
					string name = parts.Length > 1 ? Uri.UnescapeDataString(parts[1].Split('?')[0]).TrimStart('/') : string.Empty;
					byte[] body = parts[0] == "GET" ? ReadFile(name) : null;
					Print("http GET " + name + (body == null ? " 404" : " 200"));
					string status = body == null ? "404 Not Found" : "200 OK";
					if (body == null)
						body = utf8.GetBytes("not found");
					byte[] head = Encoding.ASCII.GetBytes("HTTP/1.0 " + status + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: "
						+ body.Length + "\r\nConnection: close\r\n\r\n");
					stream.Write(head, 0, head.Length);
					stream.Write(body, 0, body.Length);
				} catch (IOException) {
				}
			}
		}

		byte[] ReadFile(string name)
		{
			lock (sync) {
				string content;
				if (files.TryGetValue(name, out content))
					return content == null ? null : utf8.GetBytes(content);
			}
			if (name.Length == 0 || name.Contains("/") || name.Contains("\\") || name.Contains(".."))
				return null;
			string path = Path.Combine(DataDir, "files", name);
			return File.Exists(path) ? File.ReadAllBytes(path) : null;
		}

		// ---- plumbing ----

		static TcpListener Listen(int port)
		{
			TcpListener l = new TcpListener(IPAddress.Loopback, port);
			l.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
			l.Start();
			return l;
		}

		static void Accept(TcpListener listener, Action<TcpClient> serve)
		{
			while (true) {
				TcpClient tcp;
				try {
					tcp = listener.AcceptTcpClient();
				} catch (SocketException) {
					return;
				} catch (ObjectDisposedException) {
					return;
				} catch (InvalidOperationException) {
					return;
				}
				Run("GameServer connection", () => serve(tcp));
			}
		}

		static void Run(string name, ThreadStart body)
		{
			Thread t = new Thread(body);
			t.IsBackground = true;
			t.Name = name;
			t.Start();
		}

		void Print(string line)
		{
			TextWriter w = Log;
			if (w != null)
				w.WriteLine(line);
		}
	}
}
