// Two players over the network: two processes of the example on this machine, one hosting and one joining.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

public class NetworkTests
{
	// A process of the example, fed typed commands; its screen read through `show`
	class Example
	{
		public Process process;
		/// <summary>
		/// Written by the output and error reader threads while the test thread reads it, so every
		/// access holds this lock.
		/// </summary>
		List<string> lines = new List<string>(); //locked

		public Example(string data, int port)
		{
			ProcessStartInfo start = new ProcessStartInfo("dotnet", "Example.dll")
			{
				WorkingDirectory = AppContext.BaseDirectory,
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
				RedirectStandardError = true
			};
			start.Environment["FIREWALL_DATA"] = data;
			start.Environment["FIREWALL_PORT"] = port.ToString();
			start.Environment["FIREWALL_ADDRESS"] = "localhost";
			process = Process.Start(start);
			// At the end of the stream e.Data is null, so a null line can be added; string.Join
			// treats it as empty.
			process.OutputDataReceived += (sender, e) => { lock (lines) lines.Add(e.Data); };
			process.ErrorDataReceived += (sender, e) => { lock (lines) lines.Add(e.Data); };
			process.BeginOutputReadLine();
			process.BeginErrorReadLine();
		}

		public void Do(params string[] commands)
		{
			foreach (string command in commands) process.StandardInput.WriteLine(command);
			process.StandardInput.Flush();
		}

		// Types the commands and `show` until the screen shows the text (10 s at most, or till the process ends); the line that holds it
		public string Until(string text, params string[] commands)
		{
			for (DateTime end = DateTime.Now.AddSeconds(10); DateTime.Now < end && !process.HasExited;)
			{
				int seen;
				// Only lines printed after this point are searched, so a screen from before these
				// commands never counts as a match.
				lock (lines) seen = lines.Count;
				Do(commands);
				Do("show");
				Thread.Sleep(100);
				lock (lines)
				{
					// With 12 lines and seen = 8, only the last 4 lines are joined and searched.
					string shown = string.Join("\n", lines.GetRange(seen, lines.Count - seen));
					int at = shown.IndexOf(text);
					// Returns the match through the end of its line. The text may span lines, as
					// with the two-line Players list.
					if (at >= 0) return shown.Substring(at).Split('\n')[0];
				}
			}
			// Waiting for the exit lets the asynchronous readers deliver the last output before it
			// is printed.
			if (process.HasExited) process.WaitForExit();
			// At most the last 40 lines are shown. With 10 lines this is the range 0 to 10.
			lock (lines) Assert.Fail("Never shown: " + text + "\n" + string.Join("\n", lines.GetRange(Math.Max(0, lines.Count - 40), Math.Min(40, lines.Count))));
			return null;
		}
	}

	[Fact]
	public void HostAndJoinPlayInLockstep()
	{
		string data = Directory.CreateTempSubdirectory("firewall").FullName;
		// Port 0 lets the system pick a free port. The listener is stopped so the host process can
		// bind that port.
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		Example host = null, join = null;
		try
		{
			host = new Example(data, port);
			host.Do("type Player Name Alice", "click Confirm", "click Host Game");
			host.Until("=== HostGameScene ===");
			// The joiner finds the host's game in the list; the shared settings may hold the host's name
			join = new Example(data, port);
			// Both processes share the data folder, so the joiner may start with the host's saved
			// name.
			join.Do("click Reset Name", "type Player Name Bob", "click Confirm", "click Refresh");
			join.Until("\"Alice\"");
			join.Do("click Alice");
			host.Until("Players: Alice\n         Bob");
			join.Until("Players: Alice\n         Bob");

			// Slots and palettes, each seen on the other side
			host.Do("click Join Slot 1");
			join.Do("click Join Slot 2");
			host.Until("Slot 1: Alice");
			host.Do("click Palette 3");
			join.Until("Slot 2: Bob");
			join.Do("click Palette 5");
			host.Until("Slot 2: Bob (colour #29506D)");
			join.Until("Slot 1: Alice (colour #91A437)");

			// Chat across
			join.Do("type Chat Input hello there", "click Send");
			host.Until("Chat Text: Bob: hello there");

			// The host starts: both play the same board
			host.Do("click Start");
			host.Until("=== GameScene ===");
			join.Until("=== GameScene ===");
			foreach (string hex in new[] { "hex 15 3", "hex 20 17" })
				Assert.Equal(host.Until("Resistance: ", hex), join.Until("Resistance: ", hex));

			// Each builds beside its circuit and sees the other's building
			host.Do("hex 5 12", "click Aggregator");
			join.Do("hex 25 12", "click Aggregator");
			host.Until("Building: Aggregator [25, 12]", "hex 25 12");
			join.Until("Building: Aggregator [5, 12]", "hex 5 12");
		}
		finally
		{
			// Runs even after a failed assert so no process outlives the test. An entry is null if
			// its constructor never ran.
			foreach (Example example in new[] { host, join })
				if (example != null && !example.process.HasExited) example.process.Kill();
		}
	}
}
