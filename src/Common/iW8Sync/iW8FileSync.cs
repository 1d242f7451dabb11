using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

using TelreTia.Common.BusinessObjects;
using TelreTia.Common.DBEngine;

namespace TelreTia.Common.iW8Sync
{
    /// <summary>
    /// Synchronizes the pictures of the weighings (Media) with the company's container of the iW8 cloud
    /// (&lt;iW8 company&gt;/files/): each picture the container does not hold yet is stored as "&lt;order&gt;-&lt;file name&gt;".
    /// </summary>
    public class iW8FileSync
    {
        /// <summary>True when the company's cloud container exists.</summary>
        public bool CloudContainerExist()
        {
            return iW8Sync.Call("GET", Container, null) != null;
        }

        /// <summary>Creates the company's cloud container.</summary>
        public void CreateCloudContainer()
        {
            iW8Sync.Call("PUT", Container, string.Empty);
        }

        /// <summary>Synchronizes the pictures of every weighing of the company.</summary>
        public void SyncFiles()
        {
            Sync("o.CompanyID = " + BOLibrary.CurrentCompany.ID);
        }

        /// <summary>Synchronizes the pictures of an order.</summary>
        public void SyncFiles(Order order)
        {
            Sync("o.ID = " + order.ID);
        }

        private static string Container
        {
            get { return BOLibrary.CurrentCompany.iW8_CompanyId + "/files/"; }
        }

        private static void Sync(string criteria)
        {
            List<string> stored = new List<string>((iW8Sync.Call("GET", Container, null) ?? string.Empty).Split('\n'));
            foreach (DataRow media in Engine.GetDataTable("SELECT m.OrderID, m.FileName FROM Media m JOIN Orders o ON o.ID = m.OrderID WHERE m.RecordDeleted = 0 AND " + criteria).Rows)
            {
                string file = Convert.ToString(media["FileName"]);
                string name = media["OrderID"] + "-" + Path.GetFileName(file);
                if (!stored.Contains(name) && File.Exists(file))
                    iW8Sync.CallData("PUT", Container + Uri.EscapeDataString(name), File.ReadAllBytes(file));
            }
        }
    }
}
