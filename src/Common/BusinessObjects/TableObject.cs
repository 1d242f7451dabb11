namespace TelreTia.Common.BusinessObjects
{
    /// <summary>
    /// A row of a table that has no business object class of its own (groups, types, regions ...).
    /// </summary>
    internal sealed class TableObject : PersistentObject
    {
        private readonly string m_TableName;

        internal TableObject(string tableName)
        {
            m_TableName = tableName;
        }

        internal override string TableName
        {
            get { return m_TableName; }
        }

        public override string ToString()
        {
            return GetString("Name") ?? GetString("RegNo") ?? ID.ToString();
        }
    }
}
