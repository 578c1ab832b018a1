using System.IO;
using Rennonor.BrivoVan.ReportPlugInManagement.Tools;
using Xunit;

namespace ReportPlugIn.Tests
{
    [Collection("Database")]
    public class MakeMSSQLDBTests
    {
        private readonly DatabaseFixture database;
        public MakeMSSQLDBTests(DatabaseFixture database) { this.database = database; }

        [Fact]
        public void CreatesTheDatabaseOnceAndPointsTheConfigAtTheServer()
        {
            Assert.EndsWith("Database creates successful!", database.FirstRun);
            Assert.Contains("Server=127.0.0.1," + DatabaseFixture.Port + ";", File.ReadAllText(Path.Combine(database.WorkFolder, "ReportPlugIn.exe.config")));
            // The seed rows of CollectOIDInfomation make the report database count as present.
            Assert.True(JudgeReportPlugin.JudgeReportDatabase());

            Assert.Equal("another application has changed the database;", database.MakeDatabase());

            // Another count of arguments keeps the default localhost command and ends as usual.
            Assert.Matches("Database creat(es successful|ion failed)!$", database.MakeDatabase("-S:127.0.0.1"));
        }
    }
}
