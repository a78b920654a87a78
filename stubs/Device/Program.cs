// Part of the stand-in device: the console program. Reads commands from standard input, prints the screen after each.
using System;
using System.IO;

namespace Device
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			var dataFolder = args.Length > 0 ? args[0] : Path.Combine(".", "device-data");
			var host = new Host(dataFolder);
			Console.Write(host.Screen());
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				var trimmed = line.Trim();
				if (trimmed == "quit")
					break;
				if (trimmed.Length == 0)
					continue;
				Console.WriteLine("> " + trimmed);
				Console.Write(host.Execute(trimmed));
			}
			return 0;
		}
	}
}
