// Stand-in for the house-ad server, which cannot be had here. It listens on loopback and is
// reached as the HTTP proxy (HTTP_PROXY), so the game keeps its own address for the list: any
// request whose path is /api gets the list, PreloadedJson/housead.json under the folder it serves,
// and any other path the file at that path under the folder (the images).
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public sealed class HouseAdServer : IDisposable
{
    readonly TcpListener listener;
    readonly string root;

    public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

    public HouseAdServer(string root, int port = 0)
    {
        this.root = Path.GetFullPath(root);
        listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Task.Run(Accept);
    }

    static void Main(string[] args)
    {
        if (args.Length < 1)
        {
            Console.Error.WriteLine("usage: HouseAdServer FOLDER [PORT]");
            return;
        }
        var server = new HouseAdServer(args[0], args.Length > 1 ? int.Parse(args[1]) : 0);
        Console.WriteLine("house-ad server: serving " + server.root + " as proxy on 127.0.0.1:" + server.Port);
        System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
    }

    async Task Accept()
    {
        while (true)
        {
            TcpClient client;
            try { client = await listener.AcceptTcpClientAsync(); }
            catch (Exception) { return; }
            _ = Task.Run(() => Serve(client));
        }
    }

    void Serve(TcpClient client)
    {
        using (client)
        using (var stream = client.GetStream())
        {
            var reader = new StreamReader(stream, Encoding.ASCII);
            string requestLine = reader.ReadLine() ?? "";
            while (!string.IsNullOrEmpty(reader.ReadLine())) { }
            string[] parts = requestLine.Split(' ');
            byte[] body = parts.Length > 1 ? Find(parts[1]) : null;
            string head = body == null
                ? "HTTP/1.1 404 Not Found\r\nContent-Length: 0\r\nConnection: close\r\n\r\n"
                : "HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
            Console.WriteLine("house-ad server: " + requestLine + (body == null ? " -> 404" : " -> 200"));
            var bytes = Encoding.ASCII.GetBytes(head);
            stream.Write(bytes, 0, bytes.Length);
            if (body != null) stream.Write(body, 0, body.Length);
        }
    }

    byte[] Find(string target)
    {
        string path = Uri.UnescapeDataString(new Uri(new Uri("http://any/"), target).AbsolutePath);
        string file = path == "/api" ? Path.Combine(root, "PreloadedJson", "housead.json") : Path.GetFullPath(Path.Combine(root, path.TrimStart('/')));
        if (!file.StartsWith(root, StringComparison.Ordinal) || !File.Exists(file)) return null;
        return File.ReadAllBytes(file);
    }

    public void Dispose() { listener.Stop(); }
}
