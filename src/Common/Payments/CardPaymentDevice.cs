using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;

using TelreTia.Common.AppManagement;
using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.Payments
{
    /// <summary>
    /// A card payment terminal reached over the network at COMPort ("host:port", setting TerminalIPAddress), with lines
    /// of text: "OPEN id bax bank" is answered "OK terminal"; "RECONCILIATION" with the terminal's report of its
    /// payments, which goes into the event log; "CLOSE" ends the communication.
    /// </summary>
    public class CardPaymentDevice
    {
        private TcpClient m_Client;
        private StreamReader m_Reader;
        private StreamWriter m_Writer;

        /// <summary>The port (or IP address) of the terminal.</summary>
        public string COMPort { get; set; }

        /// <summary>The Bax number of the terminal.</summary>
        public string BaxNumber { get; set; }

        /// <summary>The address of the bank host.</summary>
        public string BankAddress { get; set; }

        /// <summary>Opens the communication with the terminal; a terminal that cannot be reached is logged.</summary>
        public void StartCommunication(string id)
        {
            try
            {
                string[] address = (COMPort ?? string.Empty).Split(':');
                m_Client = new TcpClient(address[0], Convert.ToInt32(address[address.Length - 1]));
                m_Client.ReceiveTimeout = 10000;
                m_Reader = new StreamReader(m_Client.GetStream());
                m_Writer = new StreamWriter(m_Client.GetStream()) { AutoFlush = true };
                string reply = Send("OPEN " + id + " " + BaxNumber + " " + BankAddress);
                if (!reply.StartsWith("OK"))
                    throw new IOException(reply);
            }
            catch (Exception ex)
            {
                m_Writer = null;
                StopCommunication();
                Log(EventLogEntryType.Error, "Card terminal " + COMPort + ": " + ex.Message);
            }
        }

        /// <summary>Asks the terminal for its reconciliation, logs it and closes the communication.</summary>
        public void StopCommunication()
        {
            if (m_Client == null)
                return;
            try
            {
                if (m_Writer != null)
                {
                    Log(EventLogEntryType.Information, "Reconciliation " + COMPort + ": " + Send("RECONCILIATION"));
                    Send("CLOSE");
                }
            }
            finally
            {
                m_Client.Close();
                m_Client = null;
                m_Writer = null;
            }
        }

        private string Send(string line)
        {
            m_Writer.WriteLine(line);
            return m_Reader.ReadLine() ?? string.Empty;
        }

        private static void Log(EventLogEntryType type, string text)
        {
            ManagerLibrary.LogEventIntoDatabase(type, "CardPaymentDevice", text, null, BOLibrary.CurrentDepartment, null, BOLibrary.CurrentUser == null ? string.Empty : BOLibrary.CurrentUser.Name);
        }
    }
}
