// The game server's stand-in, run as a program: `dotnet run --project stubs/GameServer -- [socketPort] [httpPort]`.
// Listens on 127.0.0.1 only and prints one line per connection and request until stopped (Ctrl+C).
using System;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int socketPort = args.Length > 0 ? int.Parse(args[0]) : 9000;
			int httpPort = args.Length > 1 ? int.Parse(args[1]) : 10001;
			using (Server server = new Server(socketPort, httpPort)) {
				server.Log = Console.Out;
				server.Start();
				Console.WriteLine("GameServer: socket 127.0.0.1:" + socketPort + ", http 127.0.0.1:" + httpPort + ", data " + server.DataDir);
				ManualResetEvent stop = new ManualResetEvent(false);
				Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
				AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();
				stop.WaitOne();
			}
			return 0;
		}
	}
}
