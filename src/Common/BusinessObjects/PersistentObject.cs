using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;

using TelreTia.Common.DBEngine;

namespace TelreTia.Common.BusinessObjects
{
    /// <summary>
    /// A business object stored as one row of a table: read by ID, written back (insert or update) with its changed columns.
    /// </summary>
    public abstract class PersistentObject
    {
        #region - Private members -

        private static readonly Dictionary<string, Dictionary<string, object>> m_Cache = new Dictionary<string, Dictionary<string, object>>();
        private Dictionary<string, object> m_Values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, object> m_Original = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private readonly HashSet<string> m_Changed = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, PersistentObject> m_References = new Dictionary<string, PersistentObject>(StringComparer.OrdinalIgnoreCase);

        #endregion

        #region - Constructors -

        /// <summary>
        /// A new object, not yet written.
        /// </summary>
        protected PersistentObject()
        {
            IsNew = true;
        }

        #endregion

        #region - Public properties -

        /// <summary>
        /// The table the object is stored in.
        /// </summary>
        internal abstract string TableName { get; }

        /// <summary>
        /// The identity of the row (0 while new).
        /// </summary>
        public int ID
        {
            get { return GetInt("ID"); }
        }

        /// <summary>
        /// True until the object is read or written.
        /// </summary>
        public bool IsNew { get; private set; }

        /// <summary>
        /// True when the object holds changes that Write has not stored.
        /// </summary>
        public bool IsDirty { get; set; }

        /// <summary>
        /// A column value of the row; setting it marks the object dirty.
        /// </summary>
        internal object this[string column]
        {
            get
            {
                object value;
                return m_Values.TryGetValue(column, out value) ? value : null;
            }
            set
            {
                if (value is Enum)
                    value = Convert.ToInt32(value);
                if (Equals(this[column], value) && m_Values.ContainsKey(column))
                    return;
                m_Values[column] = value;
                m_Changed.Add(column);
                m_References.Remove(column);
                IsDirty = true;
            }
        }

        #endregion

        #region - Public methods -

        /// <summary>
        /// Reads the row with this ID (from the cache while DBAccess.UseCachedObjects is set); throws when it does not exist.
        /// </summary>
        public virtual void Read(int id)
        {
            Dictionary<string, object> values;
            if (!DBAccess.UseCachedObjects || !m_Cache.TryGetValue(CacheKey(id), out values))
            {
                DataTable table = Engine.GetDataTable("SELECT * FROM " + TableName + " WHERE ID = " + id);
                if (table.Rows.Count == 0)
                    throw new InvalidOperationException(TableName + " " + id + " does not exist.");
                values = ValuesOf(table.Rows[0]);
                m_Cache[CacheKey(id)] = values;
            }
            Load(values);
        }

        /// <summary>
        /// Reads the row again from the database.
        /// </summary>
        public void Reload()
        {
            if (IsNew)
                return;
            ClearCache();
            Read(ID);
        }

        /// <summary>
        /// Forgets the cached copies of all rows.
        /// </summary>
        internal static void ClearCaches()
        {
            m_Cache.Clear();
        }

        /// <summary>
        /// Forgets the cached copy of the row.
        /// </summary>
        public void ClearCache()
        {
            m_Cache.Remove(CacheKey(ID));
        }

        /// <summary>
        /// Stores the changes: inserts a new row or updates the changed columns. Does nothing when the object is not dirty.
        /// </summary>
        public virtual void Write()
        {
            if (!IsDirty)
                return;

            HashSet<string> columns = DBAccess.ColumnsOf(TableName);
            if (IsNew)
            {
                if (columns.Contains("RecordDeleted") && this["RecordDeleted"] == null)
                    this["RecordDeleted"] = false;
                if (columns.Contains("RecordCreated") && this["RecordCreated"] == null)
                    this["RecordCreated"] = DateTime.Now;

                List<string> names = new List<string>();
                List<string> values = new List<string>();
                foreach (KeyValuePair<string, object> value in m_Values)
                {
                    if (string.Equals(value.Key, "ID", StringComparison.OrdinalIgnoreCase) || value.Value == null || !columns.Contains(value.Key))
                        continue;
                    names.Add("[" + value.Key + "]");
                    values.Add(DBAccess.Quote(value.Value));
                }
                object id = Engine.ExecuteScalar("INSERT INTO " + TableName + " (" + string.Join(", ", names.ToArray()) + ") VALUES ("
                    + string.Join(", ", values.ToArray()) + "); SELECT SCOPE_IDENTITY()");
                m_Values["ID"] = Convert.ToInt32(id);
                IsNew = false;
                TraceChange("created");
            }
            else
            {
                List<string> sets = new List<string>();
                StringBuilder changes = new StringBuilder();
                foreach (string column in m_Changed)
                {
                    if (string.Equals(column, "ID", StringComparison.OrdinalIgnoreCase) || !columns.Contains(column))
                        continue;
                    sets.Add("[" + column + "] = " + DBAccess.Quote(this[column]));
                    object original;
                    m_Original.TryGetValue(column, out original);
                    changes.Append(column + ": " + Convert.ToString(original, CultureInfo.InvariantCulture) + " -> " + Convert.ToString(this[column], CultureInfo.InvariantCulture) + "; ");
                }
                if (sets.Count > 0)
                {
                    Engine.ExecuteNonQuery("UPDATE " + TableName + " SET " + string.Join(", ", sets.ToArray()) + " WHERE ID = " + ID);
                    TraceChange(changes.ToString());
                }
            }

            m_Cache[CacheKey(ID)] = new Dictionary<string, object>(m_Values, StringComparer.OrdinalIgnoreCase);
            Load(m_Cache[CacheKey(ID)]);
        }

        #endregion

        #region - Internal methods -

        /// <summary>
        /// Fills the object from a row of its table.
        /// </summary>
        internal void Load(DataRow row)
        {
            Dictionary<string, object> values = ValuesOf(row);
            m_Cache[CacheKey(Convert.ToInt32(values["ID"]))] = values;
            Load(values);
        }

        internal static Dictionary<string, object> ValuesOf(DataRow row)
        {
            Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            foreach (DataColumn column in row.Table.Columns)
                values[column.ColumnName] = row[column] == DBNull.Value ? null : row[column];
            return values;
        }

        /// <summary>
        /// Sets a column without marking the object dirty (values the object starts with).
        /// </summary>
        internal void Initialize(string column, object value)
        {
            m_Values[column] = value is Enum ? Convert.ToInt32(value) : value;
            m_Changed.Add(column);
        }

        internal string GetString(string column)
        {
            object value = this[column];
            return value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        internal int GetInt(string column)
        {
            object value = this[column];
            return value == null ? 0 : Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        internal decimal GetDecimal(string column)
        {
            object value = this[column];
            return value == null ? 0 : Convert.ToDecimal(value, CultureInfo.InvariantCulture);
        }

        internal decimal? GetNullableDecimal(string column)
        {
            object value = this[column];
            return value == null ? (decimal?)null : Convert.ToDecimal(value, CultureInfo.InvariantCulture);
        }

        internal bool GetBool(string column)
        {
            object value = this[column];
            return value != null && Convert.ToBoolean(value, CultureInfo.InvariantCulture);
        }

        internal DateTime GetDate(string column)
        {
            object value = this[column];
            return value == null ? DateTime.MinValue : Convert.ToDateTime(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The object a column refers to by ID; a new object when the column is empty or the row is gone.
        /// </summary>
        internal T GetReference<T>(string idColumn) where T : PersistentObject, new()
        {
            PersistentObject reference;
            if (!m_References.TryGetValue(idColumn, out reference) || !(reference is T))
            {
                T result = new T();
                int id = GetInt(idColumn);
                if (id != 0)
                {
                    try
                    {
                        result.Read(id);
                    }
                    catch (InvalidOperationException)
                    {
                        result = new T();
                    }
                }
                m_References[idColumn] = reference = result;
            }
            return (T)reference;
        }

        /// <summary>
        /// Makes a column refer to an object (null or a new object clears it).
        /// </summary>
        internal void SetReference(string idColumn, PersistentObject value)
        {
            this[idColumn] = value == null || value.IsNew ? null : (object)value.ID;
            if (value != null)
                m_References[idColumn] = value;
        }

        #endregion

        #region - Private methods -

        private string CacheKey(int id)
        {
            return TableName + ":" + id;
        }

        private void Load(Dictionary<string, object> values)
        {
            m_Values = new Dictionary<string, object>(values, StringComparer.OrdinalIgnoreCase);
            m_Original.Clear();
            foreach (KeyValuePair<string, object> value in values)
                m_Original[value.Key] = value.Value;
            m_Changed.Clear();
            m_References.Clear();
            IsNew = false;
            IsDirty = false;
        }

        private void TraceChange(string description)
        {
            if (!BOLibrary.TraceChanges || TableName == "Changes" || TableName == "Events")
                return;
            Engine.ExecuteNonQuery("INSERT INTO Changes (TableName, RecordID, ChangeDate, UserName, MachineName, Description, RecordDeleted) VALUES ("
                + DBAccess.Quote(TableName) + ", " + ID + ", " + DBAccess.Quote(DateTime.Now) + ", "
                + DBAccess.Quote(BOLibrary.CurrentUser == null ? string.Empty : BOLibrary.CurrentUser.Name) + ", "
                + DBAccess.Quote(BOLibrary.ComputerName) + ", " + DBAccess.Quote(description) + ", 0)");
        }

        #endregion
    }
}
