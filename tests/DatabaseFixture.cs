/*
 * Shared by every test class in the Database collection: xUnit builds one instance before the
 * first of them runs and disposes it after the last. The constructor starts the SqlServer program
 * from the stubs folder on a fresh database file in a temporary folder for this run and waits for
 * its first output line. It then puts DBCreate.sql and a config file in that folder and runs
 * MakeMSSQLDB.exe once, keeping what it printed in FirstRun. Start puts the build output folder
 * first on PATH, so the programs it launches find the executables built there.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace ReportPlugIn.Tests
{
    /// <summary>
    /// Starts the SQL Server stand-in on port 14331 with a new database file and creates the report
    /// database with MakeMSSQLDB, as a user would, keeping what it printed.
    /// </summary>
    public class DatabaseFixture : IDisposable
    {
        public const int Port = 14331;
        public static readonly string Root = FindRoot();
        public static readonly string Output = Path.Combine(Root, "bin");
        /// <summary>
        /// The GUID gives each fixture its own folder, so separate runs never share a database
        /// file.
        /// </summary>
        public readonly string WorkFolder = Path.Combine(Path.GetTempPath(), "reportplugin-tests-" + Guid.NewGuid().ToString("N"));
        public readonly string FirstRun;
        private readonly Process server;

        public DatabaseFixture()
        {
            Directory.CreateDirectory(WorkFolder);
            server = Start("dotnet", "\"" + Path.Combine(Root, "stubs", "SqlServer", "bin", "SqlServer.dll") + "\" \"" + Path.Combine(WorkFolder, "test.db") + "\" " + Port, WorkFolder);
            // This blocks until the server writes its first line, so MakeMSSQLDB is not started
            // before then.
            server.StandardOutput.ReadLine();
            File.Copy(Path.Combine(Output, "DBCreate.sql"), Path.Combine(WorkFolder, "DBCreate.sql"));
            // The config starts with a SqlServerString of old; MakeMSSQLDBTests checks that the
            // run replaces it with the server's address.
            File.WriteAllText(Path.Combine(WorkFolder, "ReportPlugIn.exe.config"), "<configuration><appSettings><add key=\"SqlServerString\" value=\"old\" /></appSettings></configuration>");
            FirstRun = MakeDatabase();
        }

        /// <summary>
        /// The default arguments point at this server on Port. Calling this again after the
        /// constructor runs MakeMSSQLDB against the database that already exists.
        /// </summary>
        public string MakeDatabase() { return MakeDatabase("-S:127.0.0.1," + Port + " -D:Dvision3 -U:dvision -P:test"); }

        public string MakeDatabase(string arguments)
        {
            Process p = Start("mono", "\"" + Path.Combine(Output, "MakeMSSQLDB.exe") + "\" " + arguments, WorkFolder);
            // Output is read to the end before WaitForExit, so a full pipe cannot stall the child
            // process while this waits.
            string printed = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return printed;
        }

        public static Process Start(string program, string arguments, string folder)
        {
            ProcessStartInfo start = new ProcessStartInfo(program, arguments);
            start.WorkingDirectory = folder;
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            // With Output first on PATH, programs started here find executables from the build
            // output, such as cmd.exe, before any others.
            start.EnvironmentVariables["PATH"] = Output + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH");
            return Process.Start(start);
        }

        private static string FindRoot()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(folder, "ReportPlugIn.slnx"))) folder = Path.GetDirectoryName(folder.TrimEnd(Path.DirectorySeparatorChar));
            return folder;
        }

        public void Dispose()
        {
            // The server process is killed and waited for before the folder holding its database
            // file is deleted.
            server.Kill();
            server.WaitForExit();
            Directory.Delete(WorkFolder, true);
        }
    }

    /// <summary>
    /// Ties the fixture to the collection name used by [Collection("Database")], so those classes
    /// share one fixture and their tests run one after another.
    /// </summary>
    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture> { }
}
