/*
 * Tests for the bulk-import helpers. They build an entity format from a class's properties, write
 * the bulk format XML that maps data-file fields to table columns, and check the SQL that
 * BulkImport, DisableTriggers and GetTableColumns send. RecordingProcessor captures that SQL and
 * its parameters without reaching a server. The shared Columns array and the WriteFormat helper
 * feed the XML tests. The last test uses a real SqlProcessor against a closed port to check the
 * wording of the error.
 */
namespace Tests
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.SqlClient;
    using System.IO;
    using System.Linq;
    using System.Text;
    using CmnDatabaseExt;
    using Xunit;

    public class SqlBulkOperationsTests
    {
        /// <summary>
        /// The Table attribute supplies TableName "Readings". Computed has only a getter, and the
        /// first test expects it to be left out of Props.
        /// </summary>
        [Table("Readings")]
        public class Reading
        {
            public int? Count { get; set; }
            /// <summary>
            /// The length limit is expected to give nvarchar(20) instead of a max-length column.
            /// </summary>
            [MaxLength(20)]
            public string Name { get; set; }
            /// <summary>
            /// A DbLargeString property is expected to become nvarchar(max) and to be flagged
            /// IsLargeObject.
            /// </summary>
            public DbExtensions.DbLargeString Notes { get; set; }
            public int Computed { get { return 0; } }
        }

        /// <summary>
        /// Keeps the SQL it is handed instead of sending it to a server.
        /// </summary>
        private class RecordingProcessor : SqlProcessor
        {
            /// <summary>
            /// Both overrides add their SQL here, but only SqlQuery adds to Parameters, so
            /// ExecuteSqlCommand tests cannot check parameters.
            /// </summary>
            public List<string> Commands = new List<string>();
            public List<SqlParameter> Parameters = new List<SqlParameter>();

            /// <summary>
            /// The overrides below return without using this connection string.
            /// </summary>
            public RecordingProcessor() : base("server=nowhere") { }

            public override int ExecuteSqlCommand(string sql, params SqlParameter[] parameters)
            {
                Commands.Add(sql);
                return 0;
            }

            public override SqlEnumerable<T> SqlQuery<T>(string sql, params SqlParameter[] parameters)
            {
                Commands.Add(sql);
                Parameters.AddRange(parameters);
                // An empty row array means enumerating the result yields nothing, so callers such
                // as GetTableColumns finish normally.
                return new SqlEnumerable<T>(sql, new T[0]);
            }
        }

        /// <summary>
        /// The entries are out of ordinal order and "name" is lower case, unlike the Name property.
        /// The XML test expects output sorted by OrdinalPosition and matched to Name regardless of
        /// case.
        /// </summary>
        private static SqlBulkOperations.DatabaseColumn[] Columns =
        {
            new SqlBulkOperations.DatabaseColumn() { Name = "name", OrdinalPosition = 2, CollationName = "Latin1_General_CI_AS" },
            new SqlBulkOperations.DatabaseColumn() { Name = "Count", OrdinalPosition = 1 },
        };

        /// <summary>
        /// The format is written into memory and decoded as ASCII so the tests can assert on plain
        /// substrings.
        /// </summary>
        private static string WriteFormat(IEnumerable<SqlBulkOperations.DatabaseColumn> columns)
        {
            var format = SqlBulkOperations.CreateEntityFormat(typeof(Reading));
            var stream = new MemoryStream();
            format.WriteSqlBulkFormatXml(stream, columns);
            return Encoding.ASCII.GetString(stream.ToArray());
        }

        [Fact]
        public void CreateEntityFormat_DescribesTableAndProperties()
        {
            var format = SqlBulkOperations.CreateEntityFormat(typeof(Reading));

            Assert.Equal("Readings", format.TableName);
            Assert.Equal(new[] { "Count", "Name", "Notes" }, format.Props.Select(p => p.Name));
            var count = format.Props[0];
            Assert.Equal(typeof(int?).ToString(), count.DataType);
            Assert.Equal(typeof(int).ToString(), count.BaseType);
            Assert.Equal("int", count.SqlType);
            Assert.Equal("NativePrefix", count.XsiFieldType);
            Assert.Equal("SQLINT", count.XsiColumnType);
            Assert.False(count.IsLargeObject);
            Assert.Equal("nvarchar(20)", format.Props[1].SqlType);
            Assert.Equal("NCharPrefix", format.Props[1].XsiFieldType);
            var notes = format.Props[2];
            Assert.Equal("nvarchar(max)", notes.SqlType);
            Assert.Equal("SQLNVARCHAR", notes.XsiColumnType);
            Assert.True(notes.IsLargeObject);
        }

        [Fact]
        public void CreateEntityFormat_AppliesTheQuery()
        {
            var format = SqlBulkOperations.CreateEntityFormat(typeof(Reading), props => props.Where(p => !p.IsLargeObject));

            Assert.Equal(new[] { "Count", "Name" }, format.Props.Select(p => p.Name));
        }

        [Fact]
        public void WriteSqlBulkFormatXml_WritesFieldsAndColumns()
        {
            string xml = WriteFormat(Columns);

            Assert.StartsWith("<?xml version=\"1.0\"?>", xml);
            Assert.Contains("    <FIELD ID=\"1\" xsi:type=\"NativePrefix\" PREFIX_LENGTH=\"4\" />", xml);
            Assert.Contains("    <FIELD ID=\"2\" xsi:type=\"NCharPrefix\" PREFIX_LENGTH=\"4\" COLLATION=\"Latin1_General_CI_AS\"/>", xml);
            // No column matches Notes, and the test expects a field with ID -1 for it.
            Assert.Contains("    <FIELD ID=\"-1\" xsi:type=\"NCharPrefix\" PREFIX_LENGTH=\"4\" />", xml);
            int first = xml.IndexOf("<COLUMN SOURCE=\"1\" NAME=\"Count\" xsi:type=\"SQLINT\"/>");
            int second = xml.IndexOf("<COLUMN SOURCE=\"2\" NAME=\"name\" xsi:type=\"SQLNVARCHAR\"/>");
            // Requiring first > 0 also confirms that the Count column is not at the very start of
            // the document.
            Assert.True(first > 0 && second > first);
            Assert.DoesNotContain("Notes", xml);
        }

        [Fact]
        public void WriteSqlBulkFormatXml_ColumnWithoutProperty_Throws()
        {
            // Append returns a new sequence, so the shared Columns array stays unchanged for the
            // other tests.
            var columns = Columns.Append(new SqlBulkOperations.DatabaseColumn() { Name = "Extra", OrdinalPosition = 3 });

            var x = Assert.Throws<Exception>(() => WriteFormat(columns));
            Assert.Contains("Extra", x.Message);
        }

        [Fact]
        public void XsiTypes_UnwrapNullable_AndRejectUnsupported()
        {
            Assert.Equal("SQLBIGINT", SqlBulkOperations.GetXsiColumnType(typeof(long?)));
            Assert.Equal("NCharPrefix", SqlBulkOperations.GetXsiFieldType(typeof(DateTime?)));
            // Types without a mapping raise a plain Exception instead of returning a default.
            Assert.Throws<Exception>(() => SqlBulkOperations.GetXsiFieldType(typeof(TimeSpan)));
            Assert.Throws<Exception>(() => SqlBulkOperations.GetXsiColumnType(typeof(char)));
        }

        [Fact]
        public void BulkImport_SendsBulkInsertWithOptions_Escaped()
        {
            var proc = new RecordingProcessor();

            // The "]" in the table name and the quotes in both paths test escaping. Without a
            // schema argument, "dbo" is used, and bTableLock false keeps TABLOCK out of the WITH
            // clause.
            proc.BulkImport("my]table", "C:\\data\\it's.dat", "C:\\fmt\\o'k.xml", bFireTriggers: true, bTableLock: false);

            string sql = Assert.Single(proc.Commands);
            Assert.Contains("BULK INSERT [dbo].[my]]table]", sql);
            Assert.Contains("FROM 'C:\\data\\it''s.dat'", sql);
            // Each option goes on its own line, and KEEPNULLS follows FIRE_TRIGGERS.
            Assert.Contains("WITH (FORMATFILE = 'C:\\fmt\\o''k.xml',\r\n  FIRE_TRIGGERS,\r\n  KEEPNULLS);", sql);
        }

        [Fact]
        public void DisableTriggers_SendsAlterTable()
        {
            var proc = new RecordingProcessor();

            // The second argument is the schema, so it becomes the first bracketed name.
            proc.DisableTriggers("Readings", "audit");

            Assert.Equal("ALTER TABLE [audit].[Readings] DISABLE TRIGGER ALL;", Assert.Single(proc.Commands).Trim());
        }

        [Fact]
        public void GetTableColumns_QueriesTheTableAndSchema()
        {
            var proc = new RecordingProcessor();

            // ToList forces the query to run. The parameters are expected in the order table name,
            // then the default schema "dbo".
            SqlBulkOperations.GetTableColumns(proc, "Readings").ToList();

            Assert.Contains("FROM INFORMATION_SCHEMA.COLUMNS", Assert.Single(proc.Commands));
            Assert.Equal(new object[] { "Readings", "dbo" }, proc.Parameters.Select(p => p.Value));
        }

        [Fact]
        public void SqlQuery_ErrorWhileEnumerating_NamesTheSql()
        {
            // no server listens on this port of this machine
            var proc = new SqlProcessor("server=localhost,1;Connection Timeout=3");

            // The call itself sits outside Assert.Throws, so the connection failure is expected
            // only when the rows are enumerated.
            var rows = proc.SqlQuery<SqlBulkOperations.DatabaseColumn>("SELECT [Broken] FROM [T]");

            // The thrown Exception must quote the SQL and wrap the SqlException as its inner
            // exception.
            var x = Assert.Throws<Exception>(() => rows.ToList());
            Assert.Contains("SELECT [Broken] FROM [T]", x.Message);
            Assert.IsType<SqlException>(x.InnerException);
        }
    }
}
