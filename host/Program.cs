// The start (stand-in for the Unity player): builds the Main scene, runs the player loop in real time and takes the
// player's input as typed commands, one per line, on standard input (see README).
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Threading;
using UnityEngine;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.InvariantCulture;
			CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
			// --port N: the game server stand-in listens on N instead of the client's 3014 (its SNTP answers there too).
			if (args.Length == 2 && args[0] == "--port")
				Pomelo.DotNetClient.PomeloClient.PortOverride = InternetReachabilityVerifier.CheckPort = GuerrillaNtp.NtpClient.PortOverride = int.Parse(args[1]);
			Scene.Build();
			BlockingCollection<string> lines = new BlockingCollection<string>();
			new Thread(() => {
				string line;
				while ((line = Console.In.ReadLine()) != null)
					lines.Add(line);
				lines.CompleteAdding();
			}) { IsBackground = true }.Start();
			while (!lines.IsCompleted) {
				if (!lines.TryTake(out string command, 15)) {
					PlayerLoop.RunFrame();
					continue;
				}
				if (command.Trim() == "quit")
					break;
				Console.WriteLine("> " + command);
				Console.WriteLine(Commands.Run(command));
			}
			return 0;
		}
	}
}
