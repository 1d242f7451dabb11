/*
 * Checks the settings objects that expose stored settings as property descriptors, and the
 * Settings window that shows them, each against a new database. The constructor gives every test
 * its own database from the shared fixture, so rows and settings saved by one test are not seen by
 * the next. Property reads a setting through TypeDescriptor, the same path a PropertyGrid takes,
 * so display name, category, type, read-only flag and value are checked as the grid sees them.
 * AdminInTheFirstDepartment sets the static current user and department that the window and
 * application-setting loading read, and the tests that set a current user clear it again at the
 * end.
 */
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.DBEngine;
using TelreTia.Common.Editors;
using TelreTia.Common.Localization;
using TelreTia.Common.Settings;
using Xunit;

namespace TelreTia.Tests
{
    /// <summary>
    /// Shares the single SqlServerFixture of the "Database" collection with StartupTests; xUnit
    /// runs the tests of one collection one after another, which the static current user,
    /// department and connection string depend on.
    /// </summary>
    [Collection("Database")]
    public class SettingsTests
    {
        public SettingsTests(SqlServerFixture server)
        {
            // xUnit builds a new instance for each test, so each test gets a new database with
            // only the initial rows.
            server.UseNewDatabase();
        }

        /// <summary>
        /// The collection indexer returns null for an unknown name, so a misspelt name shows up as
        /// a NullReferenceException at the first GetValue or SetValue, not as a failed assertion.
        /// </summary>
        private static PropertyDescriptor Property(object settings, string name)
        {
            return TypeDescriptor.GetProperties(settings)[name];
        }

        [Fact]
        public void DepartmentSettingIsSavedForItsDepartmentOnly()
        {
            // Adds a second department, read below as ID 2, whose stored setting must stay
            // unchanged when the first one saves.
            Engine.ExtecuteSQLReturnResult("INSERT INTO Departments (CompanyID, RefNo, Name, RecordDeleted) VALUES (1, 2, N'Second', 0)");
            Department first = new Department();
            first.Read(1);
            Department second = new Department();
            second.Read(2);

            // Resources are looked up with the invariant culture, so DisplayName and Category must
            // equal the default resource strings compared below.
            DepartmentSettings settings = new DepartmentSettings(TelreTia.Properties.Resources.ResourceManager, CultureInfo.InvariantCulture, first);
            PropertyDescriptor vehicleRequired = Property(settings, "VehicleRequired");
            Assert.Equal(TelreTia.Properties.Resources.DepartmentSettings_VehicleRequired_Name, vehicleRequired.DisplayName);
            Assert.Equal(TelreTia.Properties.Resources.DepartmentSettings_BusinessDetails_Category, vehicleRequired.Category);
            Assert.Equal(typeof(bool), vehicleRequired.PropertyType);
            // Nothing is stored yet, so this is the setting's default.
            Assert.Equal(true, vehicleRequired.GetValue(settings));

            // Two changes are made so that Save has to write both an app setting and a field of
            // the department.
            vehicleRequired.SetValue(settings, false);
            Property(settings, "ExportType").SetValue(settings, ExportTypes.FileInFileOutGeneric);
            Assert.True(settings.IsDirty);
            settings.Save();
            Assert.False(settings.IsDirty);

            // The bool is stored as the text "0"; the second department still reads "1", so the
            // saved value went to the first department only.
            Assert.Equal("0", DBAccess.GetAppSetting("VehicleRequired", 1, null, first).Value);
            Assert.Equal("1", DBAccess.GetAppSetting("VehicleRequired", 1, null, second).Value);
            // ExportType lives on the department object itself, so it is reread from the database
            // before the check.
            first.Reload();
            Assert.Equal(ExportTypes.FileInFileOutGeneric, first.ExportType);
            Assert.Equal(ExportTypes.Export, second.ExportType);

            // Reset throws away the unsaved true, clears IsDirty and reads back the saved false.
            vehicleRequired.SetValue(settings, true);
            settings.Reset();
            Assert.False(settings.IsDirty);
            Assert.Equal(false, vehicleRequired.GetValue(settings));
        }

        [Fact]
        public void RenamedSettingReadsWhatTheWindowSaved()
        {
            // DisplayUnit and SearchProjectFirst are the grid names; the values are stored under
            // WeighingUnit and SearchPrjFirst, which the last two assertions read.
            ApplicationSettings settings = new ApplicationSettings(TelreTia.Properties.Resources.ResourceManager, CultureInfo.InvariantCulture);
            PropertyDescriptor displayUnit = Property(settings, "DisplayUnit");
            // 2 is what the setting reads with nothing stored.
            Assert.Equal(2, displayUnit.GetValue(settings));
            displayUnit.SetValue(settings, 3);
            Property(settings, "SearchProjectFirst").SetValue(settings, true);
            Assert.True(Property(settings, "DBVersion").IsReadOnly);
            settings.Save();

            Assert.Equal("3", SetLibrary.GetAppSetting(AppSettingsItems.WeighingUnit).Value);
            // This bool is stored as "True", unlike VehicleRequired in DepartmentSettings, which
            // is stored as "0" or "1".
            Assert.Equal("True", DBAccess.GetAppSetting("SearchPrjFirst", "False", null, BOLibrary.CurrentDepartment).Value);
        }

        /// <summary>Makes admin the current user in the first department.</summary>
        private static void AdminInTheFirstDepartment()
        {
            User admin = new User();
            admin.Read(1);
            EDLibrary.CurrentUser = admin;
            // The department is created through GenericCollection by its table name and cast, then
            // filled from row 1.
            AppLibrary.CurrentDepartment = (Department)GenericCollection.Create("Departments");
            AppLibrary.CurrentDepartment.Read(1);
        }

        [Fact]
        public void WindowShowsEverySettingOfEachGroup()
        {
            AdminInTheFirstDepartment();
            using (TelreTia.Settings window = new TelreTia.Settings())
            {
                window.Show();
                // The window's tab control and grid are private fields, read by name with
                // StartupTests.Field.
                System.Windows.Forms.TabControl tabs = StartupTests.Field<System.Windows.Forms.TabControl>(window, "tbMain");
                System.Windows.Forms.PropertyGrid grid = StartupTests.Field<System.Windows.Forms.PropertyGrid>(window, "pg");
                // The admin user sees five setting groups; StartupTests checks that an operator
                // sees only one.
                Assert.Equal(5, tabs.TabCount);
                for (int tab = 0; tab < tabs.TabCount; tab++)
                {
                    // Selecting a tab puts that group's settings object into the grid, whose items
                    // are walked next.
                    tabs.SelectedIndex = tab;
                    // The selected item may be any row, so the loop climbs its parents up to the
                    // root.
                    System.Windows.Forms.GridItem root = grid.SelectedGridItem;
                    while (root.Parent != null)
                        root = root.Parent;
                    int shown = 0;
                    // Each child of the root is a category; their children are the rows the grid
                    // actually shows.
                    foreach (System.Windows.Forms.GridItem category in root.GridItems)
                        shown += category.GridItems.Count;
                    // Every descriptor of the object must have a row, so no setting is hidden or
                    // lost in a category.
                    Assert.Equal(TypeDescriptor.GetProperties(grid.SelectedObject).Count, shown);
                }
            }
            // Clears the static user so the next test does not start logged in.
            EDLibrary.CurrentUser = null;
        }

        [Fact]
        public void YesNoSettingNotStoredTakesItsDefault()
        {
            AdminInTheFirstDepartment();
            // SetApplicationSettings reads the current company and needs a dock manager, so both
            // are set before calling it.
            AppLibrary.CurrentCompany = AppLibrary.CurrentDepartment.Company;
            EDLibrary.MainDockManager = new TelreTia.Common.UIControls.DockManager();
            // Forced to false first, so the assertion proves SetApplicationSettings set it from
            // the default when no row is stored.
            EDLibrary.UseRemarksFromCards = false;
            AppLibrary.SetApplicationSettings();
            Assert.True(EDLibrary.UseRemarksFromCards);
            EDLibrary.MainDockManager = null;
            EDLibrary.CurrentUser = null;
        }

        [Fact]
        public void CultureFollowsTheUserLanguage()
        {
            // The test changes the thread's UI culture, so it is kept and restored in finally.
            CultureInfo before = Thread.CurrentThread.CurrentUICulture;
            try
            {
                User admin = new User();
                admin.Read(1);
                EDLibrary.CurrentUser = admin;
                UserSettings settings = new UserSettings(TelreTia.Properties.Resources.ResourceManager, CultureInfo.InvariantCulture, admin);
                // The language is saved on this user's settings; InitializeCultureInfo then reads
                // it through EDLibrary.CurrentUser.
                Property(settings, "Language").SetValue(settings, "nb-NO");
                settings.Save();

                // Applies the stored language both to LocLibrary.CultureInfo and to the current
                // thread's UI culture.
                SetLibrary.InitializeCultureInfo();
                Assert.Equal("nb-NO", LocLibrary.CultureInfo.Name);
                Assert.Equal("nb-NO", Thread.CurrentThread.CurrentUICulture.Name);
            }
            finally
            {
                EDLibrary.CurrentUser = null;
                Thread.CurrentThread.CurrentUICulture = before;
            }
        }
    }
}
