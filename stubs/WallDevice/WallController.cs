// Stand-in for the video wall controller: a TCP server on 127.0.0.1 that answers the wall
// protocol (one ASCII request a line, one reply a line) from its own state, loaded from a data
// file, and keeps what MOVE, BLOCK, LOAD and DELETE change.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace WallDevice
{
    public class WallController
    {
        private readonly object sync = new object();
        private readonly string wall;
        private List<int[]> windows = new List<int[]>();
        private readonly Dictionary<string, List<int[]>> layouts = new Dictionary<string, List<int[]>>();
        private readonly List<string> devices = new List<string>();
        private TcpListener listener;

        /// <summary>
        /// Block rectangles set by BLOCK, keyed "window block", in pixels inside the window.
        /// </summary>
        public Dictionary<string, string> Blocks { get; } = new Dictionary<string, string>();

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        /// <summary>
        /// Lines: "wall rows cols width height input…", "window id kind x y w h",
        /// "layout name id kind x y w h;…", "device ip mac".
        /// </summary>
        public WallController(string dataFile)
        {
            foreach (var line in File.ReadAllLines(dataFile).Where(line => line.Length > 0))
            {
                var split = line.IndexOf(' ');
                var rest = line.Substring(split + 1);
                switch (line.Substring(0, split))
                {
                    case "wall": wall = rest; break;
                    case "window": windows.Add(ParseWindow(rest)); break;
                    case "device": devices.Add(rest); break;
                    case "layout":
                        var name = rest.Substring(0, rest.IndexOf(' '));
                        layouts[name] = rest.Substring(name.Length + 1).Split(';').Select(ParseWindow).ToList();
                        break;
                }
            }
        }

        /// <summary>
        /// Listens on 127.0.0.1; port 0 takes a free one.
        /// </summary>
        public void Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
        }

        public string Answer(string request)
        {
            var words = request.Trim().Split(' ');
            lock (sync)
            {
                try
                {
                    switch (words[0])
                    {
                        case "WALL": return wall;
                        case "WINDOWS": return string.Join(";", windows.Select(window => string.Join(" ", window)));
                        case "MOVE":
                            var moved = windows.First(window => window[0] == int.Parse(words[1]));
                            for (var i = 2; i < 6; i++) { moved[i] = int.Parse(words[i]); }
                            return "OK";
                        case "BLOCK":
                            var overlay = windows.First(window => window[0] == int.Parse(words[1]));
                            var side = overlay[1] - 10;
                            var block = int.Parse(words[2]);
                            if (side < 1 || block < 0 || block >= side * side) { return "ERR"; }
                            Blocks[words[1] + " " + block] = string.Join(" ", words.Skip(3).Take(4).Select(int.Parse));
                            return "OK";
                        case "LAYOUTS": return string.Join(";", layouts.Keys);
                        case "LOAD":
                            windows = layouts[words[1]].Select(window => (int[])window.Clone()).ToList();
                            return "OK";
                        case "DELETE": return layouts.Remove(words[1]) ? "OK" : "ERR";
                        case "DEVICES": return string.Join(";", devices);
                    }
                }
                catch (Exception ex) when (ex is FormatException || ex is InvalidOperationException ||
                    ex is IndexOutOfRangeException || ex is KeyNotFoundException)
                {
                }
                return "ERR";
            }
        }

        private static int[] ParseWindow(string text)
        {
            return text.Split(' ').Select(int.Parse).ToArray();
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    var client = listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception ex) when (ex is SocketException || ex is InvalidOperationException)
            {
                // Stop() ends the listener.
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (var reader = new StreamReader(client.GetStream()))
            using (var writer = new StreamWriter(client.GetStream()) { NewLine = "\n", AutoFlush = true })
            {
                try
                {
                    string request;
                    while ((request = reader.ReadLine()) != null)
                    {
                        writer.WriteLine(Answer(request));
                    }
                }
                catch (IOException)
                {
                    // The client went away.
                }
            }
        }
    }
}
