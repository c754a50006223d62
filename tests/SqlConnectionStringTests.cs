/*
 * Tests for how SqlConnectionString normalizes its input. Full holds the string with defaults
 * added, Short a minimal canonical form. A user id turns integrated security off, a file path
 * becomes a LocalDB attach string, and a plain string converts implicitly.
 */
namespace Tests
{
    using System.IO;
    using CmnDatabaseExt;
    using Xunit;

    public class SqlConnectionStringTests
    {
        [Fact]
        public void BareServerName_GetsDefaults_AndCollapses()
        {
            // The trailing ";" is dropped. Full gains integrated security, MARS and a 60-second
            // timeout, while Short keeps only the server and ToString returns Short.
            var conn = new SqlConnectionString("myserver;");

            Assert.Equal("data source=myserver;integrated security=True;MultipleActiveResultSets=True;Connection Timeout=60", conn.Full);
            Assert.Equal("Data Source=myserver", conn.Short);
            Assert.Equal(conn.Short, conn.ToString());
            Assert.False(conn.IsLocalDB);
        }

        [Fact]
        public void UserId_KeepsIntegratedSecurityOff()
        {
            var conn = new SqlConnectionString("server=srv;initial catalog=Tests;user id=sa;password=pw;Connection Timeout=30");

            Assert.DoesNotContain("integrated security", conn.Full);
            // Short renames Connection Timeout to Connect Timeout. GetServerConnection drops
            // Initial Catalog but adds MARS.
            Assert.Equal("Data Source=srv;Initial Catalog=Tests;User ID=sa;Password=pw;Connect Timeout=30", conn.Short);
            Assert.Equal("Tests", conn.GetDatabaseName());
            Assert.Equal("Data Source=srv;User ID=sa;Password=pw;MultipleActiveResultSets=True;Connect Timeout=30", conn.GetServerConnection());

            // The uid and pwd aliases are expected to be recognized as User ID and Password.
            var alias = new SqlConnectionString("server=srv;uid=sa;pwd=pw");

            Assert.DoesNotContain("integrated security", alias.Full);
            Assert.Equal("Data Source=srv;User ID=sa;Password=pw", alias.Short);
        }

        [Fact]
        public void FilePath_BecomesLocalDbWithAttachedFile()
        {
            // The relative path is resolved against the current directory, which is the form Full
            // and Short are expected to contain.
            string path = Path.GetFullPath("data/tests.mdf");
            var conn = new SqlConnectionString("data/tests.mdf");

            Assert.StartsWith("data source=" + SqlConnectionString.DefaultLocalDbServer + ";AttachDbFilename=" + path + ";integrated security=True", conn.Full);
            Assert.True(conn.IsLocalDB);
            Assert.Equal(path, conn.Short);
            Assert.Equal(path, conn.GetDatabaseName());
            Assert.DoesNotContain("tests.mdf", conn.GetServerConnection());
        }

        [Fact]
        public void ImplicitConversion_AndIsNullOrEmpty()
        {
            SqlConnectionString conn = "server=srv";
            // Converting a null string gives null instead of an empty instance, and IsNullOrEmpty
            // accepts both.
            SqlConnectionString none = (string)null;

            Assert.StartsWith("server=srv;integrated security=True", conn.Full);
            Assert.Null(none);
            Assert.True(SqlConnectionString.IsNullOrEmpty(none));
            Assert.True(SqlConnectionString.IsNullOrEmpty(new SqlConnectionString("")));
            Assert.False(SqlConnectionString.IsNullOrEmpty(conn));
        }
    }
}
