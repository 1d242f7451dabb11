// Stand-in of the Stimulsoft reporting library, which is not served here: only the members the program calls.
namespace Stimulsoft.Report
{
    /// <summary>The formats a rendered report is exported to.</summary>
    public enum StiExportFormat
    {
        /// <summary>A PDF document.</summary>
        Pdf
    }
}
