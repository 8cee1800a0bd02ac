// Stands in for Unity's MasterServer: keeps the registered games in $FIREWALL_DATA/hosts.txt (default ~/.firewall) for every process of the game on this machine.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public sealed class MasterServer
    {
        private static string registered; // "ip\tport" of this process's game
        private static HostData[] hostList = new HostData[0];

        private static string HostsFile
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("FIREWALL_DATA");
                if (string.IsNullOrEmpty(folder))
                    folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".firewall");
                Directory.CreateDirectory(folder);
                return Path.Combine(folder, "hosts.txt");
            }
        }

        // Registers this process's game at FIREWALL_ADDRESS (default "localhost") and FIREWALL_PORT (default 25000), where it listens
        public static void RegisterHost(string gameTypeName, string gameName)
        {
            string address = Environment.GetEnvironmentVariable("FIREWALL_ADDRESS") ?? "localhost";
            string port = Environment.GetEnvironmentVariable("FIREWALL_PORT") ?? "25000";
            registered = address + "\t" + port;
            // A game at the same address replaces the one that was there
            List<string> lines = OtherHosts();
            lines.Add(gameTypeName + "\t" + gameName.Replace('\t', ' ') + "\t" + registered);
            File.WriteAllLines(HostsFile, lines);
        }

        public static void UnregisterHost()
        {
            if (registered == null)
                return;
            File.WriteAllLines(HostsFile, OtherHosts());
            registered = null;
        }

        public static void RequestHostList(string gameTypeName)
        {
            List<HostData> hosts = new List<HostData>();
            foreach (string line in ReadLines())
            {
                string[] fields = line.Split('\t');
                if (fields.Length == 4 && fields[0] == gameTypeName)
                    hosts.Add(new HostData { gameName = fields[1], ip = new[] { fields[2] }, port = int.Parse(fields[3]) });
            }
            hostList = hosts.ToArray();
        }

        public static HostData[] PollHostList()
        {
            return hostList;
        }

        private static List<string> OtherHosts()
        {
            List<string> lines = new List<string>(ReadLines());
            lines.RemoveAll(line => line.EndsWith("\t" + registered));
            return lines;
        }

        private static string[] ReadLines()
        {
            return File.Exists(HostsFile) ? File.ReadAllLines(HostsFile) : new string[0];
        }
    }
}
