/*
 * Holds a SQL Server connection string in an expanded full form and can produce a shortened form
 * for display. Expand turns a configuration name, a partial connection string or a database file
 * path into a full string by adding defaults for the data source, integrated security, MARS and a
 * 60-second timeout. Collapse removes those same defaults again. The string constructor and the
 * serialized Default setter both pass input through Expand, while Short and ToString go through
 * Collapse. Both methods are virtual, and replacing the static ConnectionStringCreator lets the
 * implicit string conversion create a subclass.
 */
namespace CmnDatabaseExt
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Data.Common;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Threading;
    using System.IO;

    /// <summary>
    /// This class represents a connection string.
    /// </summary>
    [DataContract]
    public class SqlConnectionString
    {
        /// <summary>
        /// A null string converts to null rather than to an empty instance; any other text goes
        /// through ConnectionStringCreator.
        /// </summary>
        public static implicit operator SqlConnectionString(string connectionString)
        {
            return connectionString == null ? null : ConnectionStringCreator(connectionString);
        }

        /// <summary>
        /// Defines the default server name for a local database.
        /// </summary>
        public static string DefaultLocalDbServer = "(LocalDB)\\v11.0";

        /// <summary>
        /// Stores the full connection string.
        /// </summary>
        public string Full { get; protected set; }

        /// <summary>
        /// Gets the short version of the connection string.
        /// </summary>
        public string Short { get { return Collapse(Full); } }

        /// <summary>
        /// Gets or sets the full connection string.
        /// </summary>
        [DataMember]
        public string Default {
            get { return Full; }
            // Every assignment expands the value, including the one made during deserialization,
            // so a shortened string read back becomes a full one again.
            set { Full = Expand(value);  }
        }

        /// <summary>
        /// Checks whether the connection string is empty.
        /// </summary>
        public bool IsEmpty { get { return Full.Length == 0; } }

        /// <summary>
        /// Checks whether the connection string refers to a LocalDB server.
        /// </summary>
        public bool IsLocalDB { get { return Full.ToLowerInvariant().Contains("(localdb)"); } }

        /// <summary>
        /// Checks whether the connection string is null or empty.
        /// </summary>
        public static bool IsNullOrEmpty(SqlConnectionString connectionString)
        {
            return connectionString == null || connectionString.IsEmpty;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlConnectionString"/> class.
        /// </summary>
        public SqlConnectionString()
        {
            this.Full = "";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlConnectionString"/> class.
        /// </summary>
        /// <param name="nameOrConnectionString">The name or the connection string.</param>
        public SqlConnectionString(string nameOrConnectionString)
        {
            Full = Expand(nameOrConnectionString);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlConnectionString"/> class.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        public SqlConnectionString(SqlConnectionString connectionString)
        {
            Full = connectionString.Full;
        }

        /// <summary>
        /// Factory used by the implicit conversion. Because it is a public static field, replacing
        /// it changes the conversion for the whole process.
        /// </summary>
        public static Func<string, SqlConnectionString> ConnectionStringCreator = (c) => { return new SqlConnectionString(c); };

        /// <summary>
        /// Gets the server connection from the connection string. 
        /// </summary>
        public string GetServerConnection()
        {
            // Drops the database and file keys so the result connects to the server alone; all
            // other settings, such as credentials, stay.
            DbConnectionStringBuilder connBuilder = new SqlConnectionStringBuilder(Full);
            connBuilder.Remove("Initial Catalog");
            connBuilder.Remove("AttachDBFilename");
            return connBuilder.ConnectionString;

        }

        /// <summary>
        /// Gets the name of the database.
        /// </summary>
        /// <returns>The name of the database</returns>
        public string GetDatabaseName()
        {
            // An attached file name takes precedence over the catalog. When neither is set, the
            // builder yields an empty string.
            SqlConnectionStringBuilder conn = new SqlConnectionStringBuilder(Full);
            string dbPath = conn.AttachDBFilename;
            if (string.IsNullOrEmpty(dbPath))
                dbPath = conn.InitialCatalog;
            return dbPath;
        }

        public override string ToString()
        {
            return Collapse(Full);
        }

        /// <summary>
        /// Undoes Expand for display. For example, data source=(LocalDB)\v11.0 with integrated
        /// security and AttachDbFilename=C:\d\app.mdf collapses to just C:\d\app.mdf.
        /// </summary>
        protected virtual string Collapse(String fullConnectionString)
        {
            if (fullConnectionString == null)
                return "";

            var conn = new SqlConnectionStringBuilder(fullConnectionString);
            if ((conn.DataSource.Equals(DefaultLocalDbServer,StringComparison.OrdinalIgnoreCase) && conn.IntegratedSecurity))
            {
                string? result = conn.AttachDBFilename;
                if (String.IsNullOrEmpty(result))
                    result = conn.InitialCatalog;
                return result;
            }
            // Encrypt and TrustServerCertificate are dropped when false. The later removals drop
            // exactly the values Expand adds, so passing the result to Expand restores them, while
            // a non-default value such as Connection Timeout=30 stays visible.
            if (!conn.Encrypt)
                conn.Remove("Encrypt");
            if (!conn.TrustServerCertificate)
                conn.Remove("TrustServerCertificate");
            // User ID and Password are removed as well, since integrated security ignores them.
            // Their absence also lets Expand add integrated security back.
            if (conn.IntegratedSecurity)
            {
                conn.Remove("Integrated Security");
                conn.Remove("User ID");
                conn.Remove("Password");
            }
            if (conn.MultipleActiveResultSets)
                conn.Remove("MultipleActiveResultSets");
            if (conn.ConnectTimeout == 60)
                conn.Remove("Connection Timeout");
            return conn.ConnectionString;
        }

        /// <summary>
        /// Input that contains no ';' or '=' and none of \, / or . is returned unchanged.
        /// </summary>
        protected virtual string Expand(String nameOrConnectionString)
        {
            if (String.IsNullOrEmpty(nameOrConnectionString))
            {
                nameOrConnectionString = "";
            }
            else
            {

                // The prefix must be lowercase name=. The connection string of that configuration
                // entry replaces the input and is then expanded like any other text; an undefined
                // entry throws.
                if (nameOrConnectionString.StartsWith("name=",StringComparison.Ordinal))
                    nameOrConnectionString = (ConfigurationManager.ConnectionStrings[nameOrConnectionString.Substring(5)]
                        ?? throw CmnGeneral.DebugHelp.NEW_EXCEPTION("The connection string {0} is not defined!", nameOrConnectionString.Substring(5))).ConnectionString;
                if (nameOrConnectionString.IndexOfAny(new char[] { ';', '=' }) >= 0)
                {
                    nameOrConnectionString = nameOrConnectionString.TrimEnd();
                    // One trailing ';' is removed so the split below yields no empty last part.
                    // TrimEnd runs first so the check sees the real last character.
                    if (nameOrConnectionString[nameOrConnectionString.Length - 1] == ';')
                        nameOrConnectionString = nameOrConnectionString.Substring(0, nameOrConnectionString.Length - 1);
                    // Keys are lowercased only for the presence checks below; the text that gets
                    // extended keeps its original case.
                    var stringArray = nameOrConnectionString.ToLowerInvariant().Split(';');

                    // A part without '=' becomes a key with a null value, and a later duplicate
                    // key overwrites an earlier one in dict.
                    Func<string, KeyValuePair<string, string>> getKeyPairs = (s) =>
                    {
                        int i = s.IndexOf('=');
                        if (i >= 0)
                        {
                            string key = s.Substring(0, i);
                            string value = s.Substring(i + 1);
                            return new KeyValuePair<string, string>(key.Trim(),value.Trim());
                        }
                        return new KeyValuePair<string, string>(s.Trim(), null);
                    };
                    var res = from c in stringArray select getKeyPairs(c);
                    var dict = new Dictionary<string, string?>();
                    foreach (var item in res)
                        dict[item.Key] = item.Value;
                    // A leading part without a key is taken as the server. For example,
                    // myserver;initial catalog=db becomes data source=myserver;initial
                    // catalog=db;integrated security=True;MultipleActiveResultSets=True;Connection
                    // Timeout=60.
                    if (!dict.ContainsKey("data source") && !dict.ContainsKey("server"))
                        nameOrConnectionString = "data source=" + nameOrConnectionString;
                    if (!dict.ContainsKey("integrated security"))
                    {
                        // Integrated security is added only when no key contains user and none is
                        // uid, so a SQL login keeps its credentials in effect.
                        if (!(from s in dict where s.Key.Contains("user") || s.Key == "uid" select s).Any())
                            nameOrConnectionString = nameOrConnectionString + ";integrated security=True";
                    }
                    if (!dict.ContainsKey("multipleactiveresultsets"))
                        nameOrConnectionString = nameOrConnectionString + ";MultipleActiveResultSets=True";
                    if (!dict.ContainsKey("connection timeout"))
                        nameOrConnectionString = nameOrConnectionString + ";Connection Timeout=60";
                }
                else if (nameOrConnectionString.IndexOfAny(new char[] { '\\', '/', '.' }) >= 0)
                {
                    // Text with a path character is treated as a database file. The path is made
                    // absolute against the current directory and attached on DefaultLocalDbServer
                    // with the same defaults as above.
                    nameOrConnectionString =
                        $"data source={DefaultLocalDbServer};AttachDbFilename={Path.GetFullPath(nameOrConnectionString)};" +
                        $"integrated security=True;MultipleActiveResultSets=True;Connection Timeout=60;";
                }
            }
            return nameOrConnectionString;
        }

    }

}
