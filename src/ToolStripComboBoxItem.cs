/*
 * Holds three independent strings (a value, a display text and a file name), set together by the
 * constructor and each changeable later through its property.
 */
namespace TelreTia
{
    public class ToolStripComboBoxItem
    {
        private string m_ItemValue;
        private string m_ItemText;
        private string m_ItemFileName;
        public ToolStripComboBoxItem(string itemValue, string itemText, string itemFileName)
        {
            ItemText = itemText;
            ItemValue = itemValue;
            ItemFileName = itemFileName;
        }
        public string ItemValue
        {
            get { return m_ItemValue; }
            set { m_ItemValue = value; }
        }
        public string ItemText
        {
            get { return m_ItemText; }
            set { m_ItemText = value; }
        }

        public string ItemFileName
        {
            get { return m_ItemFileName; }
            set { m_ItemFileName = value; }
        }
        /// <summary>
        /// Only the text is returned, so anything showing items by ToString shows ItemText, never
        /// the value or file name; a null ItemText gives null.
        /// </summary>
        public override string ToString()
        {
            return ItemText;
        }
    }
}
