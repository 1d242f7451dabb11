using System;
using System.Data;
using System.Data.SqlClient;

using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.DBEngine
{
    /// <summary>
    /// Runs SQL on the database of the current connection (SQL Server through SqlClient, or the web services).
    /// </summary>
    public static class Engine
    {
        #region - Private members -

        private static readonly EngineInformation m_EngineInformation = new EngineInformation();

        #endregion

        #region - Public properties -

        /// <summary>
        /// The connection in use.
        /// </summary>
        public static EngineInformation EngineInformation
        {
            get { return m_EngineInformation; }
        }

        /// <summary>
        /// The SQL server of the current connection.
        /// </summary>
        public static string SQLServerName
        {
            get
            {
                try
                {
                    return new SqlConnectionStringBuilder(DBAccess.ConnectionString ?? string.Empty).DataSource;
                }
                catch (ArgumentException)
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// True when the database is published for replication.
        /// </summary>
        public static bool IsReplication
        {
            get { return TableExists("sysmergepublications") || TableExists("syspublications"); }
        }

        /// <summary>
        /// True when the database subscribes to a central database.
        /// </summary>
        public static bool IsReplicationSubscriber
        {
            get { return TableExists("MSreplication_subscriptions"); }
        }

        #endregion

        #region - Public methods -

        /// <summary>
        /// Runs SQL and returns the first result set as a DataTable, or the number of records affected when there is none.
        /// </summary>
        public static object ExtecuteSQLReturnResult(string sql)
        {
            DataSet result = GetDataSet(sql);
            if (result.Tables.Count > 0)
                return result.Tables[0];
            return result.ExtendedProperties.Contains("RecordsAffected") ? result.ExtendedProperties["RecordsAffected"] : 0;
        }

        /// <summary>
        /// True when the table holds rows.
        /// </summary>
        public static bool Exists(string table)
        {
            return Exists(table, null);
        }

        /// <summary>
        /// True when the table holds rows that match the criteria.
        /// </summary>
        public static bool Exists(string table, string criteria)
        {
            return GetDataTable("SELECT TOP 1 1 FROM " + table + Where(criteria)).Rows.Count > 0;
        }

        /// <summary>
        /// The number of rows of a table that match the criteria.
        /// </summary>
        public static int GetCount(string table, string criteria)
        {
            return Convert.ToInt32(ExecuteScalar("SELECT COUNT(*) FROM " + table + Where(criteria)));
        }

        #endregion

        #region - Internal methods -

        /// <summary>
        /// Runs SQL and returns its result sets; the extended property RecordsAffected holds the rows the statements changed.
        /// </summary>
        internal static DataSet GetDataSet(string sql)
        {
            DataSet result = new DataSet();
            if (!string.IsNullOrEmpty(m_EngineInformation.WebServiceAddress))
            {
                using (TelreTia.Connectivity.DataAccess service = new TelreTia.Connectivity.DataAccess())
                {
                    service.Url = m_EngineInformation.WebServiceAddress.TrimEnd('/') + "/DataAccess.asmx";
                    result.ReadXml(new System.IO.StringReader(service.ExecuteSQL(m_EngineInformation.ConnectionName, sql)), XmlReadMode.ReadSchema);
                }
                return result;
            }

            using (SqlConnection connection = new SqlConnection(DBAccess.ConnectionString))
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                connection.Open();
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    bool more = true;
                    while (more && !reader.IsClosed)
                    {
                        if (reader.FieldCount > 0)
                        {
                            DataTable table = new DataTable("Table" + result.Tables.Count);
                            table.Load(reader);
                            result.Tables.Add(table);
                        }
                        else
                            more = reader.NextResult();
                    }
                    result.ExtendedProperties["RecordsAffected"] = reader.RecordsAffected;
                }
            }
            return result;
        }

        /// <summary>
        /// Runs a query and returns its rows.
        /// </summary>
        internal static DataTable GetDataTable(string sql)
        {
            DataSet result = GetDataSet(sql);
            return result.Tables.Count > 0 ? result.Tables[0] : new DataTable();
        }

        /// <summary>
        /// Runs SQL and returns the first value of its first row, or null.
        /// </summary>
        internal static object ExecuteScalar(string sql)
        {
            DataTable table = GetDataTable(sql);
            if (table.Rows.Count == 0 || table.Columns.Count == 0 || table.Rows[0][0] == DBNull.Value)
                return null;
            return table.Rows[0][0];
        }

        /// <summary>
        /// Runs statements and returns the number of rows they changed.
        /// </summary>
        internal static int ExecuteNonQuery(string sql)
        {
            return Convert.ToInt32(GetDataSet(sql).ExtendedProperties["RecordsAffected"]);
        }

        /// <summary>
        /// True when the database holds the table.
        /// </summary>
        internal static bool TableExists(string table)
        {
            try
            {
                GetDataTable("SELECT * FROM " + table + " WHERE 1 = 0");
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static string Where(string criteria)
        {
            return string.IsNullOrEmpty(criteria) ? string.Empty : " WHERE " + criteria;
        }

        #endregion
    }
}
