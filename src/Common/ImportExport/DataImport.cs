using System;
using System.Windows.Forms;

namespace TelreTia.Common.ImportExport
{
    /// <summary>
    /// Imports clients, vehicles and products from a file into the current company.
    /// </summary>
    public class DataImport : Form
    {
        /// <summary>The data import.</summary>
        public DataImport()
        {
            throw new NotImplementedException();
        }
    }
}
