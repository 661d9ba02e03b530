/*
 * Catches what the game logs (Debug.Log writes to standard output) while a test runs in process,
 * and gives the standard output back when disposed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Tests.Support
{
    public sealed class LogCapture : IDisposable
    {
        private readonly TextWriter _previous;
        private readonly StringWriter _writer = new StringWriter();

        public LogCapture()
        {
            _previous = Console.Out;
            Console.SetOut(TextWriter.Synchronized(_writer));
        }

        public string Text
        {
            get { return _writer.ToString(); }
        }

        /// <summary>Waits up to ten seconds of real time for a line logged from another thread.</summary>
        public bool WaitFor(string text)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!Text.Contains(text) && watch.Elapsed < TimeSpan.FromSeconds(10))
            {
                Thread.Sleep(20);
            }
            return Text.Contains(text);
        }

        public void Dispose()
        {
            Console.SetOut(_previous);
        }
    }
}
