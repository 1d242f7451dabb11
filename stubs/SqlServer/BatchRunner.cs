// SQL Server stand-in: runs a T-SQL batch on the SQLite file of the session's database.
// Only the T-SQL that the TelreTia data layer uses is turned into SQLite's: IDENTITY columns,
// GETDATE(), SCOPE_IDENTITY(), TOP n, ISNULL, N'...' literals, DELETE without FROM, DATEDIFF,
// CREATE DATABASE and sys.databases in master.
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using SQLitePCL;

namespace SqlServerStandIn
{
    public class BatchRunner : IDisposable
    {
        private readonly DatabaseFolder m_Databases;
        private readonly string m_Database;
        private readonly SqliteConnection m_Connection;

        public BatchRunner(DatabaseFolder databases, string database)
        {
            m_Databases = databases;
            m_Database = database;
            m_Connection = new SqliteConnection("Data Source=" + databases.FileOf(database));
            m_Connection.Open();
            m_Connection.DefaultTimeout = 30;
            m_Connection.CreateFunction("getdate", () => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture));
            m_Connection.CreateFunction("datediff", (string part, string from, string to) => DateDiff(part, from, to));
            raw.sqlite3_busy_timeout(m_Connection.Handle, 10000);
            if (IsMaster)
                Execute("CREATE TABLE IF NOT EXISTS sys_databases (name nvarchar(128))");
        }

        private bool IsMaster
        {
            get { return string.Equals(m_Database, "master", StringComparison.OrdinalIgnoreCase); }
        }

        public void Dispose()
        {
            m_Connection.Dispose();
        }

        /// <summary>Runs the statements of a batch and returns the reply tokens.</summary>
        public byte[] Run(string batch)
        {
            TokenWriter reply = new TokenWriter();
            List<string> statements = Split(batch);
            if (statements.Count == 0)
                reply.Done(0, 0, 0);

            for (int i = 0; i < statements.Count; i++)
            {
                ushort more = (ushort)(i < statements.Count - 1 ? TokenWriter.DoneMore : 0);
                try
                {
                    RunStatement(statements[i], reply, more);
                }
                catch (Exception ex)
                {
                    // Every failing statement is reported as error 50000, severity 16, carrying
                    // SQLite's message. SQL Server instead reports its own error number and
                    // severity for each error. This runner also stops the batch at the first
                    // failure, while SQL Server goes on with the next statement after many
                    // statement-level errors.
                    reply.Error(50000, 16, ex.Message);
                    reply.Done(TokenWriter.DoneError, 0, 0);
                    break;
                }
            }
            return reply.ToArray();
        }

        private void RunStatement(string statement, TokenWriter reply, ushort more)
        {
            Match create = Regex.Match(statement, @"^\s*CREATE\s+DATABASE\s+\[?(\w+)\]?\s*$", RegexOptions.IgnoreCase);
            if (create.Success)
            {
                if (!IsMaster)
                    throw new InvalidOperationException("CREATE DATABASE statement not allowed within multi-database context.");
                if (!m_Databases.Create(create.Groups[1].Value))
                    throw new InvalidOperationException("Database '" + create.Groups[1].Value + "' already exists. Choose a different database name.");
                reply.Done(more, 0, 0);
                return;
            }

            string sql = Translate(statement);
            if (IsMaster && sql.Contains("sys_databases"))
            {
                Execute("DELETE FROM sys_databases");
                foreach (string name in m_Databases.Names())
                    Execute("INSERT INTO sys_databases (name) VALUES ('" + name.Replace("'", "''") + "')");
            }

            sqlite3 db = m_Connection.Handle;
            sqlite3_stmt stmt;
            string tail;
            if (raw.sqlite3_prepare_v2(db, sql, out stmt, out tail) != raw.SQLITE_OK)
                throw new InvalidOperationException(raw.sqlite3_errmsg(db).utf8_to_string());
            using (stmt)
            {
                if (stmt == null || stmt.IsInvalid)
                {
                    reply.Done(more, 0, 0);
                    return;
                }
                int columns = raw.sqlite3_column_count(stmt);
                int rc = raw.sqlite3_step(stmt);
                if (rc != raw.SQLITE_ROW && rc != raw.SQLITE_DONE)
                    throw new InvalidOperationException(raw.sqlite3_errmsg(db).utf8_to_string());

                if (columns == 0)
                {
                    reply.Done((ushort)(more | TokenWriter.DoneCount), 0, raw.sqlite3_changes(db));
                    return;
                }

                List<Column> metadata = new List<Column>();
                for (int i = 0; i < columns; i++)
                    metadata.Add(Describe(stmt, i, rc == raw.SQLITE_ROW));
                reply.ColumnMetadata(metadata);

                long rows = 0;
                while (rc == raw.SQLITE_ROW)
                {
                    reply.RowStart();
                    for (int i = 0; i < columns; i++)
                        reply.Value(metadata[i], ValueOf(stmt, i, metadata[i]));
                    rows++;
                    rc = raw.sqlite3_step(stmt);
                }
                if (rc != raw.SQLITE_DONE)
                    throw new InvalidOperationException(raw.sqlite3_errmsg(db).utf8_to_string());
                reply.Done((ushort)(more | TokenWriter.DoneCount), 0xC1, rows);
            }
        }

        private void Execute(string sql)
        {
            using (SqliteCommand command = m_Connection.CreateCommand())
            {
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
        }

        #region - Types and values -

        private static Column Describe(sqlite3_stmt stmt, int index, bool hasRow)
        {
            Column column = new Column { Name = raw.sqlite3_column_name(stmt, index).utf8_to_string() };
            string declared = raw.sqlite3_column_decltype(stmt, index).utf8_to_string();
            if (!string.IsNullOrEmpty(declared))
            {
                string type = declared.ToLowerInvariant();
                Match args = Regex.Match(type, @"\(\s*(\d+)\s*(?:,\s*(\d+))?\s*\)");
                type = Regex.Replace(type, @"\(.*$", string.Empty).Trim();
                switch (type)
                {
                    case "int": case "integer": case "smallint": case "tinyint": column.Kind = ColumnKind.Int; return column;
                    case "bigint": column.Kind = ColumnKind.BigInt; return column;
                    case "bit": column.Kind = ColumnKind.Bit; return column;
                    case "float": case "real": case "double": column.Kind = ColumnKind.Float; return column;
                    case "datetime": case "date": case "smalldatetime": case "datetime2": column.Kind = ColumnKind.DateTime; return column;
                    case "decimal": case "numeric": case "money":
                        column.Kind = ColumnKind.Decimal;
                        // With no length given, money gets precision 18 and scale 4 here, whereas
                        // SQL Server's money is precision 19 and scale 4. It is also sent as a
                        // decimal column, not as SQL Server's money type.
                        column.Precision = args.Success ? byte.Parse(args.Groups[1].Value) : (byte)18;
                        column.Scale = args.Success && args.Groups[2].Success ? byte.Parse(args.Groups[2].Value) : (byte)(type == "money" ? 4 : 0);
                        return column;
                    case "varbinary": case "binary": case "image": case "blob": column.Kind = ColumnKind.Binary; return column;
                    default: column.Kind = ColumnKind.Text; return column;
                }
            }
            int storage = hasRow ? raw.sqlite3_column_type(stmt, index) : raw.SQLITE_TEXT;
            // An expression column with no declared type takes its type from the storage class of
            // the first row, and becomes text when there is no row. SQL Server derives the type
            // from the expression itself, so an empty result here can describe a number column as
            // text.
            column.Kind = storage == raw.SQLITE_INTEGER ? ColumnKind.BigInt : storage == raw.SQLITE_FLOAT ? ColumnKind.Float
                : storage == raw.SQLITE_BLOB ? ColumnKind.Binary : ColumnKind.Text;
            return column;
        }

        private static object ValueOf(sqlite3_stmt stmt, int index, Column column)
        {
            int storage = raw.sqlite3_column_type(stmt, index);
            if (storage == raw.SQLITE_NULL)
                return null;
            string text = storage == raw.SQLITE_BLOB ? null : raw.sqlite3_column_text(stmt, index).utf8_to_string();
            switch (column.Kind)
            {
                case ColumnKind.Int:
                case ColumnKind.BigInt:
                case ColumnKind.Bit:
                    if (storage == raw.SQLITE_INTEGER) return raw.sqlite3_column_int64(stmt, index);
                    double whole;
                    if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out whole)) return (long)Math.Round(whole);
                    if (column.Kind == ColumnKind.Bit && bool.TryParse(text, out bool flag)) return flag ? 1L : 0L;
                    return null;
                case ColumnKind.Float:
                    if (storage == raw.SQLITE_INTEGER || storage == raw.SQLITE_FLOAT) return raw.sqlite3_column_double(stmt, index);
                    double real;
                    return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out real) ? (object)real : null;
                case ColumnKind.Decimal:
                    decimal number;
                    return decimal.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? (object)number : null;
                case ColumnKind.DateTime:
                    DateTime date;
                    string[] formats = { "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy-MM-dd", "yyyyMMdd HH:mm:ss.FFFFFFF", "yyyyMMdd" };
                    if (text != null && DateTime.TryParseExact(text, formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out date)) return date;
                    return text != null && DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out date) ? (object)date : null;
                case ColumnKind.Binary:
                    return storage == raw.SQLITE_BLOB ? raw.sqlite3_column_blob(stmt, index).ToArray() : Encoding.UTF8.GetBytes(text);
                default:
                    return text ?? Encoding.UTF8.GetString(raw.sqlite3_column_blob(stmt, index).ToArray());
            }
        }

        /// <summary>
        /// This differs from SQL Server's DATEDIFF, which counts boundaries crossed and raises
        /// errors on bad input. Here hours, minutes and seconds count whole elapsed units, so 10:59
        /// to 11:01 gives 0 hours where SQL Server gives 1. An unreadable date gives 0, and an
        /// unknown datepart counts seconds.
        /// </summary>
        private static long DateDiff(string part, string from, string to)
        {
            DateTime a, b;
            if (!DateTime.TryParse(from, CultureInfo.InvariantCulture, DateTimeStyles.None, out a) || !DateTime.TryParse(to, CultureInfo.InvariantCulture, DateTimeStyles.None, out b))
                return 0;
            switch ((part ?? string.Empty).ToLowerInvariant())
            {
                case "yy": case "year": return b.Year - a.Year;
                case "m": case "mm": case "month": return (b.Year - a.Year) * 12 + b.Month - a.Month;
                case "d": case "dd": case "day": return (long)(b.Date - a.Date).TotalDays;
                case "hh": case "hour": return (long)(b - a).TotalHours;
                case "mi": case "n": case "minute": return (long)(b - a).TotalMinutes;
                default: return (long)(b - a).TotalSeconds;
            }
        }

        #endregion

        #region - T-SQL to SQLite -

        /// <summary>Splits a batch into statements at the semicolons outside quotes.</summary>
        public static List<string> Split(string batch)
        {
            List<string> statements = new List<string>();
            StringBuilder current = new StringBuilder();
            bool quoted = false;
            foreach (char c in batch)
            {
                if (c == '\'')
                    quoted = !quoted;
                if (c == ';' && !quoted)
                {
                    if (current.ToString().Trim().Length > 0)
                        statements.Add(current.ToString());
                    current.Clear();
                }
                else
                    current.Append(c);
            }
            if (current.ToString().Trim().Length > 0)
                statements.Add(current.ToString());
            return statements;
        }

        /// <summary>Turns the T-SQL of one statement into SQLite's, leaving quoted literals alone.</summary>
        public static string Translate(string statement)
        {
            StringBuilder result = new StringBuilder();
            int limit = -1;
            foreach (Match part in Regex.Matches(statement, @"'(?:[^']|'')*'|[^']+"))
            {
                string text = part.Value;
                if (text.StartsWith("'"))
                {
                    result.Append(text);
                    continue;
                }
                if (result.Length == 0)
                {
                    // Only a TOP at the head of the statement becomes a LIMIT appended to the
                    // whole text. A TOP inside a subquery, or after a leading WITH, is left
                    // unchanged, although SQL Server accepts both.
                    Match top = Regex.Match(text, @"^(\s*SELECT\s+(?:DISTINCT\s+)?)TOP\s*\(?\s*(\d+)\s*\)?", RegexOptions.IgnoreCase);
                    if (top.Success)
                    {
                        limit = int.Parse(top.Groups[2].Value);
                        text = top.Groups[1].Value + text.Substring(top.Length);
                    }
                    text = Regex.Replace(text, @"^(\s*DELETE\s+)(?!FROM\b)", "$1FROM ", RegexOptions.IgnoreCase);
                }
                text = Regex.Replace(text, @"(\[?\w+\]?)\s+int\s+IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)(\s+NOT\s+NULL)?(\s+PRIMARY\s+KEY)?", "$1 INTEGER PRIMARY KEY AUTOINCREMENT", RegexOptions.IgnoreCase);
                text = Regex.Replace(text, @"\(\s*max\s*\)", string.Empty, RegexOptions.IgnoreCase);
                text = Regex.Replace(text, @"\bSCOPE_IDENTITY\s*\(\s*\)|@@IDENTITY\b", "last_insert_rowid()", RegexOptions.IgnoreCase);
                text = Regex.Replace(text, @"\bISNULL\s*\(", "IFNULL(", RegexOptions.IgnoreCase);
                text = Regex.Replace(text, @"\bLEN\s*\(", "LENGTH(", RegexOptions.IgnoreCase);
                text = Regex.Replace(text, @"\bDATEDIFF\s*\(\s*(\w+)\s*,", "datediff('$1',", RegexOptions.IgnoreCase);
                text = Regex.Replace(text, @"\bsys\.databases\b", "sys_databases", RegexOptions.IgnoreCase);
                text = Regex.Replace(text, @"(?<![\w\]])N$", string.Empty);
                result.Append(text);
            }
            string sql = result.ToString();
            if (limit >= 0)
                sql = sql.TrimEnd() + " LIMIT " + limit;
            return sql;
        }

        #endregion
    }
}
