using System;
using System.Drawing;
using System.Windows.Forms;

namespace TelreTia.Common.UIControls
{
    /// <summary>
    /// A text box for input: a required box left empty is marked with the mask colour.
    /// </summary>
    public class InputTextBox : TextBox
    {
        #region - Private members -

        private bool m_Required;
        private Color m_MaskColor = Color.Yellow;

        #endregion

        #region - Public properties -

        /// <summary>The input mask.</summary>
        public Mask Masked { get; set; }

        /// <summary>The text shown for the mask.</summary>
        public string DisplayMask { get; set; }

        /// <summary>Shows the error icon at the left side.</summary>
        public bool ErrorIconOnLeft { get; set; }

        /// <summary>Decimal digits of a numeric mask.</summary>
        public int MaskedDecimalDigits { get; set; }

        /// <summary>The colour a required empty box is marked with.</summary>
        public Color MaskColor
        {
            get { return m_MaskColor; }
            set
            {
                m_MaskColor = value;
                UpdateMark();
            }
        }

        /// <summary>True when the box must be filled in.</summary>
        public bool Required
        {
            get { return m_Required; }
            set
            {
                m_Required = value;
                UpdateMark();
            }
        }

        /// <summary>True when the box is required and empty.</summary>
        internal bool IsMarked
        {
            get { return m_Required && Text.Trim().Length == 0; }
        }

        #endregion

        #region - Overrides -

        /// <summary>Marks or unmarks the box when its text changes.</summary>
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            UpdateMark();
        }

        /// <summary>Marks or unmarks the box when it is enabled or disabled.</summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            UpdateMark();
        }

        #endregion

        #region - Private methods -

        private void UpdateMark()
        {
            BackColor = IsMarked && Enabled ? m_MaskColor : SystemColors.Window;
        }

        #endregion
    }
}
