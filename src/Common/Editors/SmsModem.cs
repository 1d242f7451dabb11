/*
 * Sends one text message through a modem reached over TCP by writing AT commands in order and
 * waiting for each reply. Send splits the address, connects, gives the PIN when set, switches to
 * text mode, names the number and sends the text; Command writes one command and reads until the
 * expected reply, failing on ERROR or a closed connection.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// Sends text messages through a GSM modem reached over TCP ("host:port", setting SMSModemPort) with AT commands.
    /// </summary>
    internal static class SmsModem
    {
        /// <summary>Sends a text to a phone number; the PIN is given when set.</summary>
        internal static void Send(string address, string pin, string phoneNumber, string text)
        {
            // A null address counts as empty; a value without exactly one colon gives the not-set
            // error.
            string[] parts = (address ?? string.Empty).Split(':');
            if (parts.Length != 2)
                throw new InvalidOperationException("The SMS modem (SMSModemPort) is not set.");
            using (TcpClient client = new TcpClient(parts[0], Convert.ToInt32(parts[1])))
            {
                // A read waiting more than 10 seconds throws instead of blocking.
                client.ReceiveTimeout = 10000;
                NetworkStream stream = client.GetStream();
                if (!string.IsNullOrEmpty(pin))
                    Command(stream, "AT+CPIN=" + pin + "\r", "OK");
                Command(stream, "AT+CMGF=1\r", "OK");
                // The modem answers > when it is ready for the text.
                Command(stream, "AT+CMGS=\"" + phoneNumber + "\"\r", ">");
                // Character 0x1A ends the message body in text mode.
                Command(stream, text + "\x1A", "OK");
            }
        }

        private static void Command(NetworkStream stream, string command, string expected)
        {
            byte[] data = Encoding.UTF8.GetBytes(command);
            stream.Write(data, 0, data.Length);
            StringBuilder reply = new StringBuilder();
            byte[] buffer = new byte[256];
            // Replies may arrive in pieces, so reading repeats until the gathered text contains
            // the expected token.
            while (!reply.ToString().Contains(expected))
            {
                int read = stream.Read(buffer, 0, buffer.Length);
                if (read == 0)
                    throw new IOException("The SMS modem closed the connection.");
                reply.Append(Encoding.UTF8.GetString(buffer, 0, read));
                if (reply.ToString().Contains("ERROR"))
                    throw new IOException("The SMS modem refused " + command.Trim() + ": " + reply.ToString().Trim());
            }
        }
    }
}
