/*
 * Lists the weighing layouts, which are the resource entries whose names start with "General___",
 * shows the image of the one selected and saves the choice as the user's OrdersLayout setting. The
 * list's Tag holds the raw resource names in the same order as the shown items, so a selected
 * index maps back to a name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using TelreTia.Common.BusinessObjects;
using TelreTia.Common.UIControls;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// The weighing layouts: which fields the order editors show. The layout chosen is saved for the user and used
    /// by the order editors opened after.
    /// </summary>
    public class OrderEditorDockForm : Content
    {
        private ListBox lstLayouts;
        private PictureBox picPreview;
        private Button btnSave;

        /// <summary>The weighing layouts window.</summary>
        public OrderEditorDockForm()
        {
            InitializeComponent();
            List<string> layouts = new List<string>();
            // Reads the invariant resource set, so the names do not depend on the user's culture.
            foreach (DictionaryEntry entry in TelreTia.Properties.Resources.ResourceManager.GetResourceSet(CultureInfo.InvariantCulture, true, true))
                if (((string)entry.Key).StartsWith("General___"))
                    layouts.Add((string)entry.Key);
            layouts.Sort();
            lstLayouts.Tag = layouts;
            foreach (string layout in layouts)
            {
                // A name such as "General___Truck_Scale" shows as "General - Truck Scale".
                lstLayouts.Items.Add(layout.Replace("___", " - ").Replace("_", " "));
                // The layout saved for the user starts out selected, which also loads its preview.
                if (layout == EDLibrary.OrdersLayout)
                    lstLayouts.SelectedIndex = lstLayouts.Items.Count - 1;
            }
        }

        /// <summary>The layout selected (its Resources image name).</summary>
        internal string SelectedLayout
        {
            get { return lstLayouts.SelectedIndex < 0 ? null : ((List<string>)lstLayouts.Tag)[lstLayouts.SelectedIndex]; }
            // A name not in the list gives IndexOf -1, which clears the selection.
            set { lstLayouts.SelectedIndex = ((List<string>)lstLayouts.Tag).IndexOf(value); }
        }

        /// <summary>Saves the selected layout for the user.</summary>
        internal void SaveLayout()
        {
            AppSetting setting = DBAccess.GetAppSetting("OrdersLayout", string.Empty, null, null, EDLibrary.CurrentUser);
            setting.Value = SelectedLayout;
            setting.IsDirty = true;
            setting.Write();
            // Reloads the layouts so the order editors opened from now on use the new choice.
            EDLibrary.LoadOrdersLayouts();
        }

        private void lstLayouts_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The layout name is also the name of its preview image in the resources.
            picPreview.Image = SelectedLayout == null ? null : (Image)TelreTia.Properties.Resources.ResourceManager.GetObject(SelectedLayout);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (SelectedLayout != null)
                SaveLayout();
        }

        private void InitializeComponent()
        {
            lstLayouts = new ListBox { Dock = DockStyle.Left, Width = 420, Name = "lstLayouts" };
            lstLayouts.SelectedIndexChanged += new EventHandler(lstLayouts_SelectedIndexChanged);
            picPreview = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom };
            btnSave = new Button { Dock = DockStyle.Bottom, Height = 28, Text = TelreTia.Properties.Resources.Save };
            btnSave.Click += new EventHandler(btnSave_Click);
            Controls.Add(picPreview);
            Controls.Add(lstLayouts);
            Controls.Add(btnSave);
            Name = "OrderEditorDockForm";
            Text = TabText = TelreTia.Properties.Resources.WeighingLayoutMenu;
        }
    }
}
