/*
 * Edits settings at five levels, application, company, department, user and machine, with one tab
 * for each level. One shared PropertyGrid serves every tab: ShowProperties builds the settings
 * object for a group, moves the grid onto that group's tab and binds the object as gob. Switching
 * tabs, hiding the form and saving all go through tbMain_SelectedIndexChanged or btnSave_Click,
 * which can ask to save pending edits before the grid is rebuilt. A save also refreshes the
 * department and application settings and, when an owner MainForm was given, its menus and
 * sockets.
 */
using System;
using System.Windows.Forms;
using TelreTia.Common.UIControls;
using TelreTia.Common.Settings;
using TelreTia.Common.Editors;
using TelreTia.Common.Localization;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.AppManagement;
using System.Diagnostics;

namespace TelreTia
{
    public partial class Settings : Content, IUICustomize
    {
        private MainForm owner = null;
        protected PropertyGrid pg = new PropertyGrid();
        /// <summary>
        /// Maps each group to the first settings object built for it; later ShowProperties calls do
        /// not replace the entry.
        /// </summary>
        private System.Collections.Hashtable _settingsObjects = new System.Collections.Hashtable();
        /// <summary>
        /// Settings object currently bound to the grid; every save, reset and dirty check works on
        /// this one object.
        /// </summary>
        private GlobalizedObject gob = null;
        public Settings()
        {
            InitializeComponent();
            pg.Margin = new Padding(0);
            pg.MouseEnter += new EventHandler(pg_MouseEnter);
        }
        public Settings(MainForm owner) : this()
        {
            // The owner is optional; with a null owner, saving and discarding skip the menu and
            // socket refresh.
            this.owner = owner;
        }
        /// <summary>
        /// Wired to both the grid and the tab control, so hovering over either gives the grid
        /// keyboard focus.
        /// </summary>
        private void pg_MouseEnter(object sender, EventArgs e)
        {
            pg.Focus();
        }
        private void gob_PropertyChanged(object sender, EventArgs e)
        {
            // Redraws the grid so values changed by the settings object itself are shown.
            pg.Refresh();
        }
        private void ShowProperties(SettingsGroups group)
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            // Detaches the handler from the outgoing object first, so its later changes no longer
            // redraw the grid after gob is replaced.
            if (gob != null) gob.PropertyChanged -= new EventHandler(gob_PropertyChanged);
            try
            {
                // Caching is enabled only while the settings object is built. The catch does not
                // rethrow, so the flags are always switched off again below.
                TelreTia.Common.BusinessObjects.DBAccess.UseCachedObjects = true;
                TelreTia.Common.BusinessObjects.DBAccess.UseCachedAppSettings = true;
                switch (group)
                {
                    case SettingsGroups.Application:
                        gob = new ApplicationSettings(Properties.Resources.ResourceManager, TelreTia.Common.Localization.LocLibrary.CultureInfo);
                        // Adding the shared grid to another page's Controls moves it there from
                        // its previous parent. The Contains check skips the add when it is already
                        // in place.
                        if (!tabApplication.Contains(pg)) tabApplication.Controls.Add(pg);
                        break;
                    case SettingsGroups.Company:
                        gob = new CompanySettings(Properties.Resources.ResourceManager, TelreTia.Common.Localization.LocLibrary.CultureInfo, AppLibrary.CurrentDepartment.Company);
                        if (!tabCompany.Contains(pg)) tabCompany.Controls.Add(pg);
                        break;
                    case SettingsGroups.Department:
                        gob = new DepartmentSettings(Properties.Resources.ResourceManager, TelreTia.Common.Localization.LocLibrary.CultureInfo, AppLibrary.CurrentDepartment);
                        if (!tabDepartment.Contains(pg)) tabDepartment.Controls.Add(pg);
                        break;
                    case SettingsGroups.User:
                        gob = new UserSettings(Properties.Resources.ResourceManager, TelreTia.Common.Localization.LocLibrary.CultureInfo, EDLibrary.CurrentUser);
                        if (!tabUser.Contains(pg)) tabUser.Controls.Add(pg);
                        break;
                    case SettingsGroups.Machine:
                        gob = new MachineSettings(Properties.Resources.ResourceManager, TelreTia.Common.Localization.LocLibrary.CultureInfo, ManagerLibrary.ComputerNameInRealEnvironment);
                        if (!tabMachine.Contains(pg)) tabMachine.Controls.Add(pg);
                        break;
                    // Any other group value falls back to the application settings on the
                    // Application tab.
                    default:
                        if (!tabApplication.Contains(pg)) tabApplication.Controls.Add(pg);
                        gob = new ApplicationSettings(Properties.Resources.ResourceManager, TelreTia.Common.Localization.LocLibrary.CultureInfo);
                        break;
                }

                pg.Dock = DockStyle.Fill;
                pg.LineColor = System.Drawing.SystemColors.Control;
                pg.CategoryForeColor = System.Drawing.SystemColors.MenuHighlight;

                if (!_settingsObjects.Contains(group))
                    _settingsObjects.Add(group, gob);

                pg.SelectedObject = gob;
                gob.PropertyChanged += new EventHandler(gob_PropertyChanged);
            }
            catch (Exception ex)
            {
                ManagerLibrary.ShowException(ex, TelreTia.Common.BusinessObjects.BOLibrary.CurrentDepartment, TelreTia.Common.Editors.EDLibrary.CurrentUser.Name);
            }
            TelreTia.Common.BusinessObjects.DBAccess.UseCachedObjects = false;
            TelreTia.Common.BusinessObjects.DBAccess.UseCachedAppSettings = false;

            // Tries to select the first property of the first category by walking up from the
            // current selection. A null selection or empty item list throws, and the empty catch
            // ignores it.
            try
            {
                if (pg.SelectedGridItem.Parent.Parent != null)
                    pg.SelectedGridItem.Parent.Parent.GridItems[0].GridItems[0].Select();
            }
            catch { }
            pg.Select();
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }
        #region Events
        private void Settings_Load(object sender, EventArgs e)
        {
            ShowProperties(SettingsGroups.Application);
            UpdateLanguage();
        }
        /// <summary>
        /// When hidden, pending edits are saved only if the user has EditParameters permission, the
        /// object is dirty and the user answers Yes. In every other case the edits are discarded
        /// with gob.Reset().
        /// </summary>
        private void Settings_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
                UpdateSecurity();
            else
            {
                if (gob != null)
                {
                    if (EDLibrary.GetPermission(Common.Editors.Editors.EditParameters) == TelreTia.Common.BusinessObjects.Permissions.Allowed
                        && gob.IsDirty
                        && MessageBox.Show(Properties.Resources.DoYouWantToSaveChanges, "TelreTia", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                        btnSave_Click(null, null);
                    else gob.Reset();
                }
            }
        }
        /// <summary>
        /// Unlike hiding, declining the prompt here does not reset the edits; the outgoing object
        /// is simply replaced. Save and Reset also call this with null arguments to rebuild the
        /// grid for the current tab.
        /// </summary>
        private void tbMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (gob != null)
            {
                if (EDLibrary.GetPermission(Common.Editors.Editors.EditParameters) == TelreTia.Common.BusinessObjects.Permissions.Allowed
                    && gob.IsDirty
                    && MessageBox.Show(Properties.Resources.DoYouWantToSaveChanges, "TelreTia", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                    btnSave_Click(null, null);
            }

            // Picks the group by the lower-cased tab name; a tab whose name matches no case leaves
            // the grid unchanged.
            switch (tbMain.SelectedTab.Name.ToLower())
            {
                case "tabapplication":
                    ShowProperties(SettingsGroups.Application);
                    break;
                case "tabcompany":
                    ShowProperties(SettingsGroups.Company);
                    break;
                case "tabdepartment":
                    ShowProperties(SettingsGroups.Department);
                    break;
                case "tabuser":
                    ShowProperties(SettingsGroups.User);
                    break;
                case "tabmachine":
                    ShowProperties(SettingsGroups.Machine);
                    break;
            }
        }
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                if (gob != null)
                {
                    this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                    // After saving, the grid is rebuilt for the selected tab. The department and
                    // application settings are then reloaded so the rest of the program sees the
                    // new values.
                    gob.Save();
                    tbMain_SelectedIndexChanged(null, null);

                    AppLibrary.CurrentDepartment = BOLibrary.CurrentDepartment;
                    BOLibrary.CurrentDepartment.ClearCache();
                    AppLibrary.SetApplicationSettings();
                    if (owner != null)
                    {
                        owner.SetVisibleMenus();
                        owner.InitializeSockets();
                    }
                }
            }
            catch (Exception ex)
            {
                ManagerLibrary.ShowException(ex, BOLibrary.CurrentDepartment, EDLibrary.CurrentUser.Name);
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }
        private void btnReset_Click(object sender, EventArgs e)
        {
            // Discards edits on the bound object in place without rebuilding the grid, and
            // reinitialises the owner's sockets.
            if (gob != null) gob.Reset();
            if (owner != null) owner.InitializeSockets();
        }
        #endregion

        #region Implementations
        public void Reset()
        {
            // Rebuilds the grid for whichever tab is selected, going through the same save prompt
            // as a tab switch.
            tbMain_SelectedIndexChanged(null, null);
        }
        public event MessageEventHandler ShowMessage;
        #endregion

        #region IUICustomize
        /// <summary>
        /// Relabels the form and its controls from resources, then rebuilds the grid.
        /// ShowProperties passes the current culture, so property texts follow the new language.
        /// </summary>
        public void UpdateLanguage()
        {
            this.Text = Properties.Resources.Parameters;
            tabApplication.Text = Properties.Resources.Application;
            tabCompany.Text = Properties.Resources.Company;
            tabDepartment.Text = Properties.Resources.Department;
            tabUser.Text = Properties.Resources.User;
            tabMachine.Text = Properties.Resources.Machine;
            btnReset.Text = Properties.Resources.Discard;
            btnSave.Text = Properties.Resources.Save;
            Reset();
        }
        public void UpdateMU() { }
        public void UpdatePrices() { }
        /// <summary>
        /// Save and Discard are enabled only with EditParameters permission. Any profile not named
        /// "Administrators" loses every tab except User, and this runs each time the form becomes
        /// visible.
        /// </summary>
        public void UpdateSecurity()
        {
            btnReset.Enabled = btnSave.Enabled = EDLibrary.GetPermission(Common.Editors.Editors.EditParameters) == TelreTia.Common.BusinessObjects.Permissions.Allowed;
            if (EDLibrary.CurrentUser.Profile.Name != "Administrators")
            {
                tbMain.TabPages.Remove(tabApplication);
                tbMain.TabPages.Remove(tabCompany);
                tbMain.TabPages.Remove(tabDepartment);
                tbMain.TabPages.Remove(tabMachine);
            }
        }
        #endregion
    }
}
