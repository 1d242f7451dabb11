using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace TelreTia.Common.AppManagement
{
    /// <summary>
    /// The TCP connection to one Device Manager ("host:port"): sends commands, raises DataReceived for each message
    /// that ends with ManagerLibrary.EOF, and reconnects when the connection is lost, reporting "Connected" and
    /// "Disconnected" (with the scales it had reported) as messages of their own.
    /// </summary>
    public class SocketClient
    {
        #region - Private members -

        private const int ReconnectMilliseconds = 5000;
        private readonly string m_Host;
        private readonly int m_Port;
        private readonly HashSet<string> m_Scales = new HashSet<string>();
        private readonly object m_Lock = new object();
        private TcpClient m_Client;
        private NetworkStream m_Stream;
        private volatile bool m_Stopped;
        private Thread m_Thread;
        private SocketMessageEventHandler m_DataReceived;

        #endregion

        #region - Public members -

        /// <summary>The handler the application attached to DataReceived.</summary>
        public SocketMessageEventHandler ApplicationHandler;

        /// <summary>The handler the scales window attached to DataReceived.</summary>
        public SocketMessageEventHandler ScalesHandler;

        #endregion

        #region - Constructors -

        /// <summary>
        /// A connection to a Device Manager at "host:port"; it connects in the background once a handler listens.
        /// </summary>
        public SocketClient(string address)
        {
            Address = address;
            // The address must hold a ':'. Without one, parts[1] throws IndexOutOfRangeException,
            // and a port that is not a number makes Convert.ToInt32 throw FormatException.
            string[] parts = address.Split(':');
            m_Host = parts[0].Trim();
            m_Port = Convert.ToInt32(parts[1].Trim());
        }

        #endregion

        #region - Events -

        /// <summary>Raised (on a background thread) for each message received; the first handler starts the connection.</summary>
        public event SocketMessageEventHandler DataReceived
        {
            add
            {
                lock (m_Lock)
                {
                    m_DataReceived += value;
                    // Only the first handler starts the thread, and never after Stop. Later
                    // handlers only join the invocation list.
                    if (m_Thread == null && !m_Stopped)
                    {
                        m_Thread = new Thread(Run) { IsBackground = true, Name = "Device Manager " + Address };
                        m_Thread.Start();
                    }
                }
            }
            remove
            {
                lock (m_Lock)
                    m_DataReceived -= value;
            }
        }

        #endregion

        #region - Public properties -

        /// <summary>The address "host:port" of the Device Manager.</summary>
        internal string Address { get; private set; }

        /// <summary>True while connected.</summary>
        internal bool Connected
        {
            get { return m_Stream != null; }
        }

        #endregion

        #region - Public methods -

        /// <summary>
        /// Sends a message (ending with ManagerLibrary.EOF); it is dropped while the Device Manager is not connected.
        /// </summary>
        public void Send(string message)
        {
            lock (m_Lock)
            {
                if (m_Stream == null)
                    return;
                try
                {
                    byte[] data = Encoding.UTF8.GetBytes(message);
                    m_Stream.Write(data, 0, data.Length);
                }
                catch (Exception)
                {
                    // the receive loop then ends, drops the connection and reports it
                    m_Client.Close();
                }
            }
        }

        /// <summary>
        /// Closes the connection for good.
        /// </summary>
        internal void Stop()
        {
            // This is set before the connection is closed, so the receive loop sees it when its
            // read fails and neither reports "Disconnected" nor waits to reconnect.
            m_Stopped = true;
            lock (m_Lock)
                Drop();
        }

        #endregion

        #region - Private methods -

        private void Run()
        {
            while (!m_Stopped)
            {
                try
                {
                    TcpClient client = new TcpClient();
                    client.Connect(m_Host, m_Port);
                    lock (m_Lock)
                    {
                        m_Client = client;
                        m_Stream = client.GetStream();
                    }
                    Raise(Address + "|Connected" + ManagerLibrary.EOF);
                    Receive(client.GetStream());
                }
                catch (Exception)
                {
                }

                bool wasConnected;
                lock (m_Lock)
                {
                    // This is read before Drop clears it, so "Disconnected" is raised only when a
                    // connection had been made. A failed Connect only waits and retries.
                    wasConnected = m_Stream != null;
                    Drop();
                }
                if (wasConnected && !m_Stopped)
                {
                    // The scales are sent before the last field. Scales "A" and "B" give
                    // "A|B|Disconnected" plus EOF, in HashSet order.
                    List<string> fields = new List<string>(m_Scales);
                    fields.Add("Disconnected" + ManagerLibrary.EOF);
                    Raise(string.Join("|", fields.ToArray()));
                }
                // Every attempt, successful or not, is followed by a wait of ReconnectMilliseconds
                // (5 s) before the next connect.
                if (!m_Stopped)
                    Thread.Sleep(ReconnectMilliseconds);
            }
        }

        private void Receive(NetworkStream stream)
        {
            StringBuilder pending = new StringBuilder();
            byte[] buffer = new byte[4096];
            Decoder decoder = Encoding.UTF8.GetDecoder();
            char[] chars = new char[4096];
            while (!m_Stopped)
            {
                int read = stream.Read(buffer, 0, buffer.Length);
                if (read == 0)
                    return;
                // The Decoder keeps an incomplete UTF-8 sequence at the end of a read and finishes
                // it with the next read, so a character split across reads is not garbled.
                int count = decoder.GetChars(buffer, 0, read, chars, 0);
                pending.Append(chars, 0, count);
                string text = pending.ToString();
                int end;
                while ((end = text.IndexOf(ManagerLibrary.EOF, StringComparison.Ordinal)) >= 0)
                {
                    // The message keeps its EOF. Leading CR/LF left after the previous EOF is
                    // trimmed.
                    string message = text.Substring(0, end + ManagerLibrary.EOF.Length).TrimStart('\r', '\n');
                    // Text after the last EOF is an unfinished message and is carried into the
                    // next read.
                    text = text.Substring(end + ManagerLibrary.EOF.Length);
                    string[] fields = message.Split('|');
                    // An 8-field message names a scale in its second field. That scale is
                    // remembered for the "Disconnected" report.
                    if (fields.Length == 8)
                        m_Scales.Add(fields[1]);
                    Raise(message);
                }
                pending.Clear();
                pending.Append(text);
            }
        }

        private void Raise(string message)
        {
            // The handler is copied once, so handlers added or removed meanwhile do not affect
            // this message. Each is called on its own, so an exception in one does not stop the
            // others.
            SocketMessageEventHandler handler = m_DataReceived;
            if (handler == null)
                return;
            SocketMessageEventArgs e = new SocketMessageEventArgs(message);
            foreach (SocketMessageEventHandler receiver in handler.GetInvocationList())
            {
                try
                {
                    receiver(this, e);
                }
                catch (Exception)
                {
                }
            }
        }

        private void Drop()
        {
            if (m_Client != null)
                m_Client.Close();
            m_Client = null;
            m_Stream = null;
        }

        #endregion
    }
}
