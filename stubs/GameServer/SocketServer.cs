/*
 * Stand-in for the socket server that SocketRequestManager talks to: one connection per message,
 * the client writes its text once and reads the answer until the connection is closed; the answer
 * is the message itself, then the connection is closed.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServerStandIn
{
    public class SocketServer
    {
        private readonly TcpListener _listener;
        private Thread _thread;

        private SocketServer(int port)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
        }

        public int Port
        {
            get { return ((IPEndPoint)_listener.LocalEndpoint).Port; }
        }

        public static SocketServer Start(int port)
        {
            SocketServer server = new SocketServer(port);
            server._listener.Start();
            server._thread = new Thread(server.Serve);
            server._thread.IsBackground = true;
            server._thread.Start();
            return server;
        }

        public void Stop()
        {
            _listener.Stop();
            _thread.Join();
        }

        private void Serve()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = _listener.AcceptTcpClient();
                }
                catch (SocketException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }

                using (client)
                {
                    try
                    {
                        NetworkStream stream = client.GetStream();
                        byte[] buffer = new byte[4096];
                        int count = stream.Read(buffer, 0, buffer.Length);
                        stream.Write(buffer, 0, count);
                    }
                    catch (IOException exception)
                    {
                        Console.WriteLine("[SocketServer] " + exception.Message);
                    }
                }
            }
        }
    }
}
