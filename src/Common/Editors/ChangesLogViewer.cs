namespace TelreTia.Common.Editors
{
    /// <summary>
    /// Shows the changes the business objects recorded (BOLibrary.TraceChanges), newest first, limited to those whose
    /// description holds the filter.
    /// </summary>
    public class ChangesLogViewer : EventLogViewer
    {
        /// <summary>The changes log.</summary>
        public ChangesLogViewer()
        {
            HideOnClose = false;
            Name = "ChangesLogViewer";
            Text = TabText = TelreTia.Properties.Resources.ChangesLog;
        }

        /// <summary>The changes, newest first.</summary>
        internal override string Query(string where)
        {
            return "SELECT TOP " + MaximumRows + " ID, ChangeDate AS Date, TableName AS Module, RecordID, Description, UserName, MachineName AS Computer, N'' AS ExtraInfo FROM Changes WHERE "
                + where + " ORDER BY ID DESC";
        }
    }
}
