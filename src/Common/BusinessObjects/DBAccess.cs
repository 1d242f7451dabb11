using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

using TelreTia.Common.DBEngine;

namespace TelreTia.Common.BusinessObjects
{
    /// <summary>
    /// Data access of the business objects: the connection, the application settings and the numbering.
    /// </summary>
    public static class DBAccess
    {
        #region - Private members -

        private static readonly Dictionary<string, HashSet<string>> m_Columns = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);
        private static bool m_UseCachedAppSettings;
        private static DataTable m_AppSettings;
        private static string m_ConnectionString;

        #endregion

        #region - Public properties -

        /// <summary>
        /// Connection string of the SQL Server database; the cached rows and settings are forgotten when it changes.
        /// </summary>
        public static string ConnectionString
        {
            get { return m_ConnectionString; }
            set
            {
                if (value != m_ConnectionString)
                    ClearCaches();
                m_ConnectionString = value;
            }
        }

        /// <summary>
        /// Address of the web services when the data goes through them.
        /// </summary>
        public static string WebServiceAddrress
        {
            get { return Engine.EngineInformation.WebServiceAddress; }
        }

        /// <summary>
        /// When set, objects read once are taken from the cache.
        /// </summary>
        public static bool UseCachedObjects { get; set; }

        /// <summary>
        /// When set, the application settings are read once and taken from memory until it is cleared.
        /// </summary>
        public static bool UseCachedAppSettings
        {
            get { return m_UseCachedAppSettings; }
            set
            {
                m_UseCachedAppSettings = value;
                m_AppSettings = null;
            }
        }

        #endregion

        #region - Public methods -

        /// <summary>
        /// The application setting of this name for the most specific scope that has one (user, machine, department,
        /// company, application; a department's rows include its company's). When the requested scope has no row of
        /// its own, the result is new (IsNew) and holds the value of the wider scope, or the default.
        /// </summary>
        public static AppSetting GetAppSetting(string name, object defaultValue, Company company = null, Department department = null, User user = null, string machineName = null)
        {
            int companyID = company == null ? 0 : company.ID;
            int departmentID = department == null ? 0 : department.ID;
            int userID = user == null ? 0 : user.ID;
            int inheritedCompanyID = companyID != 0 || department == null ? companyID : department.Company.ID;

            DataRow best = null;
            int bestScore = -1;
            bool exact = false;
            foreach (DataRow row in AppSettingRows(name))
            {
                string machine = row["MachineID"] == DBNull.Value ? string.Empty : Convert.ToString(row["MachineID"]);
                int score = Scope(row["UserID"], userID, 16) + Scope(row["DepartmentID"], departmentID, 4) + Scope(row["CompanyID"], inheritedCompanyID, 2)
                    + (machine.Length == 0 ? 0 : string.Equals(machine, machineName, StringComparison.OrdinalIgnoreCase) ? 8 : -1000);
                if (score <= bestScore)
                    continue;
                best = row;
                bestScore = score;
                exact = IDOf(row["UserID"]) == userID && IDOf(row["DepartmentID"]) == departmentID && IDOf(row["CompanyID"]) == companyID
                    && string.Equals(machine, machineName ?? string.Empty, StringComparison.OrdinalIgnoreCase);
            }

            AppSetting setting = new AppSetting();
            if (best != null && exact)
            {
                setting.Load(best);
                return setting;
            }
            setting.Initialize("Name", name);
            setting.Initialize("Value", best != null ? best["Value"] as string : Convert.ToString(defaultValue, CultureInfo.InvariantCulture));
            if (companyID != 0) setting.Initialize("CompanyID", companyID);
            if (departmentID != 0) setting.Initialize("DepartmentID", departmentID);
            if (userID != 0) setting.Initialize("UserID", userID);
            if (!string.IsNullOrEmpty(machineName)) setting.Initialize("MachineID", machineName);
            return setting;
        }

        /// <summary>
        /// True when the table holds rows that match the criteria.
        /// </summary>
        public static bool Exists(string table, string criteria)
        {
            return Engine.Exists(table, criteria);
        }

        /// <summary>
        /// The next reference number of a table for a company.
        /// </summary>
        public static long GetNextRefNo(string table, Company company)
        {
            object last = Engine.ExecuteScalar("SELECT MAX(RefNo) FROM " + table + (company == null ? string.Empty : " WHERE CompanyID = " + company.ID));
            return last == null ? 1 : Convert.ToInt64(last, CultureInfo.InvariantCulture) + 1;
        }

        #endregion

        #region - Internal methods -

        /// <summary>
        /// A value as a SQL literal (strings quoted as N'...', dates as 'yyyy-MM-dd HH:mm:ss.fff').
        /// </summary>
        internal static string Quote(object value)
        {
            if (value == null || value == DBNull.Value)
                return "NULL";
            if (value is string)
                return "N'" + ((string)value).Replace("'", "''") + "'";
            if (value is bool)
                return (bool)value ? "1" : "0";
            if (value is DateTime)
                return "'" + ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) + "'";
            if (value is Enum)
                return Convert.ToInt32(value).ToString(CultureInfo.InvariantCulture);
            IFormattable number = value as IFormattable;
            return number != null ? number.ToString(null, CultureInfo.InvariantCulture) : Quote(value.ToString());
        }

        /// <summary>
        /// The column names of a table (read once).
        /// </summary>
        internal static HashSet<string> ColumnsOf(string table)
        {
            HashSet<string> columns;
            lock (m_Columns)
            {
                if (m_Columns.TryGetValue(table, out columns))
                    return columns;
            }
            columns = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (DataColumn column in Engine.GetDataTable("SELECT * FROM " + table + " WHERE 1 = 0").Columns)
                columns.Add(column.ColumnName);
            lock (m_Columns)
                m_Columns[table] = columns;
            return columns;
        }

        /// <summary>
        /// Forgets what is known of the database (its columns and cached settings), for a new connection.
        /// </summary>
        internal static void ClearCaches()
        {
            lock (m_Columns)
                m_Columns.Clear();
            m_AppSettings = null;
            PersistentObject.ClearCaches();
        }

        /// <summary>
        /// Called when an application setting was written.
        /// </summary>
        internal static void AppSettingWritten()
        {
            m_AppSettings = null;
        }

        #endregion

        #region - Private methods -

        private static IEnumerable<DataRow> AppSettingRows(string name)
        {
            if (m_UseCachedAppSettings)
            {
                if (m_AppSettings == null)
                    m_AppSettings = Engine.GetDataTable("SELECT * FROM AppSettings WHERE RecordDeleted = 0");
                List<DataRow> rows = new List<DataRow>();
                foreach (DataRow row in m_AppSettings.Rows)
                    if (string.Equals(Convert.ToString(row["Name"]), name, StringComparison.OrdinalIgnoreCase))
                        rows.Add(row);
                return rows;
            }
            DataTable table = Engine.GetDataTable("SELECT * FROM AppSettings WHERE Name = " + Quote(name) + " AND RecordDeleted = 0");
            List<DataRow> result = new List<DataRow>();
            foreach (DataRow row in table.Rows)
                result.Add(row);
            return result;
        }

        /// <summary>
        /// The weight of a scope column of a row: its weight when it matches the wanted ID, 0 when the row is not
        /// bound to that scope, and -1000 when the row belongs to another scope.
        /// </summary>
        private static int Scope(object rowValue, int wanted, int weight)
        {
            int value = IDOf(rowValue);
            if (value == 0)
                return 0;
            return value == wanted ? weight : -1000;
        }

        private static int IDOf(object value)
        {
            return value == DBNull.Value || value == null ? 0 : Convert.ToInt32(value);
        }

        #endregion
    }
}
