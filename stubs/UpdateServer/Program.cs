// Stand-in for the update server: an HTTP proxy on 127.0.0.1 that answers every GET the updater sends through it, whatever the absolute URL, with the file of that name from a folder (update.json, the setup file).
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace UpdateServer
{
    internal static class Program
    {
        const int MaxHeaderBytes = 16384;
        const int TimeoutMs = 30000;

        static string folder;
        static int bytesPerSecond;

        // UpdateServer.exe <folder> <port> [KB/s]: serves until killed; KB/s slows the bodies so that progress can be seen.
        static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: UpdateServer.exe <folder> <port> [KB/s]");
                return 2;
            }
            folder = Path.GetFullPath(args[0]);
            bytesPerSecond = args.Length > 2 ? int.Parse(args[2]) * 1024 : 0;
            TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[1]));
            listener.Start();
            Console.WriteLine("proxy on 127.0.0.1:{0}, serving {1}", args[1], folder);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        static void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    client.ReceiveTimeout = client.SendTimeout = TimeoutMs;
                    NetworkStream stream = client.GetStream();
                    string head = ReadHead(stream);
                    string[] requestLine = head.Split(new[] { "\r\n" }, StringSplitOptions.None)[0].Split(' ');
                    Console.WriteLine("{0:HH:mm:ss} {1}", DateTime.Now, string.Join(" ", requestLine));
                    Uri uri;
                    // A CONNECT for an HTTPS URL is not GET and gets 405 here, so only plain-HTTP
                    // URLs can be fetched through this proxy.
                    if (requestLine.Length < 3 || requestLine[0] != "GET" || !Uri.TryCreate(requestLine[1], UriKind.Absolute, out uri))
                    {
                        Reply(stream, "405 Method Not Allowed", null);
                        return;
                    }
                    // Only the last segment of the URL's path picks the file; host and query are
                    // ignored, and unlike a real proxy nothing is forwarded upstream.
                    string file = Path.Combine(folder, Path.GetFileName(uri.LocalPath));
                    if (!File.Exists(file))
                    {
                        Reply(stream, "404 Not Found", null);
                        return;
                    }
                    Reply(stream, "200 OK", file);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("  " + ex.Message);
                }
            }
        }

        static string ReadHead(NetworkStream stream)
        {
            StringBuilder head = new StringBuilder();
            int b;
            while (head.Length < MaxHeaderBytes && (b = stream.ReadByte()) >= 0)
            {
                head.Append((char)b);
                if (head.Length >= 4 && head.ToString(head.Length - 4, 4) == "\r\n\r\n")
                {
                    return head.ToString();
                }
            }
            throw new IOException("request head too long or cut");
        }

        static void Reply(NetworkStream stream, string status, string file)
        {
            long length = file == null ? 0 : new FileInfo(file).Length;
            byte[] head = Encoding.ASCII.GetBytes(string.Format(
                "HTTP/1.1 {0}\r\nContent-Type: application/octet-stream\r\nContent-Length: {1}\r\nConnection: close\r\n\r\n", status, length));
            stream.Write(head, 0, head.Length);
            if (file == null)
            {
                return;
            }
            using (FileStream input = File.OpenRead(file))
            {
                byte[] buffer = new byte[bytesPerSecond > 0 ? Math.Max(1024, bytesPerSecond / 10) : 65536];
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    stream.Write(buffer, 0, read);
                    if (bytesPerSecond > 0)
                    {
                        Thread.Sleep(read * 1000 / bytesPerSecond);
                    }
                }
            }
            Console.WriteLine("  sent {0} ({1} bytes)", Path.GetFileName(file), length);
        }
    }
}
