/*
 * Sends a text message over a new TCP connection for each request and passes the server's text
 * reply to a callback. SendRequest starts a new thread for each call. That thread connects, writes
 * the message as ASCII, reads until the server closes the connection, and invokes the callback
 * with the reply. Argument, socket and I/O errors are logged and give an empty string, which is
 * still passed to the callback. The callback runs on the worker thread, not on Unity's main
 * thread.
 */
namespace Assets.Content.Scripts.System.ServerProvider.SocketRequest
{
    using global::System;
    using global::System.IO;
    using global::System.Net;
    using global::System.Net.Sockets;
    using global::System.Text;
    using global::System.Threading;
    using UnityEngine;

    public class SocketRequestManager
    {
        /// <summary>
        /// Carries the callback and message into the thread, since ParameterizedThreadStart takes a
        /// single object.
        /// </summary>
        private class ThreadParams
        {
            private Action<string> _responseData;
            private string _data;

            /// <summary>
            /// An instance with a null callback, used when the thread argument is not ThreadParams,
            /// makes ThreadRequest do nothing.
            /// </summary>
            public ThreadParams()
            {
                _responseData = null;
                _data = string.Empty;
            }

            public ThreadParams(Action<string> responseData, string data)
            {
                _responseData = responseData;
                _data = data;
            }

            public Action<string> ResponseData
            {
                get
                {
                    return _responseData;
                }
            }

            public string Data
            {
                get
                {
                    return _data;
                }
            }
        }

        // FREEKICK_SOCKET_HOST and FREEKICK_SOCKET_PORT, when set, point the requests at another server.
        private int _port = int.Parse(Environment.GetEnvironmentVariable("FREEKICK_SOCKET_PORT") ?? "44305");
        /// <summary>
        /// Both values are read once, when the manager is built; a port variable that is set but
        /// not numeric makes int.Parse above throw a FormatException there.
        /// </summary>
        private string _ip = Environment.GetEnvironmentVariable("FREEKICK_SOCKET_HOST") ?? "203.0.113.10";

        public void SendRequest(Action<string> responseData, string data)
        {
            // Each request gets its own thread, so replies can arrive in a different order from
            // the sends.
            Thread thread = new Thread(ThreadRequest);
            thread.Start(new ThreadParams(responseData, data));
        }

        private void ThreadRequest(object data)
        {
            ThreadParams threadParams = new ThreadParams();

            if (data is ThreadParams)
            {
                threadParams = data as ThreadParams;
            }

            // Without a callback no connection is made at all.
            if (threadParams.ResponseData != null)
            {
                Debug.Log(string.Format("[{0}][Test]New Thread start! Data = {1}", GetType().Name, threadParams.Data));
                // The callback runs here, on the worker thread, so it must not call Unity APIs
                // that require the main thread.
                threadParams.ResponseData.Invoke(SocketConnect(threadParams.Data));
            }
        }

        private string SocketConnect(string message)
        {
            string result = string.Empty;
            TcpClient client = null;

            try
            {
                client = new TcpClient(_ip, _port);
                // ASCII turns each non-ASCII character into '?', so an accented letter in the
                // message reaches the server as '?'.
                Byte[] data = Encoding.ASCII.GetBytes(message);

                NetworkStream stream = client.GetStream();
                stream.Write(data, 0, data.Length);

                Debug.Log(string.Format("[{0}][SocketConnect]Sent: {1}", GetType().Name, message));

                // The reply is read until the server closes the connection, so a reply longer
                // than the message, or one that comes in several segments, is read whole.
                result = new StreamReader(stream, Encoding.ASCII, false).ReadToEnd();

                Debug.Log(string.Format("[{0}][SocketConnect]Received: {1}", GetType().Name, result));

                // Closing the stream before the client ends the exchange once the whole reply has
                // been read.
                stream.Close();
                client.Close();
            }
            catch (ArgumentNullException e)
            {
                // Each handler only logs, so result stays empty and the caller receives an empty
                // string.
                Debug.LogError(string.Format("[{0}][SocketConnect]ArgumentNullException: {1}", GetType().Name, e));
            }
            catch (SocketException e)
            {
                Debug.LogError(string.Format("[{0}][SocketConnect]SocketException: {1}", GetType().Name, e));
            }
            catch (IOException e)
            {
                // A connection reset while writing or reading ends the same way.
                Debug.LogError(string.Format("[{0}][SocketConnect]IOException: {1}", GetType().Name, e));
            }
            finally
            {
                // Closes the connection also when an exception skipped the Close calls above.
                if (client != null)
                {
                    client.Close();
                }
            }

            // Empty when a caught exception happened before the read finished.
            return result;
        }
    }
}
