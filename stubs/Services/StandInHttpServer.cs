// Stand-in plumbing for the web services the game calls (see EncyclopediaServer, SpeechRecognitionServer): a tiny
// HTTP/1.1 server on 127.0.0.1 (a free port), not a vendor type. It reads one request per connection (request line,
// headers, a Content-Length body; the target may be absolute, as a proxy receives it, or a path), answers it and closes
// the connection.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Services
{
    public abstract class StandInHttpServer
    {
        /// <summary>One request as received.</summary>
        protected sealed class Request
        {
            public string Method;
            /// <summary>Path and query, e.g. "/w/api.php?action=query" (an absolute target is cut down to this).</summary>
            public string Target;
            /// <summary>Header names in lower case.</summary>
            public Dictionary<string, string> Headers = new Dictionary<string, string>();
            public byte[] Body = new byte[0];

            public string Path
            {
                get
                {
                    int query = Target.IndexOf('?');
                    return query < 0 ? Target : Target.Substring(0, query);
                }
            }

            /// <summary>The query's parameters, form-decoded ('+' is a space); a name without '=' has "".</summary>
            public Dictionary<string, string> Query
            {
                get
                {
                    Dictionary<string, string> result = new Dictionary<string, string>();
                    int start = Target.IndexOf('?');
                    if (start < 0)
                    {
                        return result;
                    }
                    foreach (string pair in Target.Substring(start + 1).Split('&'))
                    {
                        if (pair.Length == 0)
                        {
                            continue;
                        }
                        int equals = pair.IndexOf('=');
                        string name = equals < 0 ? pair : pair.Substring(0, equals);
                        string value = equals < 0 ? string.Empty : pair.Substring(equals + 1);
                        result[Decode(name)] = Decode(value);
                    }
                    return result;
                }
            }

            private static string Decode(string text)
            {
                return Uri.UnescapeDataString(text.Replace('+', ' '));
            }
        }

        /// <summary>One answer: status code, content type and body.</summary>
        protected sealed class Response
        {
            public int Status = 200;
            public string ContentType = "application/json; charset=utf-8";
            public string Body = string.Empty;
        }

        private TcpListener listener;

        /// <summary>The port listened on (0 before Start).</summary>
        public int Port { get; private set; }

        /// <summary>Starts listening on 127.0.0.1 at a free port; returns the base URL, "http://127.0.0.1:port/".</summary>
        public string Start()
        {
            listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            TcpListener current = listener;
            Thread thread = new Thread(() => AcceptLoop(current));
            thread.IsBackground = true;
            thread.Name = GetType().Name;
            thread.Start();
            return "http://127.0.0.1:" + Port + "/";
        }

        /// <summary>Stops listening.</summary>
        public void Stop()
        {
            if (listener != null)
            {
                listener.Stop();
                listener = null;
            }
        }

        protected abstract Response Handle(Request request);

        private void AcceptLoop(TcpListener current)
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = current.AcceptTcpClient();
                }
                catch (SocketException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(state => Serve(client));
            }
        }

        private void Serve(TcpClient client)
        {
            // A broken connection only loses that request; it must not end the process (this runs on a pool thread).
            try
            {
                using (client)
                {
                    NetworkStream stream = client.GetStream();
                    Request request = Read(stream);
                    if (request == null)
                    {
                        return;
                    }
                    Response response = Handle(request);
                    Write(stream, response);
                }
            }
            catch (IOException)
            {
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private static Request Read(Stream stream)
        {
            string head = ReadHead(stream);
            if (head == null)
            {
                return null;
            }
            string[] lines = head.Split(new[] { "\r\n" }, StringSplitOptions.None);
            string[] parts = lines[0].Split(' ');
            if (parts.Length < 2)
            {
                return null;
            }
            Request request = new Request();
            request.Method = parts[0].ToUpperInvariant();
            request.Target = parts[1];
            if (!request.Target.StartsWith("/", StringComparison.Ordinal))
            {
                Uri absolute;
                if (Uri.TryCreate(request.Target, UriKind.Absolute, out absolute))
                {
                    request.Target = absolute.PathAndQuery;
                }
            }
            for (int i = 1; i < lines.Length; i++)
            {
                int colon = lines[i].IndexOf(':');
                if (colon > 0)
                {
                    // A repeated header keeps only its last value, where HTTP lets a server join
                    // repeats into one comma-separated list.
                    request.Headers[lines[i].Substring(0, colon).Trim().ToLowerInvariant()] = lines[i].Substring(colon + 1).Trim();
                }
            }
            string lengthText;
            int length;
            // Only a Content-Length body is read, so a chunked body, which HTTP/1.1 servers must
            // accept, is left unread. A missing, unparseable or zero length gives an empty body.
            if (request.Headers.TryGetValue("content-length", out lengthText) && int.TryParse(lengthText, out length) && length > 0)
            {
                request.Body = new byte[length];
                int read = 0;
                while (read < length)
                {
                    int n = stream.Read(request.Body, read, length - read);
                    if (n <= 0)
                    {
                        return null;
                    }
                    read += n;
                }
            }
            return request;
        }

        // The request line and headers, up to the blank line (excluded); null if the connection ends first.
        private static string ReadHead(Stream stream)
        {
            List<byte> bytes = new List<byte>();
            while (true)
            {
                int b = stream.ReadByte();
                if (b < 0)
                {
                    return null;
                }
                bytes.Add((byte)b);
                int n = bytes.Count;
                if (n >= 4 && bytes[n - 4] == '\r' && bytes[n - 3] == '\n' && bytes[n - 2] == '\r' && bytes[n - 1] == '\n')
                {
                    return Encoding.ASCII.GetString(bytes.ToArray(), 0, n - 4);
                }
            }
        }

        private static void Write(Stream stream, Response response)
        {
            byte[] body = Encoding.UTF8.GetBytes(response.Body ?? string.Empty);
            string head = "HTTP/1.1 " + response.Status + " " + Reason(response.Status) + "\r\n"
                + "Content-Type: " + response.ContentType + "\r\n"
                + "Content-Length: " + body.Length + "\r\n"
                + "Connection: close\r\n\r\n";
            byte[] headBytes = Encoding.ASCII.GetBytes(head);
            stream.Write(headBytes, 0, headBytes.Length);
            stream.Write(body, 0, body.Length);
            stream.Flush();
        }

        private static string Reason(int status)
        {
            switch (status)
            {
                case 200:
                    return "OK";
                case 400:
                    return "Bad Request";
                case 405:
                    return "Method Not Allowed";
                default:
                    return "Status";
            }
        }
    }
}
