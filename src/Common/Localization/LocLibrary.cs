using System.Globalization;

namespace TelreTia.Common.Localization
{
    /// <summary>
    /// Localization of the application: the culture the user interface is shown in.
    /// </summary>
    public static class LocLibrary
    {
        #region - Private members -

        private static CultureInfo m_CultureInfo = CultureInfo.CurrentUICulture;

        #endregion

        #region - Public properties -

        /// <summary>
        /// The culture of the user interface.
        /// </summary>
        public static CultureInfo CultureInfo
        {
            get { return m_CultureInfo; }
            internal set { m_CultureInfo = value ?? CultureInfo.InvariantCulture; }
        }

        #endregion
    }
}
