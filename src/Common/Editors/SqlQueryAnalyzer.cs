using System;
using System.Drawing;
using System.Windows.Forms;

using TelreTia.Common.BusinessObjects;
using TelreTia.Common.UIControls;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// Runs SQL on the current database.
    /// </summary>
    public class SqlQueryAnalyzer : Content
    {
        /// <summary>The SQL query analyzer.</summary>
        public SqlQueryAnalyzer()
        {
            throw new NotImplementedException();
        }
    }
}
