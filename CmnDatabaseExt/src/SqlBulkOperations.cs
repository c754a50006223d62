/*
 * Describes entities as serializable property lists, reads a table's column layout from
 * INFORMATION_SCHEMA, writes an XML format file that pairs length-prefixed data fields with those
 * columns, and runs BULK INSERT and the ALTER TABLE statements that surround it on a SqlProcessor.
 * CreateEntityFormat builds an EntityFormat from an entity type, using GetXsiFieldType and
 * GetXsiColumnType to pick the storage type of each property. GetTableColumns supplies the
 * DatabaseColumn list that WriteSqlBulkFormatXml matches against those properties by
 * case-insensitive name. BulkImport takes a format file path and a data file path. Every SQL
 * statement here is assembled as text, so table and schema names always pass through
 * EscapeIdentifier and paths through EscapeLiteral before substitution.
 */
namespace CmnDatabaseExt
{

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Text;
    using System.IO;
    using System.Data.SqlClient;
    using StringEx = CmnGeneral.StringEx;
    using Archiveable = CmnGeneral.Archiveable;

    /// <summary>
    /// This class implements methods and types related to bulk operations.
    /// DOCUMENTATION: https://learn.microsoft.com/en-us/sql/t-sql/statements/bulk-insert-transact-sql?view=sql-server-ver16
    /// DOCUMENTATION: https://learn.microsoft.com/en-us/sql/t-sql/statements/alter-table-table-constraint-transact-sql?view=sql-server-ver16
    /// DOCUMENTATION: https://learn.microsoft.com/en-us/sql/t-sql/statements/create-trigger-transact-sql?view=sql-server-ver16
    /// </summary>
    public static class SqlBulkOperations
    {
        /// <summary>
        /// Serializable root that holds one EntityFormat per entity; it is only a container and has
        /// no logic of its own.
        /// </summary>
        [DataContract]
        public class DatabaseFormat
        {
            [DataMember]
            public EntityFormat[] Entities { set; get; }

        }

        /// <summary>
        /// Serializable description of one table, made of its name and the properties that map to
        /// its columns, which can emit a BCP XML format file for that table.
        /// </summary>
        [DataContract]
        public class EntityFormat
        {
            [DataMember]
            public string TableName { set; get; }

            [DataMember]
            public EntityProperty[] Props { set; get; }

            /// <summary>
            /// This method generates the XML format file for the BCP utility.
            /// </summary>
            /// <param name="stream">The output stream.</param>
            /// <param name="columns">The columns.</param>
            /// <param name="encoding">The text file encoding</param>
            /// DOCUMENTATION: https://learn.microsoft.com/en-us/sql/relational-databases/import-export/non-xml-format-files-sql-server?view=sql-server-ver16
            public void WriteSqlBulkFormatXml(Stream stream, IEnumerable<DatabaseColumn> columns, Encoding encoding = null)
            {
                // fields collects the FIELD elements of the RECORD section and rec collects the
                // COLUMN elements of the ROW section. They are built in separate loops because
                // fields follow the order of Props while columns follow the table's ordinal order.
                StringBuilder fields = new StringBuilder();
                StringBuilder rec = new StringBuilder();
                // Counts downward, so each property without a table column gets its own negative
                // field ID (-1, -2, ...). These IDs cannot collide with the positive ordinal
                // positions that INFORMATION_SCHEMA reports.
                int newfieldsindex = 0;
                foreach (EntityProperty prop in Props)
                {
                    // SingleOrDefault throws if two columns differ only in letter case, and it
                    // yields null when the property has no column in the table.
                    DatabaseColumn col = columns.Where(c => string.Compare(c.Name, prop.Name, StringComparison.OrdinalIgnoreCase) == 0).SingleOrDefault();
                    int iFieldID;
                    if (col != null)
                        iFieldID = col.OrdinalPosition;
                    else
                        iFieldID = --newfieldsindex;

                    // Every field is declared with a 4-byte length prefix. Only properties whose
                    // DataType text is exactly System.String get a COLLATION attribute, and its
                    // value is taken from the matched column.
                    fields.AppendLine(StringEx.Format("    <FIELD ID=\"{FieldID}\" xsi:type=\"{XsiFieldType}\" PREFIX_LENGTH=\"4\" {StringCharacteristics}/>",
                        new
                        {
                            FieldID = iFieldID,
                            prop.Name,
                            prop.XsiFieldType,
                            StringCharacteristics = string.Equals(prop.DataType.ToString(), typeof(string).ToString(), StringComparison.Ordinal) ? string.Format("COLLATION=\"{0}\"", col == null ? "" : col.CollationName) : "",
                        }));
                }
                // Columns are written in ascending ordinal order. Each COLUMN refers to the FIELD
                // with the same ID, so fields and columns pair up by ordinal position whatever the
                // order of Props.
                foreach (var col in columns.OrderBy(col => col.OrdinalPosition))
                {
                    var prop = Props.Where(p => string.Compare(col.Name, p.Name, StringComparison.OrdinalIgnoreCase) == 0).SingleOrDefault();
                    // Every table column needs a property, and a column without one stops the
                    // method before anything is written to the stream. Properties without a column
                    // are still declared as fields but are not mapped to any column.
                    if (prop == null)
                        throw CmnGeneral.DebugHelp.NEW_EXCEPTION("The database column {0} is not defined in the properties!", col.Name);
                    rec.AppendLine(StringEx.Format("    <COLUMN SOURCE=\"{FieldID}\" NAME=\"{ColumnName}\" xsi:type=\"{XsiColumnType}\"/>",
                        new
                        {
                            FieldID = col.OrdinalPosition,
                            ColumnName = col.Name,
                            XsiColumnType = prop.XsiColumnType
                        }));
                }
                // Defaults to UTF-8 without a byte-order mark.
                if (encoding == null)
                    encoding = new UTF8Encoding(false);
                // Disposing the StreamWriter also closes the caller's stream, so that stream
                // cannot be used after this call.
                using (StreamWriter s = new StreamWriter(stream, encoding))
                {
                    // Both fragments already end in line breaks, so they are placed directly
                    // before the closing RECORD and ROW tags.
                    s.Write(StringEx.Format(@"<?xml version=""1.0""?>
<BCPFORMAT xmlns=""http://schemas.microsoft.com/sqlserver/2004/bulkload/format"" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"">
  <RECORD>
{FieldDefinitions}  </RECORD>
  <ROW>
{ColumnDefinitions}  </ROW>
</BCPFORMAT>
",
                        new
                        {
                            FieldDefinitions = fields.ToString(),
                            ColumnDefinitions = rec.ToString()
                        }));
                }

            }
        }

        /// <summary>
        /// Serializable record of one entity member. Its type names are stored as text, and
        /// IsLargeObject separates members that come from GetLargeObjectFields from ordinary ones.
        /// </summary>
        [DataContract]
        public class EntityProperty
        {
            [DataMember]
            public string Name { set; get; }
            [DataMember]
            public string DataType { set; get; }
            [DataMember]
            public string BaseType { set; get; }
            [DataMember]
            public string SqlType { set; get; }
            [DataMember]
            public string XsiFieldType { set; get; }
            [DataMember]
            public string XsiColumnType { set; get; }
            [DataMember]
            public bool IsLargeObject { set; get; }
        }

        /// <summary>
        /// Creates the entity format.
        /// </summary>
        /// <param name="entityType">The type of the entity.</param>
        /// <param name="query">The user function for linq operations.</param>
        public static EntityFormat CreateEntityFormat(Type entityType, Func<IEnumerable<EntityProperty>, IEnumerable<EntityProperty>> query = null)
        {
            // getBaseType keeps only the type returned through the out parameter and getSqlType
            // keeps only the returned text, so ProcBase.GetSqlTypeInfo runs twice for every
            // property.
            Func<Type, System.Reflection.MemberInfo, Type> getBaseType = (type, info) => { Type bType; ProcBase.GetSqlTypeInfo(out bType, type, info); return bType; };
            Func<Type, System.Reflection.MemberInfo, string> getSqlType = (type, info) => { Type bType; return ProcBase.GetSqlTypeInfo(out bType, type, info); };
            // Ordinary properties and large-object fields are built the same way and differ only
            // in IsLargeObject. The sequence is lazy, so an unsupported member type makes
            // GetXsiFieldType throw only when ToArray runs below.
            IEnumerable<EntityProperty> props =
                DbExtensions.GetEntityProperties(entityType).Select(p => new EntityProperty()
                {
                    Name = p.Name,
                    DataType = p.DataType.ToString(),
                    BaseType = getBaseType(p.DataType, p.Info).ToString(),
                    SqlType = getSqlType(p.DataType, p.Info),
                    XsiFieldType = GetXsiFieldType(p.DataType),
                    XsiColumnType = GetXsiColumnType(p.DataType),
                    IsLargeObject = false
                }).Union(
                DbExtensions.GetLargeObjectFields(entityType).Select(o => new EntityProperty()
                {
                    Name = o.Name,
                    DataType = o.DataType.ToString(),
                    BaseType = getBaseType(o.DataType, o.Info).ToString(),
                    SqlType = getSqlType(o.DataType, o.Info),
                    XsiFieldType = GetXsiFieldType(o.DataType),
                    XsiColumnType = GetXsiColumnType(o.DataType),
                    IsLargeObject = true
                }));
            // The optional query can filter, reorder or add properties. The order of its result
            // becomes the FIELD order in WriteSqlBulkFormatXml.
            if (query != null)
                props = query(props);
            var entityFormat = new EntityFormat()
            {
                TableName = DbExtensions.GetTableName(entityType),
                Props = props.ToArray()
            };
            return entityFormat;
        }

        /// <summary>
        /// One row of INFORMATION_SCHEMA.COLUMNS; the column aliases in GetTableColumns are spelled
        /// exactly like these properties.
        /// </summary>
        public class DatabaseColumn
        {
            public string Name { get; set; }
            public string Schema { get; set; }
            public int OrdinalPosition { get; set; }
            public string SqlType { get; set; }
            public bool IsNullable { get; set; }
            public string CollationName { get; set; }
        }
        /// <summary>
        /// Filters by table and schema through SQL parameters rather than text substitution, so
        /// these names need no escaping here. IS_NULLABLE's YES/NO text becomes a bit for
        /// IsNullable, and an unknown table makes the query return no rows.
        /// </summary>
        public static IEnumerable<DatabaseColumn> GetTableColumns(SqlProcessor proc, string tableName, string schemaName = "dbo")
        {
            SqlParameter? pTableName = DbExtensions.MakeSqlParameter("@tableName", tableName);
            SqlParameter? pSchemaName = DbExtensions.MakeSqlParameter("@schemaName", schemaName);
            string sqlCommand = @"
SELECT COLUMN_NAME AS [Name], TABLE_SCHEMA AS [Schema], ORDINAL_POSITION AS [OrdinalPosition], DATA_TYPE AS [SqlType],
       CAST(CASE IS_NULLABLE WHEN 'YES' THEN 1 ELSE 0 END AS BIT) AS [IsNullable], COLLATION_NAME AS [CollationName]
FROM INFORMATION_SCHEMA.COLUMNS
WHERE TABLE_NAME = @tableName AND TABLE_SCHEMA = @schemaName;
";
            return proc.SqlQuery<DatabaseColumn>(sqlCommand, pTableName, pSchemaName);
        }

        /// <summary>
        /// Performs a bulk import (BCP) into a database table.
        /// </summary>
        /// <param name="proc">The process to execute on.</param>
        /// <param name="tableName">Name of the table.</param>
        /// <param name="dataFilePath">The data file path.</param>
        /// <param name="formatFilePath">The format file path.</param>
        /// <param name="schemaName">Name of the schema.</param>
        /// <param name="bCheckConstraints">if set to <c>true</c> constraints are checked.</param>
        /// <param name="bFireTriggers">if set to <c>true</c> fire triggers.</param>
        /// <param name="bKeepNulls">if set to <c>true</c> keep nulls.</param>
        /// <param name="bTableLock">if set to <c>true</c> table lock.</param>
        /// DOCUMENTATION: https://learn.microsoft.com/en-us/sql/t-sql/statements/bulk-insert-transact-sql?view=sql-server-ver16
        public static void BulkImport(this SqlProcessor proc,
            string tableName, string dataFilePath, string formatFilePath,
            string schemaName = "dbo",
            bool bCheckConstraints = false,
            bool bFireTriggers = false,
            bool bKeepNulls = true,
            bool bTableLock = true)
        {
            // The format file is always given. The other options are added in a fixed order, and
            // only when their flag is set, so with the defaults the WITH clause lists FORMATFILE,
            // KEEPNULLS and TABLOCK.
            List<string> options = new List<string>();
            options.Add(String.Format("FORMATFILE = '{0}'", EscapeLiteral(formatFilePath)));
            if (bCheckConstraints)
                options.Add("CHECK_CONSTRAINTS");
            if (bFireTriggers)
                options.Add("FIRE_TRIGGERS");
            if (bKeepNulls)
                options.Add("KEEPNULLS");
            if (bTableLock)
                options.Add("TABLOCK");
            // Names are escaped for the surrounding brackets and paths for the surrounding quotes,
            // because the values are placed into the statement text rather than passed as
            // parameters.
            var linqArg = new
            {
                TableName = EscapeIdentifier(tableName),
                SchemaName = EscapeIdentifier(schemaName),
                DataFilePath = EscapeLiteral(dataFilePath),
                Options = string.Join(",\r\n  ", options),
            };
            // BULK INSERT opens the data file on the SQL Server side, so the path must be
            // reachable from the server, not just from this process.
            string sqlBulkCommand = @"
BULK INSERT [{SchemaName}].[{TableName}]
FROM '{DataFilePath}'
WITH ({Options});
";
            proc.ExecuteSqlCommand(CmnGeneral.StringEx.Format(sqlBulkCommand, linqArg));
        }

        /// <summary>
        /// Reenables the constraints.
        /// </summary>
        /// <param name="proc">The process to execute on.</param>
        /// <param name="tableName">Name of the table.</param>
        /// <param name="schemaName">Name of the schema.</param>
        public static void EnableConstraints(this SqlProcessor proc, string tableName, string schemaName = "dbo")
        {
            // CHECK CONSTRAINT ALL enforces the table's foreign key and check constraints again
            // for later changes, but it does not re-examine rows already present;
            // ValidateConstraints does that.
            var linqArg = new
            {
                TableName = EscapeIdentifier(tableName),
                SchemaName = EscapeIdentifier(schemaName),
            };
            string sql = @"
ALTER TABLE [{SchemaName}].[{TableName}] CHECK CONSTRAINT ALL;
";
            proc.ExecuteSqlCommand(StringEx.Format(sql, linqArg));
        }
        /// <summary>
        /// Disables the constraints.
        /// </summary>
        /// <param name="proc">The process to execute on.</param>
        /// <param name="tableName">Name of the table.</param>
        /// <param name="schemaName">Name of the schema.</param>
        public static void DisableConstraints(this SqlProcessor proc, string tableName, string schemaName = "dbo")
        {
            // NOCHECK CONSTRAINT ALL stops enforcing the table's foreign key and check constraints
            // until EnableConstraints or ValidateConstraints runs.
            var linqArg = new
            {
                TableName = EscapeIdentifier(tableName),
                SchemaName = EscapeIdentifier(schemaName),
            };
            string sql = @"
ALTER TABLE [{SchemaName}].[{TableName}] NOCHECK CONSTRAINT ALL;
";
            proc.ExecuteSqlCommand(StringEx.Format(sql, linqArg));
        }

        /// <summary>
        /// Reenables the triggers.
        /// </summary>
        /// <param name="proc">The process to execute on.</param>
        /// <param name="tableName">Name of the table.</param>
        /// <param name="schemaName">Name of the schema.</param>
        public static void EnableTriggers(this SqlProcessor proc, string tableName, string schemaName = "dbo")
        {
            // Enables every trigger on the table, including any that were disabled on purpose
            // before.
            var linqArg = new
            {
                TableName = EscapeIdentifier(tableName),
                SchemaName = EscapeIdentifier(schemaName),
            };
            string sql = @"
ALTER TABLE [{SchemaName}].[{TableName}] ENABLE TRIGGER ALL;
";
            proc.ExecuteSqlCommand(StringEx.Format(sql, linqArg));
        }
        /// <summary>
        /// Disables the triggers.
        /// </summary>
        /// <param name="proc">The process to execute on.</param>
        /// <param name="tableName">Name of the table.</param>
        /// <param name="schemaName">Name of the schema.</param>
        public static void DisableTriggers(this SqlProcessor proc, string tableName, string schemaName = "dbo")
        {
            // While the triggers are disabled, none of them runs for any statement on the table,
            // not only for the bulk import.
            var linqArg = new
            {
                TableName = EscapeIdentifier(tableName),
                SchemaName = EscapeIdentifier(schemaName),
            };
            string sql = @"
ALTER TABLE [{SchemaName}].[{TableName}] DISABLE TRIGGER ALL;
";
            proc.ExecuteSqlCommand(StringEx.Format(sql, linqArg));
        }

        /// <summary>
        /// Validates the constraints.
        /// </summary>
        /// <param name="proc">The process to execute on.</param>
        /// <param name="tableName">Name of the table.</param>
        /// <param name="schemaName">Name of the schema.</param>
        public static void ValidateConstraints(this SqlProcessor proc, string tableName, string schemaName = "dbo")
        {
            // WITH CHECK CHECK re-validates all existing rows, so it fails if imported rows break
            // a constraint. When it succeeds, SQL Server marks the constraints as trusted again.
            var linqArg = new
            {
                TableName = EscapeIdentifier(tableName),
                SchemaName = EscapeIdentifier(schemaName),
            };
            string sql = @"
ALTER TABLE [{SchemaName}].[{TableName}] WITH CHECK CHECK CONSTRAINT ALL;
";
            proc.ExecuteSqlCommand(StringEx.Format(sql, linqArg));
        }

        /// <summary>
        /// Escapes a name for use inside square brackets.
        /// </summary>
        private static string EscapeIdentifier(string name)
        {
            // Doubling ] keeps a name inside [ ] as one identifier: x]y becomes x]]y, giving
            // [x]]y]. A null name passes through as null.
            return name == null ? null : name.Replace("]", "]]");
        }

        /// <summary>
        /// Escapes a value for use inside a single-quoted literal.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            // Doubling ' keeps a value inside one string literal: a'b.dat becomes a''b.dat. A null
            // value passes through as null.
            return value == null ? null : value.Replace("'", "''");
        }


        /// <summary>
        /// Chooses the xsi:type of a FIELD element. Strings, DateTime and DbLargeString are read as
        /// prefixed Unicode text, and every other listed type in native binary form. Any type not
        /// in the list throws, and the message names the type as it was passed in.
        /// </summary>
        public static string GetXsiFieldType(Type valueType)
        {
            string fieldType;
            Type dataType;
            // Matching uses the type returned through the out parameter, not valueType itself.
            Archiveable.IsNullableType(valueType, out dataType);
            if (dataType == typeof(string)) fieldType = "NCharPrefix";               //SQLNVARCHAR
            else if (dataType == typeof(int)) fieldType = "NativePrefix";            //SQLINT
            else if (dataType == typeof(long)) fieldType = "NativePrefix";           //SQLBIGINT
            else if (dataType == typeof(short)) fieldType = "NativePrefix";          //SQLSMALLINT
            else if (dataType == typeof(byte[])) fieldType = "NativePrefix";         //SQLVARYBIN
            else if (dataType == typeof(byte)) fieldType = "NativePrefix";           //SQLTINYINT
            else if (dataType == typeof(DateTime)) fieldType = "NCharPrefix";        //SQLNVARCHAR
            else if (dataType == typeof(double)) fieldType = "NativePrefix";         //SQLFLT8
            else if (dataType == typeof(float)) fieldType = "NativePrefix";          //SQLFLT4
            else if (dataType == typeof(DbExtensions.DbLargeString)) fieldType = "NCharPrefix";       //SQLNVARCHAR
            else if (dataType == typeof(DbExtensions.DbLargeBinary)) fieldType = "NativePrefix";      //SQLVARYBIN
            else if (dataType == typeof(bool)) fieldType = "NativePrefix";           //SQLBIT
            else if (dataType == typeof(Guid)) fieldType = "NativePrefix";           //SQLUNIQUEID
            else if (dataType == typeof(decimal)) fieldType = "NativePrefix";        //SQLDECIMAL
            else if (dataType == typeof(object)) fieldType = "NativePrefix";         //SQLVARIANT
            else throw CmnGeneral.DebugHelp.NEW_EXCEPTION("Unsupported data type {0}!", valueType);
            return fieldType;
        }

        /// <summary>
        /// Chooses the SQL type of a COLUMN element. It covers the same types in the same order as
        /// GetXsiFieldType, so both lists must change together. DateTime maps to SQLNVARCHAR, which
        /// means the data file carries dates as text.
        /// </summary>
        public static string GetXsiColumnType(Type valueType)
        {
            string columnType;
            Type dataType;
            Archiveable.IsNullableType(valueType, out dataType);
            if (dataType == typeof(string)) columnType = "SQLNVARCHAR";
            else if (dataType == typeof(int)) columnType = "SQLINT";
            else if (dataType == typeof(long)) columnType = "SQLBIGINT";
            else if (dataType == typeof(short)) columnType = "SQLSMALLINT";
            else if (dataType == typeof(byte[])) columnType = "SQLVARYBIN";
            else if (dataType == typeof(byte)) columnType = "SQLTINYINT";
            else if (dataType == typeof(DateTime)) columnType = "SQLNVARCHAR";
            else if (dataType == typeof(double)) columnType = "SQLFLT8";
            else if (dataType == typeof(float)) columnType = "SQLFLT4";
            else if (dataType == typeof(DbExtensions.DbLargeString)) columnType = "SQLNVARCHAR";
            else if (dataType == typeof(DbExtensions.DbLargeBinary)) columnType = "SQLVARYBIN";
            else if (dataType == typeof(bool)) columnType = "SQLBIT";
            else if (dataType == typeof(Guid)) columnType = "SQLUNIQUEID";
            else if (dataType == typeof(decimal)) columnType = "SQLDECIMAL";
            else if (dataType == typeof(object)) columnType = "SQLVARIANT";
            else throw CmnGeneral.DebugHelp.NEW_EXCEPTION("Unsupported data type {0}!", valueType);
            return columnType;
        }

    }
}
