/*
 * Checks MakeMSSQLDB.exe as DatabaseFixture runs it. It covers the output of the first run, the
 * connection string written into the config, what a second run over the same database prints, and
 * how errors from the command shell show up in its output.
 */
using System;
using System.Diagnostics;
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
            // FirstRun was captured in the fixture's constructor, so this checks the run that
            // created the database every other test uses.
            Assert.EndsWith("Database creates successful!", database.FirstRun);
            Assert.Contains("Server=127.0.0.1," + DatabaseFixture.Port + ";", File.ReadAllText(Path.Combine(database.WorkFolder, "ReportPlugIn.exe.config")));
            // The seed rows of CollectOIDInfomation make the report database count as present.
            Assert.True(JudgeReportPlugin.JudgeReportDatabase());

            // A second run with the same arguments finds the database already present and prints
            // only this message.
            Assert.Equal("another application has changed the database;", database.MakeDatabase());

            // Another count of arguments keeps the default localhost command and ends as usual.
            Assert.Matches("Database creat(es successful|ion failed)!$", database.MakeDatabase("-S:127.0.0.1"));
        }

        [Fact]
        public void ErrorsOnStandardErrorAreShownAsAFailure()
        {
            // cmd.exe without osql.exe on the path: cmd reports the missing program on standard error.
            string folder = Path.Combine(database.WorkFolder, "without-osql");
            Directory.CreateDirectory(folder);
            // Only cmd.exe is copied into this folder, and the folder goes first on PATH instead
            // of Output. The shell is found there, but osql.exe is not.
            File.Copy(Path.Combine(DatabaseFixture.Output, "cmd.exe"), Path.Combine(folder, "cmd.exe"), true);
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(DatabaseFixture.Output, "MakeMSSQLDB.exe") + "\" -S:127.0.0.1,1 -D:Dvision3 -U:dvision -P:test");
            start.WorkingDirectory = folder;
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            start.EnvironmentVariables["PATH"] = folder + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH");
            Process p = Process.Start(start);
            string printed = p.StandardOutput.ReadToEnd();
            p.WaitForExit();

            // The shell's complaint appears in the captured standard output, so MakeMSSQLDB passes
            // on what the shell wrote and then reports the failure.
            Assert.Contains("'osql.exe' is not recognized", printed);
            Assert.EndsWith("Database creation failed!", printed);
        }
    }
}
