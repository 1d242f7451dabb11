/*
 * Tests the persistence layer: settings looked up by department and user scope, write, read and
 * reload of one record, collections filtered and ordered, per-company reference numbers, and the
 * status rules of orders. xUnit builds a new class instance for each test, and the constructor
 * calls UseNewDatabase, so every test starts on its own database. The rows with ID 1 read here
 * (department, user, company) are expected to exist in that new database. The Read helper creates
 * an object and reads the row with the given ID.
 */
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.DBEngine;
using Xunit;

namespace TelreTia.Tests
{
    [Collection("Database")]
    public class BusinessObjectsTests
    {
        private readonly SqlServerFixture m_Server;

        public BusinessObjectsTests(SqlServerFixture server)
        {
            m_Server = server;
            // Runs before every test, so rows one test inserts never change another test's counts.
            m_Server.UseNewDatabase();
        }

        private static T Read<T>(int id) where T : PersistentObject, new()
        {
            T result = new T();
            result.Read(id);
            return result;
        }

        [Fact]
        public void AppSettingScopes()
        {
            Department department = Read<Department>(1);
            User admin = Read<User>(1);

            // A setting with no row comes back unsaved (IsNew), with its default turned into text:
            // 5 becomes "5".
            AppSetting missing = DBAccess.GetAppSetting("NoSuchSetting", 5, null, department, admin);
            Assert.True(missing.IsNew);
            Assert.Equal("5", missing.Value);

            // The lookup falls back from user to department to no scope. The user lookup has no
            // row of its own, so it is new yet inherits "Department printer". Writing it creates a
            // separate user row, after which each scope returns its own value and the unscoped
            // lookup still returns the default.
            AppSetting byDepartment = DBAccess.GetAppSetting("PrinterName", string.Empty, null, department);
            byDepartment.Value = "Department printer";
            byDepartment.Write();
            AppSetting byUser = DBAccess.GetAppSetting("PrinterName", string.Empty, null, department, admin);
            Assert.True(byUser.IsNew);
            Assert.Equal("Department printer", byUser.Value);
            byUser.Value = "User printer";
            byUser.Write();

            Assert.Equal("User printer", DBAccess.GetAppSetting("PrinterName", string.Empty, null, department, admin).Value);
            Assert.Equal("Department printer", DBAccess.GetAppSetting("PrinterName", string.Empty, null, department).Value);
            Assert.Equal(string.Empty, DBAccess.GetAppSetting("PrinterName", string.Empty).Value);

            // The cached path must return the same user value. UseCachedAppSettings is static, so
            // it is reset for the tests that follow.
            DBAccess.UseCachedAppSettings = true;
            Assert.Equal("User printer", DBAccess.GetAppSetting("PrinterName", string.Empty, null, department, admin).Value);
            DBAccess.UseCachedAppSettings = false;
        }

        [Fact]
        public void WriteReadReloadKeepsRecordDeleted()
        {
            Activities activity = new Activities();
            activity.UserID = 1;
            activity.RefNo = 7;
            // After Write the record is neither new nor dirty.
            activity.Write();
            Assert.False(activity.IsNew);
            Assert.False(activity.IsDirty);

            Activities read = Read<Activities>(activity.ID);
            Assert.Equal(7, read.GetInt("RefNo"));
            Assert.False(read.GetBool("RecordDeleted"));

            read["RecordDeleted"] = true;
            read.Write();
            // The SQL update bypasses the object. Reload must bring in that change (RefNo 8)
            // together with the RecordDeleted flag written through the other instance.
            Engine.ExtecuteSQLReturnResult("UPDATE Activities SET RefNo = 8 WHERE ID = " + activity.ID);
            activity.Reload();
            Assert.Equal(8, activity.GetInt("RefNo"));
            Assert.True(activity.GetBool("RecordDeleted"));
        }

        [Fact]
        public void CollectionCriteriaOrderAndRefNumbers()
        {
            // The criteria exclude RefNo 1 and the deleted "Gone" row, leaving 2 companies.
            // Ordering by Name puts Alpha before Beta. The collection is expected to build Company
            // objects whose ToString gives the name.
            Engine.ExtecuteSQLReturnResult("INSERT INTO Companies (RefNo, Name, RecordDeleted) VALUES (2, N'Beta', 0); INSERT INTO Companies (RefNo, Name, RecordDeleted) VALUES (3, N'Alpha', 0); INSERT INTO Companies (RefNo, Name, RecordDeleted) VALUES (4, N'Gone', 1)");
            GenericCollection companies = new GenericCollection("Companies");
            companies.Criteria = "RecordDeleted = 0 AND RefNo > 1";
            companies.OrderBy = "Name";
            companies.ReadCollection();
            Assert.Equal(2, companies.Count);
            Assert.IsType<Company>(companies[0]);
            Assert.Equal("Alpha", companies[0].ToString());
            Assert.Equal("Beta", ((Company)companies[1]).Name);

            Company first = Read<Company>(1);
            Company second = (Company)companies[1];
            // Reference numbers are counted per company. The first company has no activities yet,
            // so its next number is 1. After one activity is written while CurrentCompany is the
            // first company, the first company's next number is 2 and the second company's is
            // still 1.
            Assert.Equal(1, DBAccess.GetNextRefNo("Activities", first));
            BOLibrary.CurrentCompany = first;
            Activities activity = new Activities();
            activity.RefNo = (int)DBAccess.GetNextRefNo("Activities", first);
            activity.Write();
            Assert.Equal(2, DBAccess.GetNextRefNo("Activities", first));
            Assert.Equal(1, DBAccess.GetNextRefNo("Activities", second));
        }

        [Fact]
        public void OrderRules()
        {
            // These flags are static: vehicle and product required, customer optional, and
            // exported weighings locked.
            BOLibrary.CurrentDepartment = Read<Department>(1);
            BOLibrary.VehicleRequired = BOLibrary.ProductRequired = true;
            BOLibrary.CustomerRequired = false;
            BOLibrary.LockExportedWeighings = true;
            Engine.ExtecuteSQLReturnResult("INSERT INTO Products (CompanyID, RefNo, Name, RecordDeleted) VALUES (1, 1, N'Gravel', 0)");

            Order order = new Order();
            order.VehicleRegNo = "AB 123";
            OrderLine line = new OrderLine();
            line.Product = Read<Product>(1);
            // Worked example: a first weight of 25000000 and a second weight of 11000000 must give
            // a stored Net of 14000000.
            line.FirstWeight = 25000000;
            order.Lines.Add(line);
            // With only a first weight the order cannot close. Writing it makes it Active, and as
            // the first order of the department it gets running number "1".
            Assert.False(order.IsValidToClose);
            order.Write();
            Assert.Equal(OrderStatuses.Active, order.Status);
            Assert.Equal("1", order.DepRunningNo);

            line.SecondWeight = 11000000;
            // The second weight makes the order closable, and Write moves its status to Weighted.
            Assert.True(order.IsValidToClose);
            order.Write();
            Assert.Equal(OrderStatuses.Weighted, order.Status);

            Order read = Read<Order>(order.ID);
            Assert.Equal(14000000m, read.Lines[0].GetDecimal("Net"));
            // The Closed status must be stored. A closed order cannot close again but may be
            // unclosed.
            read.Close();
            Assert.Equal(OrderStatuses.Closed, Read<Order>(order.ID).Status);
            Assert.False(read.IsValidToClose);
            Assert.True(read.IsValidToUnClose);

            // With LockExportedWeighings set, an exported order cannot be unclosed. Clearing
            // Exported allows UnClose back to Weighted.
            read.Exported = true;
            read.Write();
            Assert.False(read.IsValidToUnClose);
            read.Exported = false;
            read.Write();
            read.UnClose();
            Assert.Equal(OrderStatuses.Weighted, Read<Order>(order.ID).Status);

            // A line without a product breaks ProductRequired, so the order is not closable and
            // Close throws instead of returning.
            Order noProduct = new Order();
            noProduct.VehicleRegNo = "CD 456";
            OrderLine empty = new OrderLine();
            empty.FirstWeight = 1;
            empty.SecondWeight = 2;
            noProduct.Lines.Add(empty);
            Assert.False(noProduct.IsValidToClose);
            Assert.Throws<System.InvalidOperationException>(() => noProduct.Close());
        }
    }
}
