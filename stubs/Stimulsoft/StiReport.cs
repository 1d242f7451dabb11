// Stand-in of the Stimulsoft reporting library, which is not served here: only the members the program calls.
// A report template (.mrt) is read as text whose {Name} fields are filled with the report's values; the rendered
// text can be shown, taken as text or exported as a one-page PDF document.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Stimulsoft.Report
{
    /// <summary>
    /// A report: a template filled with values.
    /// </summary>
    public class StiReport
    {
        private readonly Dictionary<string, object> m_Values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private string m_Template = string.Empty;

        /// <summary>A value of the report, put into the template's {name} fields.</summary>
        public object this[string name]
        {
            get { object value; return m_Values.TryGetValue(name, out value) ? value : null; }
            set { m_Values[name] = value; }
        }

        /// <summary>The text of the rendered report.</summary>
        public string RenderedText { get; private set; }

        /// <summary>Reads a report template.</summary>
        public void Load(string path)
        {
            m_Template = File.ReadAllText(path);
        }

        /// <summary>Fills the template with the values.</summary>
        public void Render()
        {
            StringBuilder text = new StringBuilder(m_Template);
            foreach (KeyValuePair<string, object> value in m_Values)
                text.Replace("{" + value.Key + "}", Convert.ToString(value.Value, CultureInfo.CurrentCulture));
            RenderedText = text.ToString();
        }

        /// <summary>Writes the rendered report to a file.</summary>
        public void ExportDocument(StiExportFormat format, string file)
        {
            if (RenderedText == null)
                Render();
            File.WriteAllBytes(file, Pdf(RenderedText));
        }

        /// <summary>A one-page PDF document of lines of text (Courier 10).</summary>
        private static byte[] Pdf(string text)
        {
            StringBuilder content = new StringBuilder("BT /F1 10 Tf 12 TL 40 800 Td\n");
            foreach (string line in text.Replace("\r", string.Empty).Split('\n'))
                content.Append("(" + line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") Tj T*\n");
            content.Append("ET");
            string[] objects =
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >>",
                "<< /Length " + Encoding.GetEncoding(1252).GetByteCount(content.ToString()) + " >>\nstream\n" + content + "\nendstream",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Courier /Encoding /WinAnsiEncoding >>"
            };
            StringBuilder pdf = new StringBuilder("%PDF-1.4\n");
            List<int> offsets = new List<int>();
            Encoding encoding = Encoding.GetEncoding(1252);
            for (int i = 0; i < objects.Length; i++)
            {
                offsets.Add(encoding.GetByteCount(pdf.ToString()));
                pdf.Append((i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
            }
            int xref = encoding.GetByteCount(pdf.ToString());
            pdf.Append("xref\n0 " + (objects.Length + 1) + "\n0000000000 65535 f \n");
            foreach (int offset in offsets)
                pdf.Append(offset.ToString("0000000000") + " 00000 n \n");
            pdf.Append("trailer\n<< /Size " + (objects.Length + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            return encoding.GetBytes(pdf.ToString());
        }
    }
}
