using System.Collections;
using System.Collections.Generic;
using System.Data;

using TelreTia.Common.DBEngine;

namespace TelreTia.Common.BusinessObjects
{
    /// <summary>
    /// A business partner: the client, supplier or haulier of a weighing.
    /// </summary>
    public class Partner : PersistentObject
    {
        internal override string TableName
        {
            get { return "Partners"; }
        }

        /// <summary>True when tickets are printed for the partner's weighings.</summary>
        public bool PrintTicket
        {
            get { return GetBool("PrintTicket"); }
        }

        /// <summary>The e-mail addresses of the partner's contacts.</summary>
        public ICollection Contacts
        {
            get
            {
                List<string> contacts = new List<string>();
                if (IsNew)
                    return contacts;
                foreach (DataRow row in Engine.GetDataTable("SELECT Email FROM Contacts WHERE PartnerID = " + ID + " AND RecordDeleted = 0").Rows)
                    if (!string.IsNullOrEmpty(row["Email"] as string))
                        contacts.Add((string)row["Email"]);
                return contacts;
            }
        }

        /// <summary>Name of the partner.</summary>
        internal string Name
        {
            get { return GetString("Name"); }
        }

        /// <summary>E-mail address of the partner.</summary>
        internal string Email
        {
            get { return GetString("Email"); }
        }

        /// <summary>Phone number of the partner.</summary>
        internal string Phone
        {
            get { return GetString("Phone"); }
        }

        /// <summary>The name shown in lists and tickets.</summary>
        public override string ToString()
        {
            return Name ?? string.Empty;
        }
    }
}
