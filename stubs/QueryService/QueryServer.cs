// Stand-in for the game's stats server that Eso2UserService queries (it can't be reached from here):
// answers the player, clan and online-count documents from players.xml. It listens on 127.0.0.1 only;
// clients reach it as their HTTP proxy, so requests arrive as "GET http://host/path?query HTTP/1.1".
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace QueryService
{
    public class QueryServer
    {
        private static readonly string[] RatingNames = { "s", "d", "sx", "tx", "dx", "sy", "ty", "dy", "ky" };

        private readonly string _dataFile;
        private TcpListener _listener;

        public QueryServer(string dataFile)
        {
            _dataFile = dataFile;
        }

        /// <summary>Listens on the port given (0 picks a free one) and returns the port.</summary>
        public int Start(int port)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
            return ((IPEndPoint)_listener.LocalEndpoint).Port;
        }

        public void Stop()
        {
            _listener.Stop();
        }

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
            string dataFile = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "players.xml");
            new QueryServer(dataFile).Start(port);
            Console.WriteLine("Query stand-in listening on 127.0.0.1:{0}", port);
            Thread.Sleep(Timeout.Infinite);
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = _listener.AcceptTcpClient();
                    ThreadPool.QueueUserWorkItem(delegate { Serve(client); });
                }
            }
            catch (SocketException)
            {
                // stopped
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                string[] requestLine = (reader.ReadLine() ?? string.Empty).Split(' ');
                while (!string.IsNullOrEmpty(reader.ReadLine()))
                {
                }

                string status = "200 OK";
                string body;
                Uri uri;
                if (requestLine.Length < 2 || !Uri.TryCreate(requestLine[1], UriKind.Absolute, out uri) || (body = Answer(uri)) == null)
                {
                    status = "404 Not Found";
                    body = string.Empty;
                }

                // Mono reads Proxy-Connection, not Connection, when it goes through a proxy.
                byte[] content = Encoding.UTF8.GetBytes(body);
                byte[] head = Encoding.ASCII.GetBytes(string.Format(
                    "HTTP/1.1 {0}\r\nContent-Type: text/xml; charset=utf-8\r\nContent-Length: {1}\r\nConnection: close\r\nProxy-Connection: close\r\n\r\n", status, content.Length));
                stream.Write(head, 0, head.Length);
                stream.Write(content, 0, content.Length);
            }
        }

        /// <summary>The document for the request, or null for an unknown one.</summary>
        private string Answer(Uri uri)
        {
            XElement[] players = XDocument.Load(_dataFile).Root.Elements("player").ToArray();
            string now = XmlConvert.ToString(DateTime.Now, XmlDateTimeSerializationMode.Local);
            string updated = Element("LastUpdated", now);

            if (uri.AbsolutePath.EndsWith("/esocounts.xml", StringComparison.OrdinalIgnoreCase))
            {
                int online = players.Count(p => (string)p.Attribute("presence") == "online");
                return Document("age3", Element("lastUpdated", now) + Element("online", online.ToString()));
            }
            if (!uri.AbsolutePath.EndsWith("/query.aspx", StringComparison.OrdinalIgnoreCase))
                return null;

            string name = Query(uri, "name");
            string mode = Query(uri, "md");
            if (mode == "user")
            {
                XElement player = players.FirstOrDefault(p => string.Equals((string)p.Attribute("name"), name, StringComparison.OrdinalIgnoreCase));
                if (player == null)
                    return Document("error", SecurityElement.Escape(string.Format("Player '{0}' was not found.", name)));

                StringBuilder user = new StringBuilder();
                foreach (string field in new[] { "name", "presence", "lastLogin", "clanName", "clanAbbr", "dateJoined" })
                    user.Append(Element(field, (string)player.Attribute(field)));
                StringBuilder ratings = new StringBuilder();
                XElement[] values = player.Elements("rating").ToArray();
                for (int i = 0; i < RatingNames.Length; i++)
                    ratings.Append(Element(RatingNames[i], Element("skillLevel", (string)values[i].Attribute("skillLevel"), false) + Element("points", (string)values[i].Attribute("points"), false), false));
                return Document("age3", updated + Element("user", user.ToString(), false) + Element("ratings", ratings.ToString(), false));
            }
            if (mode == "clan")
            {
                XElement[] members = players.Where(p => string.Equals((string)p.Attribute("clanName"), name, StringComparison.OrdinalIgnoreCase) && name.Length > 0).ToArray();
                if (members.Length == 0)
                    return Document("error", SecurityElement.Escape(string.Format("Clan '{0}' was not found.", name)));

                string clan = Element("name", (string)members[0].Attribute("clanName")) + Element("abbr", (string)members[0].Attribute("clanAbbr"));
                string users = string.Concat(members.Select(p => Element("u", Element("n", (string)p.Attribute("name")), false)));
                return Document("age3", updated + Element("clan", clan, false) + Element("users", users, false));
            }
            return null;
        }

        private static string Query(Uri uri, string key)
        {
            foreach (string pair in uri.Query.TrimStart('?').Split('&'))
            {
                int equals = pair.IndexOf('=');
                if (equals > 0 && pair.Substring(0, equals) == key)
                    return Uri.UnescapeDataString(pair.Substring(equals + 1));
            }
            return string.Empty;
        }

        /// <summary>An empty value is written as an open and a close tag, never as &lt;x/&gt;.</summary>
        private static string Element(string name, string value, bool escape = true)
        {
            return "<" + name + ">" + (escape ? SecurityElement.Escape(value ?? string.Empty) : value) + "</" + name + ">";
        }

        private static string Document(string root, string content)
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + Element(root, content, false);
        }
    }
}
