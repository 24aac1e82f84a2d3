// Stand-in for the game's server (game-server.example, scores.example). It keeps its users in memory and
// listens on 127.0.0.1 only; the game reaches it as its http_proxy, so the URLs in the game stay as they are.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

/// <summary>
/// Serves plain HTTP GETs on the loopback interface, one connection at a time on a background
/// thread: it reads the request line, skips the headers and writes a UTF-8 text reply, then closes.
/// Non-GET requests and any target that is not an absolute URL for one of its two hosts get 403.
/// Otherwise, under the lock that Add also takes, it records the path and query. It then routes
/// /api/leaderboard to a ranking, and /api/user/... by segment count to a lookup by phone, a score
/// update, or registering a name, phone and optional email.
/// </summary>
public class GameServer
{
    public class User { public int id; public string name, phone, email; public int score; }

    static readonly string[] Hosts = { "game-server.example", "scores.example" };
    readonly TcpListener listener;
    readonly object gate = new object();
    public readonly List<User> Users = new List<User>();
    public readonly List<string> Requests = new List<string>();
    public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

    public GameServer(int port)
    {
        listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public void Stop() { listener.Stop(); }

    public User Add(string name, string phone, int score)
    {
        lock (gate)
        {
            User u = new User { id = Users.Count + 1, name = name, phone = phone, email = name + "@gmail.com", score = score };
            Users.Add(u);
            return u;
        }
    }

    void Serve()
    {
        while (true)
        {
            TcpClient client;
            try { client = listener.AcceptTcpClient(); }
            catch (Exception) { return; }
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                    string[] request = (reader.ReadLine() ?? string.Empty).Split(' ');
                    string header;
                    while (!string.IsNullOrEmpty(header = reader.ReadLine())) { }
                    int status;
                    string body = request.Length < 2 || request[0] != "GET" ? Reply(out status, null) : Reply(out status, request[1]);
                    byte[] bytes = Encoding.UTF8.GetBytes(body);
                    string head = "HTTP/1.1 " + status + " " + (status == 200 ? "OK" : status == 404 ? "Not Found" : "Forbidden") +
                        "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + bytes.Length + "\r\nConnection: close\r\n\r\n";
                    stream.Write(Encoding.ASCII.GetBytes(head));
                    stream.Write(bytes);
                }
                catch (IOException) { }
            }
        }
    }

    /// <summary>Answers one GET: the absolute URL a proxy receives.</summary>
    public string Reply(out int status, string target)
    {
        status = 200;
        Uri uri;
        if (target == null || !Uri.TryCreate(target, UriKind.Absolute, out uri) || !Hosts.Contains(uri.Host))
        {
            status = 403;
            return "Host not served";
        }
        lock (gate)
        {
            Requests.Add(uri.PathAndQuery);
            string[] parts = uri.AbsolutePath.Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray();
            if (parts.Length >= 2 && parts[0] == "api" && parts[1] == "leaderboard")
                return Leaderboard(uri.Query.Contains("format=xml") ? "xml" : uri.Query.Contains("format=json") ? "json" : "normal");
            if (parts.Length < 3 || parts[0] != "api" || parts[1] != "user") { status = 404; return "Not found"; }
            User byPhone = Users.FirstOrDefault(u => u.phone == parts[2]);
            if (parts.Length == 3)
                return byPhone == null ? "No user found" : byPhone.id + "," + byPhone.name + "," + byPhone.phone + "," + byPhone.email + "," + byPhone.score;
            if (parts.Length == 4)
            {
                int score;
                if (byPhone == null || !int.TryParse(parts[3], out score)) { status = 404; return "No user found"; }
                byPhone.score = score;
                return "Score updated";
            }
            User taken = Users.FirstOrDefault(u => u.phone == parts[3]);
            if (taken != null) return "User exists!!\n" + taken.name + "," + taken.phone + "," + taken.email;
            User added = Add(parts[2], parts[3], 0);
            added.email = parts.Length > 4 ? parts[4] : added.email;
            return added.name + "," + added.phone + "," + added.email;
        }
    }

    /// <summary>Users best first, in the shape SrvControl parses for the format asked.</summary>
    string Leaderboard(string format)
    {
        List<User> best = Users.OrderByDescending(u => u.score).ToList();
        if (format == "xml")
            return "<players>\n" + string.Concat(best.Select(u => "<player><no>" + WebUtility.HtmlEncode(u.phone) + "</no><name>" + WebUtility.HtmlEncode(u.name) + "</name><score>" + u.score + "</score></player>\n")) + "</players>";
        if (format == "json")
            return "{\"kiva\": [\n" + string.Join(",\n", best.Select(u => "{\n\"no\": \"" + u.phone + "\",\n\"name\": \"" + u.name + "\",\n\"score\": \"" + u.score + "\"\n}")) + "\n]}";
        return string.Join(";", best.Select((u, i) => (i + 1) + ".," + u.name + "," + u.score));
    }

    public static void Main(string[] args)
    {
        GameServer server = new GameServer(args.Length > 0 ? int.Parse(args[0]) : 8089);
        Console.WriteLine("game server stand-in on 127.0.0.1:" + server.Port + " (use it as http_proxy)");
        Thread.Sleep(Timeout.Infinite);
    }
}
