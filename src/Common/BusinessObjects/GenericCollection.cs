using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

using TelreTia.Common.DBEngine;

namespace TelreTia.Common.BusinessObjects
{
    /// <summary>
    /// The rows of a table that match a criteria, as the business objects of that table (Companies gives Company objects ...).
    /// </summary>
    public class GenericCollection : IEnumerable
    {
        #region - Private members -

        private static Dictionary<string, Type> m_Types;
        private readonly string m_TableName;
        private readonly List<PersistentObject> m_Items = new List<PersistentObject>();

        #endregion

        #region - Constructors -

        /// <summary>
        /// A collection over a table.
        /// </summary>
        public GenericCollection(string tableName)
        {
            m_TableName = tableName;
        }

        #endregion

        #region - Public properties -

        /// <summary>
        /// The SQL condition the rows must meet.
        /// </summary>
        public string Criteria { get; set; }

        /// <summary>
        /// The SQL order of the rows.
        /// </summary>
        public string OrderBy { get; set; }

        /// <summary>
        /// The number of objects read.
        /// </summary>
        public int Count
        {
            get { return m_Items.Count; }
        }

        /// <summary>
        /// An object read.
        /// </summary>
        public PersistentObject this[int index]
        {
            get { return m_Items[index]; }
        }

        #endregion

        #region - Public methods -

        /// <summary>
        /// Reads the rows that match the criteria, in order.
        /// </summary>
        public void ReadCollection()
        {
            m_Items.Clear();
            string sql = "SELECT * FROM " + m_TableName;
            if (!string.IsNullOrEmpty(Criteria))
                sql += " WHERE " + Criteria;
            if (!string.IsNullOrEmpty(OrderBy))
                sql += " ORDER BY " + OrderBy;
            foreach (DataRow row in Engine.GetDataTable(sql).Rows)
            {
                PersistentObject item = Create(m_TableName);
                item.Load(row);
                m_Items.Add(item);
            }
        }

        /// <summary>
        /// Enumerates the objects read.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return m_Items.GetEnumerator();
        }

        #endregion

        #region - Internal methods -

        /// <summary>
        /// A new business object of a table: the class whose table it is, else a plain row object.
        /// </summary>
        internal static PersistentObject Create(string tableName)
        {
            if (m_Types == null)
            {
                Dictionary<string, Type> types = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
                foreach (Type type in typeof(PersistentObject).Assembly.GetTypes())
                {
                    if (type.IsAbstract || !typeof(PersistentObject).IsAssignableFrom(type) || type.GetConstructor(Type.EmptyTypes) == null)
                        continue;
                    types[((PersistentObject)Activator.CreateInstance(type)).TableName] = type;
                }
                m_Types = types;
            }
            Type objectType;
            return m_Types.TryGetValue(tableName, out objectType) ? (PersistentObject)Activator.CreateInstance(objectType) : new TableObject(tableName);
        }

        #endregion
    }
}
