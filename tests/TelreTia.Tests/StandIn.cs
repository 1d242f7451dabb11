/*
 * Starts one of the programs under stubs/ as a child process on a free loopback port, passing the
 * port first and the given arguments after it, and returns once the port accepts connections. Type
 * feeds lines to the program's standard input, and Dispose kills the process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace TelreTia.Tests
{
    /// <summary>
    /// A stand-in program of stubs/ started on a free port of 127.0.0.1 for a test.
    /// </summary>
    public sealed class StandIn : IDisposable
    {
        private readonly Process m_Process;

        public StandIn(string folder, string assembly, string arguments = "")
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            string program = Path.Combine(SqlServerFixture.RepositoryRoot, "stubs", folder, "bin", "Debug", "net10.0", assembly + ".dll");
            // The extra arguments are appended as given, without quoting.
            m_Process = Process.Start(new ProcessStartInfo("dotnet", "\"" + program + "\" " + Port + " " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                CreateNoWindow = true
            });
            // Standard output is read asynchronously by an empty handler so the child never blocks
            // on a full output pipe.
            m_Process.OutputDataReceived += delegate { };
            m_Process.BeginOutputReadLine();
            // About ten seconds in all: 100 attempts 100 ms apart, returning at the first accepted
            // connection.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", Port))
                        return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new InvalidOperationException("The stand-in " + folder + " did not start.");
        }

        public int Port { get; private set; }

        /// <summary>Types a line on the stand-in's standard input.</summary>
        public void Type(string line)
        {
            m_Process.StandardInput.WriteLine(line);
            // Flushed so the line reaches the program at once instead of waiting in the writer's
            // buffer.
            m_Process.StandardInput.Flush();
        }

        public void Dispose()
        {
            try
            {
                // Waits at most five seconds; errors, such as a process that has already exited,
                // are ignored.
                m_Process.Kill();
                m_Process.WaitForExit(5000);
            }
            catch (Exception)
            {
            }
        }
    }
}
