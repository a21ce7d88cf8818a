// Stand-in for the game's server: the command line (dotnet run --project stubs/GameServer -- [--port 3014] [--time-scale 0.01] [--ntp-port N]
// [--start start|newPlayer] [--client-version V]).
using System.Globalization;

namespace GameServer;

public static class Program
{
	public static int Main(string[] args)
	{
		int port = 3014, ntpPort = 123;
		double timeScale = 1;
		var server = new Server();
		for (int i = 0; i + 1 < args.Length; i += 2)
			switch (args[i])
			{
				case "--port": port = int.Parse(args[i + 1]); break;
				case "--time-scale": timeScale = double.Parse(args[i + 1], CultureInfo.InvariantCulture); break;
				case "--ntp-port": ntpPort = int.Parse(args[i + 1]); break;
				case "--start": server.Tables.StartName = args[i + 1]; break;
				case "--client-version": server.ClientVersion = args[i + 1]; break;
				default: Console.Error.WriteLine("usage: GameServer [--port 3014] [--time-scale 1] [--ntp-port 123] [--start start|newPlayer] [--client-version V]"); return 2;
			}
		server.Start(port, timeScale, ntpPort);
		var done = new ManualResetEventSlim();
		Console.CancelKeyPress += (_, e) => { e.Cancel = true; done.Set(); };
		AppDomain.CurrentDomain.ProcessExit += (_, _) => done.Set();
		done.Wait();
		server.Stop();
		return 0;
	}
}
