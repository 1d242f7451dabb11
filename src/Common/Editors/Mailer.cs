/*
 * Builds and sends one mail through SmtpClient, reading the server, port, sender, credentials and
 * SSL flag from the current department's app settings. EDLibrary.ExchangeServer takes precedence
 * over the stored server. The message and client are disposed after sending, and the attachments
 * are disposed even when sending fails.
 */
using System;
using System.Net;
using System.Net.Mail;

using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// Sends mail through the mail server of the settings: ExchangeServer ("host" or "host:port"), ExchangeServerPort,
    /// ExchangeUser, ExchangePassword, UseSSL and MailFrom.
    /// </summary>
    internal static class Mailer
    {
        /// <summary>
        /// Sends a mail with attachments (files) to one or more addresses separated by ';'.
        /// </summary>
        internal static void Send(string to, string subject, string body, params string[] attachments)
        {
            Department department = BOLibrary.CurrentDepartment;
            // A non-empty EDLibrary.ExchangeServer wins over the ExchangeServer setting. If
            // neither is set, an exception is thrown before any mail is built.
            string server = string.IsNullOrEmpty(EDLibrary.ExchangeServer)
                ? DBAccess.GetAppSetting("ExchangeServer", string.Empty, null, department).Value : EDLibrary.ExchangeServer;
            if (string.IsNullOrEmpty(server))
                throw new InvalidOperationException("The mail server (ExchangeServer) is not set.");
            string[] address = server.Split(':');
            // A port in the server text wins; e.g. host:587 gives host on port 587. Otherwise
            // ExchangeServerPort is used, defaulting to 25.
            int port = address.Length > 1 ? Convert.ToInt32(address[1]) : Convert.ToInt32(DBAccess.GetAppSetting("ExchangeServerPort", 25, null, department).Value);
            // Without MailFrom, the sender is telretia at the lower-case machine name with .local
            // added.
            string from = DBAccess.GetAppSetting("MailFrom", "telretia@" + Environment.MachineName.ToLowerInvariant() + ".local", null, department).Value;

            using (MailMessage message = new MailMessage())
            using (SmtpClient client = new SmtpClient(address[0], port))
            {
                message.From = new MailAddress(from);
                // Both ; and , separate addresses and empty entries are dropped; e.g. a@x; ;b@x
                // gives two recipients.
                foreach (string recipient in to.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
                    message.To.Add(recipient.Trim());
                message.Subject = subject;
                message.Body = body;
                foreach (string attachment in attachments)
                    if (!string.IsNullOrEmpty(attachment))
                        message.Attachments.Add(new Attachment(attachment));

                string user = DBAccess.GetAppSetting("ExchangeUser", string.Empty, null, department).Value;
                // Credentials are set only when ExchangeUser is not empty. Otherwise the client
                // keeps its default credentials.
                if (user.Length > 0)
                    client.Credentials = new NetworkCredential(user, DBAccess.GetAppSetting("ExchangePassword", string.Empty, null, department).Value);
                client.EnableSsl = Convert.ToBoolean(DBAccess.GetAppSetting("UseSSL", false, null, department).Value);
                try
                {
                    client.Send(message);
                }
                finally
                {
                    // Mono's MailMessage does not close the files of its attachments.
                    foreach (Attachment attachment in message.Attachments)
                        attachment.Dispose();
                }
            }
        }
    }
}
