/*
 * Shows a fixed-size start-up window whose title holds the application and version, with lines for
 * progress, user and replication. Each Show method sets one label and calls Display, which shows
 * the window if hidden, repaints it and lets pending window messages run so the text appears
 * during start-up. Done hides it, and every method leaves a disposed form alone.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// The splash screen of the start-up: the program, the progress messages, the user and whether the database is replicated.
    /// </summary>
    public class SplashScreen : Form
    {
        #region - Controls -

        private Label lblTitle;
        private Label lblMessage;
        private Label lblUser;
        private Label lblReplication;

        #endregion

        #region - Constructors -

        /// <summary>
        /// The splash screen of a program.
        /// </summary>
        public SplashScreen(TelreTiaApplications application)
        {
            InitializeComponent();
            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            // The minor version is padded to two digits: version 3.5 shows as 3.05.
            lblTitle.Text = string.Format("TelreTia {0} {1}.{2}", application, version.Major, version.Minor.ToString("00"));
        }

        #endregion

        #region - Public methods -

        /// <summary>Shows a progress message.</summary>
        public void ShowMessage(string message)
        {
            lblMessage.Text = message;
            Display();
        }

        /// <summary>Shows the user that logged in.</summary>
        public void ShowUser(string userName)
        {
            lblUser.Text = TelreTia.Properties.Resources.CurrentUser + ": " + userName;
            Display();
        }

        /// <summary>Shows whether the database is replicated.</summary>
        public void ShowReplication(bool isReplication)
        {
            // False clears the line.
            lblReplication.Text = isReplication ? TelreTia.Properties.Resources.Replication : string.Empty;
            Display();
        }

        /// <summary>Hides the splash screen: the start-up is done.</summary>
        public void Done()
        {
            // A form already disposed is not touched, so Done may be called after the window is
            // closed.
            if (!IsDisposed)
                Hide();
        }

        #endregion

        #region - Private methods -

        private void Display()
        {
            if (IsDisposed)
                return;
            if (!Visible)
                Show();
            Refresh();
            // Lets the window draw the new text even while the caller keeps the UI thread busy.
            Application.DoEvents();
        }

        private void InitializeComponent()
        {
            lblTitle = new Label { Location = new Point(20, 20), Size = new Size(380, 30), Font = new Font(FontFamily.GenericSansSerif, 14F, FontStyle.Bold) };
            lblMessage = new Label { Location = new Point(20, 100), Size = new Size(380, 20) };
            lblUser = new Label { Location = new Point(20, 130), Size = new Size(380, 20) };
            lblReplication = new Label { Location = new Point(20, 160), Size = new Size(380, 20) };
            BackColor = Color.White;
            ClientSize = new Size(420, 200);
            Controls.AddRange(new Control[] { lblTitle, lblMessage, lblUser, lblReplication });
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            Name = "SplashScreen";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
        }

        #endregion
    }
}
