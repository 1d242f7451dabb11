using System;
using System.Diagnostics;

namespace TelreTia.Common.BusinessObjects
{
    /// <summary>
    /// An entry of the event log (Events).
    /// </summary>
    public class Event : PersistentObject
    {
        internal override string TableName
        {
            get { return "Events"; }
        }

        /// <summary>Program that logged the event.</summary>
        public string ApplicationName
        {
            set { this["ApplicationName"] = value; }
        }

        /// <summary>Department the event belongs to.</summary>
        public Department Department
        {
            set { SetReference("DepartmentID", value); }
        }

        /// <summary>What happened.</summary>
        public string Description
        {
            set { this["Description"] = value; }
        }

        /// <summary>When it happened.</summary>
        public DateTime EventDate
        {
            set { this["EventDate"] = value; }
        }

        /// <summary>Kind of event.</summary>
        public EventLogEntryType EventType
        {
            set { this["EventType"] = value; }
        }

        /// <summary>Details.</summary>
        public string ExtraInfo
        {
            set { this["ExtraInfo"] = value; }
        }

        /// <summary>The computer that logged it.</summary>
        public string Host
        {
            set { this["Host"] = value; }
        }

        /// <summary>The user logged in.</summary>
        public string UserName
        {
            set { this["UserName"] = value; }
        }

        /// <summary>The part of the program (source).</summary>
        public string Module
        {
            set { this["Module"] = value; }
        }

        /// <summary>The order the event is about.</summary>
        internal Order Order
        {
            set { SetReference("OrderID", value); }
        }

        /// <summary>The machine name.</summary>
        internal string MachineName
        {
            set { this["MachineName"] = value; }
        }
    }
}
