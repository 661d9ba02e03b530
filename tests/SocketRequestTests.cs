/*
 * The socket requests against a server that the test plays for one connection: a reply longer
 * than the message, in two pieces, comes back whole; a connection reset while the reply is read
 * ends with an empty answer.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Assets.Content.Scripts.System.ServerProvider.SocketRequest;
using Xunit;

/// <summary>
/// Tests in one xUnit collection never run in parallel, which matters because Request sets
/// process-wide environment variables.
/// </summary>
[Collection("Engine")]
public class SocketRequestTests
{
    [Fact]
    public void AReplyLongerThanTheMessageInTwoPiecesComesBackWhole()
    {
        string answer = Request(client =>
        {
            NetworkStream stream = client.GetStream();
            stream.Read(new byte[64], 0, 64);
            // The reply is "Answer to " (10 bytes) then "TestData" (8 bytes), 18 bytes against an
            // 8-byte message; the pause makes separate reads likely.
            stream.Write(Encoding.ASCII.GetBytes("Answer to "), 0, 10);
            Thread.Sleep(200);
            stream.Write(Encoding.ASCII.GetBytes("TestData"), 0, 8);
        });

        Assert.Equal("Answer to TestData", answer);
    }

    [Fact]
    public void AConnectionResetWhileTheReplyIsReadGivesAnEmptyAnswer()
    {
        string answer = Request(client =>
        {
            client.GetStream().Read(new byte[64], 0, 64);
            // Closing with a zero linger timeout resets the connection instead of ending it
            // normally.
            client.Client.Close(0);
        });

        Assert.Equal(string.Empty, answer);
    }

    private static string Request(Action<TcpClient> serve)
    {
        // Port 0 lets the system pick a free port, read back from LocalEndpoint below.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        // Set only while the manager is constructed, then cleared so later code in this process
        // doesn't see them.
        Environment.SetEnvironmentVariable("FREEKICK_SOCKET_HOST", "127.0.0.1");
        Environment.SetEnvironmentVariable("FREEKICK_SOCKET_PORT", ((IPEndPoint)listener.LocalEndpoint).Port.ToString());
        var manager = new SocketRequestManager();
        Environment.SetEnvironmentVariable("FREEKICK_SOCKET_HOST", null);
        Environment.SetEnvironmentVariable("FREEKICK_SOCKET_PORT", null);
        var answer = new TaskCompletionSource<string>();

        // Sent before the accept; AcceptTcpClient blocks until the manager connects.
        manager.SendRequest(answer.SetResult, "TestData");
        using (TcpClient client = listener.AcceptTcpClient())
        {
            serve(client);
        }
        listener.Stop();

        // Fails if the callback gives no answer within ten seconds.
        Assert.True(answer.Task.Wait(10000));
        return answer.Task.Result;
    }
}
