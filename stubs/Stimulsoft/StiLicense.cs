// Stand-in of the Stimulsoft reporting library, which is not served here: only the members the program calls.
namespace Stimulsoft.Base
{
    /// <summary>
    /// The licence key of the report engine (kept, not checked: the stand-in has no licensing).
    /// </summary>
    public static class StiLicense
    {
        /// <summary>The licence key.</summary>
        public static string Key { get; set; }
    }
}
