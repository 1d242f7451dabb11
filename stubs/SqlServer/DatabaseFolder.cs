// SQL Server stand-in: the databases of the server, one SQLite file each in the data folder.
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    public class DatabaseFolder
    {
        private readonly string m_Folder;
        private static readonly object m_Lock = new object();

        public DatabaseFolder(string folder)
        {
            m_Folder = folder;
        }

        /// <summary>The file that holds a database (master included).</summary>
        public string FileOf(string database)
        {
            return Path.Combine(m_Folder, database.ToLowerInvariant() + ".db");
        }

        public bool Exists(string database)
        {
            return string.Equals(database, "master", StringComparison.OrdinalIgnoreCase) || File.Exists(FileOf(database));
        }

        /// <summary>Creates an empty database file; false when the name is taken.</summary>
        public bool Create(string database)
        {
            if (!Regex.IsMatch(database, @"^[A-Za-z_][A-Za-z0-9_\-]*$"))
                throw new InvalidOperationException("Invalid database name '" + database + "'.");
            lock (m_Lock)
            {
                if (Exists(database))
                    return false;
                using (File.Create(FileOf(database))) { }
                return true;
            }
        }

        /// <summary>The names of the databases on the server.</summary>
        public List<string> Names()
        {
            List<string> names = new List<string> { "master" };
            foreach (string file in Directory.GetFiles(m_Folder, "*.db"))
            {
                string name = Path.GetFileNameWithoutExtension(file);
                if (name != "master")
                    names.Add(name);
            }
            names.Sort(StringComparer.OrdinalIgnoreCase);
            return names;
        }
    }
}
