using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace TelreTia.Tests
{
    /// <summary>
    /// Answers the message boxes a test makes the program show: each is recorded (its text) and closed with a
    /// chosen result, so the code under test goes on as if the user had clicked.
    /// </summary>
    public sealed class Dialogs : IDisposable
    {
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread, so it still fires while a modal message
        /// box runs its own message loop; every 50 ms any open box is answered.
        /// </summary>
        private readonly Timer m_Timer = new Timer { Interval = 50 };
        private readonly List<string> m_Texts = new List<string>();

        public Dialogs(DialogResult answer = DialogResult.OK)
        {
            Answer = answer;
            // Nothing is answered before the constructor runs, so a test creates this object
            // before the code that shows the boxes.
            m_Timer.Tick += delegate { CloseMessageBoxes(); };
            m_Timer.Start();
        }

        /// <summary>The result the message boxes are closed with.</summary>
        public DialogResult Answer { get; set; }

        /// <summary>Also fills in and closes other dialogs of this type with this action.</summary>
        public Func<Form, bool> OtherDialogs { get; set; }

        /// <summary>The texts of the message boxes closed so far.</summary>
        public List<string> Texts
        {
            get { return m_Texts; }
        }

        public string All
        {
            get { return string.Join("\n", m_Texts.ToArray()); }
        }

        private void CloseMessageBoxes()
        {
            // The open forms are copied first, because closing a form changes
            // Application.OpenForms during the loop.
            foreach (Form form in new List<Form>(OpenForms()))
            {
                if (form.GetType().Name.Contains("MessageBox"))
                {
                    // The text is read from a non-public field named msgbox_text when the form's
                    // type has one; otherwise the caption is recorded.
                    FieldInfo field = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    m_Texts.Add(field == null ? form.Text : Convert.ToString(field.GetValue(form)));
                    // The result is set before Close, so the call that showed the box returns
                    // Answer.
                    form.DialogResult = Answer;
                    form.Close();
                }
                else if (OtherDialogs != null && form.Modal && OtherDialogs(form))
                    m_Texts.Add(form.GetType().Name);
            }
        }

        private static IEnumerable<Form> OpenForms()
        {
            foreach (Form form in Application.OpenForms)
                yield return form;
        }

        [System.Runtime.InteropServices.DllImport("libX11")]
        private static extern IntPtr XOpenDisplay(IntPtr name);

        [System.Runtime.InteropServices.DllImport("libX11")]
        private static extern int XSetInputFocus(IntPtr display, IntPtr window, int revertTo, IntPtr time);

        [System.Runtime.InteropServices.DllImport("libX11")]
        private static extern int XCloseDisplay(IntPtr display);

        /// <summary>Gives a window the X input focus, as a window manager would when the user clicks it.</summary>
        public static void Focus(Form form)
        {
            IntPtr display = XOpenDisplay(IntPtr.Zero);
            XSetInputFocus(display, form.Handle, 2, IntPtr.Zero);
            XCloseDisplay(display);
            // Pending messages are handled here, so the focus change has been processed before the
            // caller goes on.
            Application.DoEvents();
        }

        public void Dispose()
        {
            // After this, no more boxes are answered; a test that leaves one open past this point
            // hangs.
            m_Timer.Stop();
            m_Timer.Dispose();
        }
    }
}
