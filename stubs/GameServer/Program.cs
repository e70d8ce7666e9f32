// Stand-in for the game's server: ServerList.txt over HTTP and the game protocol over TCP, on 127.0.0.1 only.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        const string Help =
@"Stand-in game server (127.0.0.1 only).
  dotnet run --project stubs/GameServer -- [--port N] [--http M] [--data DIR]
  --port N   game servers on TCP ports N and N+1 (default 7500, 7501): the list's two servers
  --http M   HTTP port serving any path ending in ServerList.txt (default N+10, i.e. 7510)
  --data DIR the game's data tables (default Assets/_UpdateAssets/Xml)
Console commands: kick [NAME] (kick notice, then close), drop [NAME] (close without notice),
  money NAME N, dollar NAME N, play NAME HOURS (hours played today: anti-addiction, online bonuses, mines),
  gift CODE N (a gift code worth N coins, taken once per account), announce TEXT
  (scrolling banner to all online), notice TEXT (login notice for later logins; empty clears it),
  list, quit. The same commands work from the game's GM tool (MsgDebugCmd), where NAME defaults to
  the sender.";

        public static int Main(string[] args)
        {
            int port = 7500;
            int http = -1;
            string data = "Assets/_UpdateAssets/Xml";
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--port":
                        port = int.Parse(args[++i]);
                        break;
                    case "--http":
                        http = int.Parse(args[++i]);
                        break;
                    case "--data":
                        data = args[++i];
                        break;
                    default:
                        Console.WriteLine(Help);
                        return args[i] == "--help" ? 0 : 1;
                }
            }
            if (http < 0)
            {
                http = port + 10;
            }

            Game game = Start(port, http, data);
            Console.WriteLine("Game servers on 127.0.0.1:" + GamePort + " and :" + (GamePort + 1) + ", server list at http://127.0.0.1:" + HttpPort + "/ServerList.txt");

            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                lock (game)
                {
                    Console.WriteLine(game.Command(line, null));
                }
            }
            if (line == null)
            {
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }

        public static int GamePort, HttpPort;
        public static Game Game;

        /// <summary>
        /// Starts the servers in the background and returns the game state; port 0 takes free
        /// ports (the tests do), read back from GamePort and HttpPort.
        /// </summary>
        public static Game Start(int port, int http, string data)
        {
            Tables.Load(data);
            Game game = Game = new Game();
            TcpListener first = Listen(port);
            GamePort = ((IPEndPoint)first.LocalEndpoint).Port;
            TcpListener second = Listen(port == 0 ? 0 : port + 1);
            foreach (TcpListener listener in new[] { first, second })
            {
                Start(() => Accept(listener, game));
            }
            TcpListener web = Listen(http);
            HttpPort = ((IPEndPoint)web.LocalEndpoint).Port;
            int secondPort = ((IPEndPoint)second.LocalEndpoint).Port;
            Start(() => Serve(web, GamePort, secondPort));
            return game;
        }

        static TcpListener Listen(int port)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            return listener;
        }

        static void Start(ThreadStart work)
        {
            new Thread(work) { IsBackground = true }.Start();
        }

        static void Accept(TcpListener listener, Game game)
        {
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                client.NoDelay = true;
                Session session = new Session(client, game);
                Console.WriteLine(session.Name + " connected to port " + ((IPEndPoint)listener.LocalEndpoint).Port);
                game.Greet(session, ((IPEndPoint)listener.LocalEndpoint).Port);
                Start(session.Run);
            }
        }

        static void Serve(TcpListener listener, int port, int secondPort)
        {
            string list = "{\"server_list\":["
                + "{\"id\":1,\"name\":\"Local 1\",\"newFlag\":false,\"load\":false,\"recommend\":true,\"IP\":\"127.0.0.1:" + port + "\",\"remoteName\":\"local1\"},"
                + "{\"id\":2,\"name\":\"Local 2\",\"newFlag\":true,\"load\":false,\"recommend\":false,\"IP\":\"127.0.0.1:" + secondPort + "\",\"remoteName\":\"local2\"}]}";
            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    try
                    {
                        NetworkStream stream = client.GetStream();
                        StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                        string[] request = (reader.ReadLine() ?? "").Split(' ');
                        while (!string.IsNullOrEmpty(reader.ReadLine()))
                        {
                        }
                        string path = request.Length > 1 ? request[1].Split('?')[0] : "";
                        bool found = path.EndsWith("ServerList.txt");
                        byte[] body = Encoding.UTF8.GetBytes(found ? list : "Not found");
                        string head = "HTTP/1.1 " + (found ? "200 OK" : "404 Not Found") + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: "
                            + body.Length + "\r\nConnection: close\r\n\r\n";
                        byte[] headBytes = Encoding.ASCII.GetBytes(head);
                        stream.Write(headBytes, 0, headBytes.Length);
                        stream.Write(body, 0, body.Length);
                    }
                    catch (IOException e)
                    {
                        Console.WriteLine("HTTP: " + e.Message);
                    }
                }
            }
        }
    }
}
