/*
 * Stand-in for the game server: listens on 127.0.0.1, reads the form field "data" of each POST
 * (the JSON request that RequestManager sends) and writes back the JSON answer that ServerWorld
 * computes. When the settings name a socket port, it also starts the socket stand-in.
 * Start(0, dataFile) hosts it on a free port; Url is the address to point the game at;
 * ForgetSessions expires the players' sessions.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServerStandIn
{
    public class GameServer : IDisposable
    {
        private const string FIELD_NAME = "data";

        private readonly HttpListener _listener = new HttpListener();
        private readonly ServerWorld _world;
        private SocketServer _socketServer;
        private Thread _thread;
        private int _port;

        private GameServer(ServerSettings settings)
        {
            _world = new ServerWorld(settings);
        }

        public string Url
        {
            get { return "http://127.0.0.1:" + _port + "/"; }
        }

        public int Port
        {
            get { return _port; }
        }

        /// <summary>
        /// The socket stand-in's port, or -1 when it was not started.
        /// </summary>
        public int SocketPort
        {
            get { return _socketServer == null ? -1 : _socketServer.Port; }
        }

        public static GameServer Start(int port, string dataFile)
        {
            ServerSettings settings = new ServerSettings();
            settings.Port = port;
            settings.DataFile = dataFile;
            return Start(settings);
        }

        public static GameServer Start(ServerSettings settings)
        {
            GameServer server = new GameServer(settings);
            server.Listen(settings.Port);

            if (settings.SocketPort >= 0)
            {
                server._socketServer = SocketServer.Start(settings.SocketPort);
            }

            return server;
        }

        public void Stop()
        {
            if (_socketServer != null)
            {
                _socketServer.Stop();
            }

            if (_listener.IsListening)
            {
                _listener.Stop();
                _thread.Join();
            }
        }

        /// <summary>
        /// Expires every session (see ServerWorld.ForgetSessions).
        /// </summary>
        public void ForgetSessions()
        {
            _world.ForgetSessions();
        }

        public void Dispose()
        {
            Stop();
        }

        private void Listen(int port)
        {
            // HttpListener cannot bind port 0, so a free port is asked of the system first.
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }

            _port = port;
            _listener.Prefixes.Add(Url);
            _listener.Start();
            _thread = new Thread(Serve);
            _thread.IsBackground = true;
            _thread.Start();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (HttpListenerException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }

                Answer(context);
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string body;
            using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }

            string answer;
            try
            {
                answer = _world.Answer(ReadFormField(body, FIELD_NAME));
            }
            catch (Exception exception)
            {
                Console.WriteLine("[GameServer] bad request: " + exception.Message);
                answer = "{\"error\":1}";
            }

            byte[] bytes = Encoding.UTF8.GetBytes(answer);
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        /// <summary>
        /// Reads one field of an application/x-www-form-urlencoded body, the way WWWForm posts
        /// text fields.
        /// </summary>
        private static string ReadFormField(string body, string name)
        {
            foreach (string pair in body.Split('&'))
            {
                int equals = pair.IndexOf('=');
                if (equals > 0 && Decode(pair.Substring(0, equals)) == name)
                {
                    return Decode(pair.Substring(equals + 1));
                }
            }

            return string.Empty;
        }

        private static string Decode(string text)
        {
            return Uri.UnescapeDataString(text.Replace('+', ' '));
        }
    }
}
