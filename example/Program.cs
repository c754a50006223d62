/*
 * Reads a DTA XML file named on the command line, prints its apparatus type, winding count,
 * session count and data, then prints a connection string and a bulk-import format file. Main runs
 * three independent steps in order: DTA import, connection string, then format file built from
 * BushingTestRow with a fixed column list. It returns 1 when no file argument is given and 0 after
 * writing the format file.
 */
namespace Example
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using CmnDatabaseExt;
    using ConstDef;
    using LORMEREL;

    /// <summary>
    /// This program shows the three libraries at work on a DTA file.
    /// </summary>
    public class Program
    {
        /// <summary>
        /// A bushing test row as it would be bulk-imported.
        /// </summary>
        [Table("BushingTests")]
        public class BushingTestRow
        {
            /// <summary>
            /// The property names match the Name values of the column list built in Main.
            /// </summary>
            public int SessionId { get; set; }
            [MaxLength(16)]
            public string Designation { get; set; }
            /// <summary>
            /// Nullable here, like the Capacitance column below, which is marked IsNullable.
            /// </summary>
            public double? Capacitance { get; set; }
            public DateTime Tested { get; set; }
        }

        public static int Main(string[] args)
        {
            Console.WriteLine("{0} {1}", Str.APPNAME_STR, Str.ASSEMBLY_VERSION_STR);
            // Only args[0] is used and further arguments are ignored; with no argument nothing is
            // imported and the exit code is 1.
            if (args.Length < 1)
            {
                Console.Error.WriteLine("Usage: dotnet run --project example -- <DTA XML file>");
                return 1;
            }

            // The DTA file
            DTAClass dta = new DTAClass();
            dta.ImportFile(args[0]);
            // Only the nameplate matching IsThreeWinding is read; the other one is not touched.
            string apparatusType = dta.IsThreeWinding
                ? dta.ThreeWindingNameplate.WindingNameplateData.ApparatusType
                : dta.TwoWindingNameplate.WindingNameplateData.ApparatusType;
            Console.WriteLine("Apparatus type: {0}", apparatusType);
            Console.WriteLine("Three windings: {0}", dta.IsThreeWinding);
            Console.WriteLine("Sessions: {0}", dta.TransformerSessions.Count);
            Console.Write(dta.GetDataAsString());

            // The connection string named in App.config
            SqlConnectionString connectionString = new SqlConnectionString("name=TestData");
            Console.WriteLine("Connection string: {0}", connectionString.Full);
            Console.WriteLine("Short form: {0}", connectionString.Short);

            // The bulk-import format file; GetTableColumns would read these columns from SQL Server.
            SqlBulkOperations.DatabaseColumn[] columns =
            {
                new SqlBulkOperations.DatabaseColumn() { Name = "SessionId", OrdinalPosition = 1, SqlType = "int" },
                new SqlBulkOperations.DatabaseColumn() { Name = "Designation", OrdinalPosition = 2, SqlType = "nvarchar", CollationName = "SQL_Latin1_General_CP1_CI_AS" },
                new SqlBulkOperations.DatabaseColumn() { Name = "Capacitance", OrdinalPosition = 3, SqlType = "float", IsNullable = true },
                new SqlBulkOperations.DatabaseColumn() { Name = "Tested", OrdinalPosition = 4, SqlType = "datetime2" },
            };
            SqlBulkOperations.EntityFormat format = SqlBulkOperations.CreateEntityFormat(typeof(BushingTestRow));
            Console.WriteLine("Format file of table {0}:", format.TableName);
            // Console.Out is flushed first so the heading text comes out before the bytes written
            // straight to the standard output stream.
            Console.Out.Flush();
            format.WriteSqlBulkFormatXml(Console.OpenStandardOutput(), columns);
            return 0;
        }
    }
}
