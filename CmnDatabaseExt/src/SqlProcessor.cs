namespace CmnDatabaseExt
{
    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Reflection;

    /// <summary>
    /// This class executes SQL on a SQL Server database.
    /// </summary>
    public class SqlProcessor : ProcBase
    {
        /// <summary>
        /// Only the Full form of this connection string is used, and each call opens its own
        /// connection from it.
        /// </summary>
        private SqlConnectionString m_ConnectionString;

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlProcessor"/> class.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        public SqlProcessor(SqlConnectionString connectionString)
        {
            m_ConnectionString = connectionString;
        }

        /// <summary>
        /// Executes an SQL command.
        /// </summary>
        /// <param name="sql">The SQL command.</param>
        /// <param name="parameters">The parameters of the command.</param>
        /// <returns>The number of rows affected.</returns>
        public virtual int ExecuteSqlCommand(string sql, params SqlParameter[] parameters)
        {
            using (SqlConnection connection = new SqlConnection(m_ConnectionString.Full))
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                // A SqlParameter can belong to only one SqlParameterCollection at a time. The
                // finally clears them, even when the command fails, so callers can pass the same
                // parameter objects to a later call.
                command.Parameters.AddRange(parameters);
                try
                {
                    connection.Open();
                    return command.ExecuteNonQuery();
                }
                finally
                {
                    command.Parameters.Clear();
                }
            }
        }

        /// <summary>
        /// Runs an SQL query; the properties of each row are set from the columns of the same name.
        /// </summary>
        /// <typeparam name="T">The row data type.</typeparam>
        /// <param name="sql">The SQL query.</param>
        /// <param name="parameters">The parameters of the query.</param>
        /// <returns>The rows, read when enumerated.</returns>
        public virtual SqlEnumerable<T> SqlQuery<T>(string sql, params SqlParameter[] parameters) where T : new()
        {
            // ReadRows is an iterator, so nothing connects or queries here. The SQL runs again
            // each time the result is enumerated.
            return new SqlEnumerable<T>(sql, ReadRows<T>(sql, parameters));
        }

        /// <summary>
        /// The connection and reader stay open between yielded rows. They close only when the
        /// enumeration finishes or its enumerator is disposed.
        /// </summary>
        private IEnumerable<T> ReadRows<T>(string sql, SqlParameter[] parameters) where T : new()
        {
            using (SqlConnection connection = new SqlConnection(m_ConnectionString.Full))
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                command.Parameters.AddRange(parameters);
                try
                {
                    connection.Open();
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        // Columns are matched to public instance properties of T by exact,
                        // case-sensitive name, once per query rather than per row.
                        PropertyInfo[] props = new PropertyInfo[reader.FieldCount];
                        for (int i = 0; i < props.Length; i++)
                            props[i] = typeof(T).GetProperty(reader.GetName(i));
                        while (reader.Read())
                        {
                            T row = new T();
                            for (int i = 0; i < props.Length; i++)
                            {
                                // Columns with no matching property are skipped. NULL values leave
                                // the property as new T() set it.
                                if (props[i] != null && !reader.IsDBNull(i))
                                    props[i].SetValue(row, reader.GetValue(i), null);
                            }
                            yield return row;
                        }
                    }
                }
                finally
                {
                    command.Parameters.Clear();
                }
            }
        }
    }
}
