/*
 * Exercises the database layer against the SQL Server that SqlServerFixture supplies.
 * DatabaseManager.Validate builds or checks a database from a connection string and reports the
 * outcome through its Validated, ExecutionFailed and ValidationFailed events. Each database test
 * runs Validate first and only then points the static DBAccess.ConnectionString at the same
 * string, so Engine's count, exists and SQL helpers query the database Validate prepared. The last
 * test checks Encryptor alone, without a database.
 */
using System.Configuration;
using System.Data.SqlClient;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.Cryptography;
using TelreTia.Common.DBEngine;
using TelreTia.Common.DDL;
using Xunit;

namespace TelreTia.Tests
{
    /// <summary>
    /// The Database collection keeps these tests from running in parallel with other classes of
    /// that collection, which matters because DBAccess.ConnectionString is static and shared.
    /// </summary>
    [Collection("Database")]
    public class DatabaseTests
    {
        private readonly SqlServerFixture m_Server;

        public DatabaseTests(SqlServerFixture server)
        {
            m_Server = server;
        }

        [Fact]
        public void NewDatabaseIsCreatedWithInitialRowsAndValidatesAgainWithoutChanges()
        {
            string connectionString = m_Server.ConnectionString();
            DatabaseManager manager = new DatabaseManager();
            ActionType? action = null;
            // The handler keeps the last reported Action; it stays null if Validated is never
            // raised, so the assertion that follows also proves the event fired.
            manager.Validated += (s, e) => action = e.Action;

            Assert.True(manager.Validate(new ConnectionStringSettings("default", connectionString, "System.Data.SqlClient")));
            Assert.Equal(ActionType.None, action);

            DBAccess.ConnectionString = connectionString;
            // The seeded admin user exists but its password is not stored as the plain text admin;
            // three live units, the Administrators profile and at least one setting are expected
            // as well.
            Assert.Equal(1, Engine.GetCount("Users", "Name = 'admin' AND NOT Password = 'admin'"));
            Assert.Equal(3, Engine.GetCount("Units", "RecordDeleted = 0"));
            Assert.True(Engine.Exists("Profiles", "Name = 'Administrators'"));
            Assert.True(Engine.GetCount("AppSettings", null) > 0);
            int companies = Engine.GetCount("Companies", null);

            // Validating again, through the collection constructor and the parameterless Validate,
            // must leave the Companies count unchanged, so a second pass over an existing database
            // adds no company rows.
            Assert.True(new DatabaseManager(new ConnectionStringSettingsCollection { new ConnectionStringSettings("default", connectionString) }).Validate());
            Assert.Equal(companies, Engine.GetCount("Companies", null));
        }

        [Fact]
        public void DatabaseNewerThanTheStructureAsksForAnUpdate()
        {
            string connectionString = m_Server.ConnectionString();
            Assert.True(new DatabaseManager().Validate(new ConnectionStringSettings("default", connectionString)));
            DBAccess.ConnectionString = connectionString;
            // A DBVersion of 999 makes the stored version higher than the structure's; the next
            // Validate still returns true but reports ActionType.Update.
            Engine.ExtecuteSQLReturnResult("UPDATE AppSettings SET Value = '999' WHERE Name = 'DBVersion'");

            DatabaseManager manager = new DatabaseManager();
            ActionType? action = null;
            manager.Validated += (s, e) => action = e.Action;
            Assert.True(manager.Validate(new ConnectionStringSettings("default", connectionString)));
            Assert.Equal(ActionType.Update, action);
        }

        [Fact]
        public void BadConnectionRaisesExecutionFailedWithTheServerMessage()
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(m_Server.ConnectionString());
            builder.Password = "wrong";
            DatabaseManager manager = new DatabaseManager();
            string message = null;
            // Both handlers write the same variable, so whichever event fires last decides the
            // message; either way the server's Login failed text must reach it.
            manager.ExecutionFailed += (s, e) => message = e.Exception.Message;
            manager.ValidationFailed += (s, e) => message = e.Message;

            Assert.False(manager.Validate(new ConnectionStringSettings("default", builder.ConnectionString)));
            Assert.Contains("Login failed", message);

            // With a structure file that does not exist, Validate fails even on a good connection
            // and some message must be reported.
            manager.DatabaseStructureFile = "missing.xsd";
            message = null;
            Assert.False(manager.Validate(new ConnectionStringSettings("default", m_Server.ConnectionString())));
            Assert.NotNull(message);
        }

        [Fact]
        public void ExistsAndCountSeeTheRowsWritten()
        {
            string connectionString = m_Server.ConnectionString();
            Assert.True(new DatabaseManager().Validate(new ConnectionStringSettings("default", connectionString)));
            DBAccess.ConnectionString = connectionString;

            // Exists without a condition tests for any row at all, so it is false on the empty
            // Media table.
            Assert.False(Engine.Exists("Media"));
            Engine.ExtecuteSQLReturnResult("INSERT INTO Media (OrderID, FileName, RecordDeleted) VALUES (7, N'a.jpg', 0); INSERT INTO Media (OrderID, FileName, RecordDeleted) VALUES (7, N'b.jpg', 1)");
            Assert.True(Engine.Exists("Media"));
            // GetCount includes soft-deleted rows unless the condition filters RecordDeleted: 2
            // rows for order 7, but only 1 with RecordDeleted = 0.
            Assert.Equal(2, Engine.GetCount("Media", "OrderID = 7"));
            Assert.Equal(1, Engine.GetCount("Media", "OrderID = 7 AND RecordDeleted = 0"));
            Assert.False(Engine.Exists("Media", "OrderID = 8"));
            // ExtecuteSQLReturnResult returns the affected row count, here both rows of order 7,
            // the deleted one included.
            Assert.Equal(2, Engine.ExtecuteSQLReturnResult("UPDATE Media SET Description = N'x' WHERE OrderID = 7"));
        }

        [Fact]
        public void EncryptorRoundTrip()
        {
            Encryptor encryptor = new Encryptor();
            string text = "Data Source=127.0.0.1;User ID=sa;Password=p:w";
            string cipher = encryptor.Encrypt(text);
            Assert.NotEqual(text, cipher);
            // The plain text must not show through, checked here by the word Password; decryption
            // restores the exact string, colon in the password included.
            Assert.DoesNotContain("Password", cipher);
            Assert.Equal(text, encryptor.Decrypt(cipher));
        }
    }
}
