/*
 * Queues order receipts and client day reports by ID and mails them from a thread-pool timer.
 * Adding an ID puts it in its queue once and starts the timer on first use; each tick SendDue
 * empties both queues and sends what it took, putting back the IDs whose sending threw so the next
 * tick tries them again. The queues are locked because callers and timer ticks run on different
 * threads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Threading;

using TelreTia.Common.BusinessObjects;
using TelreTia.Common.DBEngine;
using TelreTia.Common.Settings;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// Mail sent on a schedule (every MailScheduleMinutes, default 5): the receipts of orders set to be mailed later,
    /// and the reports of the day's finished weighings of clients, for their contacts.
    /// </summary>
    internal static class ScheduledMail
    {
        /// <summary>
        /// IDs are queued rather than objects, so each send reads the order or client again.
        /// </summary>
        private static readonly List<int> m_Receipts = new List<int>();
        private static readonly List<int> m_Clients = new List<int>();
        /// <summary>
        /// Null until the first Start; afterwards Start returns at once.
        /// </summary>
        private static Timer m_Timer;

        /// <summary>Schedules the receipt of an order.</summary>
        internal static void AddReceipt(Order order)
        {
            lock (m_Receipts)
                if (!m_Receipts.Contains(order.ID))
                    m_Receipts.Add(order.ID);
            Start();
        }

        /// <summary>Schedules the report of a client.</summary>
        internal static void AddClientReport(Partner client)
        {
            lock (m_Clients)
                if (!m_Clients.Contains(client.ID))
                    m_Clients.Add(client.ID);
            Start();
        }

        /// <summary>Starts the schedule.</summary>
        internal static void Start()
        {
            if (m_Timer != null)
                return;
            int minutes = Convert.ToInt32(DBAccess.GetAppSetting("MailScheduleMinutes", 5).Value);
            // The first tick and the period both use the set minutes, so nothing is sent sooner
            // than one period after starting.
            m_Timer = new Timer(delegate { SendDue(); }, null, TimeSpan.FromMinutes(minutes), TimeSpan.FromMinutes(minutes));
        }

        /// <summary>Sends what is scheduled; what fails stays scheduled.</summary>
        internal static void SendDue()
        {
            // Take empties the queue before sending, so IDs added while this runs wait for the
            // next tick.
            foreach (int id in Take(m_Receipts))
            {
                try
                {
                    Order order = new Order();
                    order.Read(id);
                    EDLibrary.SendEmailsWithAttchamentFile(order, DBAccess.GetAppSetting("ReportURL_Template", string.Empty, null, order.Department), string.Empty);
                }
                catch (Exception)
                {
                    // A receipt that failed goes back to the queue for the next tick.
                    lock (m_Receipts)
                        m_Receipts.Add(id);
                }
            }
            foreach (int id in Take(m_Clients))
            {
                try
                {
                    Partner client = new Partner();
                    client.Read(id);
                    SendClientReport(client);
                }
                catch (Exception)
                {
                    lock (m_Clients)
                        m_Clients.Add(id);
                }
            }
        }

        private static List<int> Take(List<int> list)
        {
            lock (list)
            {
                // Copying and clearing happen under the lock the adders use, so no ID is lost
                // between them.
                List<int> taken = new List<int>(list);
                list.Clear();
                return taken;
            }
        }

        private static void SendClientReport(Partner client)
        {
            // A client with no contacts is skipped and, since nothing threw, is not queued again.
            if (client.Contacts.Count == 0)
                return;
            StringBuilder report = new StringBuilder(client.Name + " - " + DateTime.Today.ToShortDateString() + "\r\n\r\n");
            // Only closed, undeleted orders dated from midnight today, lowest ID first.
            DataTable orders = Engine.GetDataTable("SELECT ID FROM Orders WHERE ClientID = " + client.ID + " AND Status = " + (int)OrderStatuses.Closed
                + " AND RecordDeleted = 0 AND OrderDate >= " + DBAccess.Quote(DateTime.Today) + " ORDER BY ID");
            foreach (DataRow row in orders.Rows)
            {
                Order order = new Order();
                order.Read(Convert.ToInt32(row["ID"]));
                Dictionary<string, object> fields = OrderPrint.Fields(order);
                // Fields gives the ticket's formatted values: the net in the current unit and the
                // product of the first line.
                report.AppendLine(fields["OrderNo"] + "  " + fields["Date"] + "  " + fields["Vehicle"] + "  " + fields["Product"] + "  " + fields["Net"] + " " + fields["Unit"]);
            }
            List<string> contacts = new List<string>();
            foreach (string contact in client.Contacts)
                contacts.Add(contact);
            // One mail goes to all contacts, their addresses joined with semicolons.
            Mailer.Send(string.Join(";", contacts.ToArray()), TelreTia.Properties.Resources.Reports + " " + client.Name, report.ToString());
        }
    }
}
