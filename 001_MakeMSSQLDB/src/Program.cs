/*
 * Creates or refreshes a SQL Server database by sending an osql command that runs DBCreate.sql to
 * a hidden cmd.exe, then prints what it wrote. With exactly four arguments, the server, database,
 * user and password replace the Windows-authentication defaults, and the SqlServerString setting
 * in two config files next to the program is pointed at that server. Before running the script,
 * Main queries the Collector table and stops if that query returns columns. Success or failure is
 * judged only by words found in the captured output.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml; 

using Rennonor.BrivoVan.ReportPlugInManagement.Tools;
using System.IO;
namespace MakeMSSQLDB
{
    class Program
    {
        static void Main(string[] args)
        {
            // Default: Windows authentication (-E) against Dvision3 on localhost, used for any
            // argument count other than four.
            string execString = "osql.exe   -E   /Slocalhost  /dDvision3 /iDBCreate.sql ";

            string strConnection = "Server=localhost;Database=Dvision3;Integrated Security=SSPI;";
            if (args.Length == 4)
            {
                // Each argument loses its first three characters, so an argument like "/S=db01"
                // gives "db01"; an argument shorter than three characters throws here.
                strConnection = "Server=" + args[0].Substring(3)
                       + ";Database=" + args[1].Substring(3)
                 + ";User ID=" + args[2].Substring(3)
                 + ";Password=" + args[3].Substring(3) + ";";
                // Each value is quoted so that spaces or shell characters reach osql as one
                // argument.
                execString = "osql.exe   -U" + QuoteArgument(args[2].Substring(3))
                    + " -P" + QuoteArgument(args[3].Substring(3))
              + " /S" + QuoteArgument(args[0].Substring(3))
              + " /d" + QuoteArgument(args[1].Substring(3))
              + " /iDBCreate.sql ";
                string sqlServerName = args[0].Substring(3);

                XmlDocument plugInConfig = new XmlDocument();
                if (File.Exists("ReportPlugIn.exe.config"))
                {
                    plugInConfig.Load("ReportPlugIn.exe.config");
                    XmlNode appSettings = plugInConfig.SelectSingleNode("configuration//appSettings");
                    if (appSettings != null)
                    {
                        XmlNodeList settingList = appSettings.ChildNodes;
                        foreach (XmlNode setting in settingList)
                            if (setting.Name != "#comment" && CheckString(setting.Attributes["key"].Value, "SqlServerString"))
                            {
                                setting.Attributes["value"].Value = "Server=" + sqlServerName + ";Database=Dvision3;User ID=dvision;Password=YOUR_PASSWORD;";
                                break;
                            }
                    }
                    // The file is saved even when no setting matched.
                    plugInConfig.Save("ReportPlugIn.exe.config");
                }
                if (File.Exists("ReportCollectorService.exe.config"))
                {
                    XmlDocument serviceConfig = new XmlDocument();
                    serviceConfig.Load("ReportCollectorService.exe.config");
                    XmlNode appSettings = serviceConfig.SelectSingleNode("configuration//appSettings");
                    if (appSettings != null)
                    {
                        XmlNodeList settingList = appSettings.ChildNodes;
                        foreach (XmlNode setting in settingList)
                            if (setting.Name != "#comment" && CheckString(setting.Attributes["key"].Value, "SqlServerString"))
                            {
                                setting.Attributes["value"].Value = "Server=" + sqlServerName + ";Database=Dvision3;User ID=dvision;Password=YOUR_PASSWORD;";
                                break;
                            }
                    }
                    serviceConfig.Save("ReportCollectorService.exe.config");
                } 
            }


            // When the Collector table can be read, the database is taken as already in use, and
            // the script is not run.
            if (CheckDatabaseChanged(strConnection))
            {
                Console.Write("another application has changed the database;");
                return;
            }
            Program program = new Program();
            program.RunMakeDB(execString); 
        }
        /// <summary>
        /// Strips every double quote, then doubles trailing backslashes so the closing quote is not
        /// escaped: C:\dir\ (7 chars) trims to C:\dir (6), and one backslash becomes two, giving
        /// "C:\dir\\".
        /// </summary>
        private static string QuoteArgument(string value)
        {
            string stripped = value.Replace("\"", "");
            string trimmed = stripped.TrimEnd('\\');
            return "\"" + trimmed + new string('\\', (stripped.Length - trimmed.Length) * 2) + "\"";
        }
        /// <summary>
        /// 检查数据库是否已被其它应用改变
        /// </summary>
        private static bool CheckDatabaseChanged(string strConnection)
        {
            // Only a successful query that returns a table with columns yields true; any
            // exception, such as a missing table or an unreachable server, is printed and yields
            // false, so database creation goes ahead.
            bool change = false;
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select [CollectorID],[CollectorGroupID],[Name],[DeviceID],[PortID],[TimeInterval],[StartTime],[EndTime],[GetComm],[IfSetOID],[CollectorStatus],[CycleAmout] ");
            strSql.Append(" FROM Collector ");
            try
            {
                SqlService sqlService = new SqlService();
                sqlService.ConnectionString = strConnection;
                DataSet ds = sqlService.ExecuteSqlDataSet(strSql.ToString());
                if (ds.Tables[0].Columns.Count > 0)
                {
                    change = true;
                }
            }
            catch (System.Exception ex)
            {
                Console.Write(ex.Message + ex.StackTrace);
                change = false;
            }
            return change;
        }
        private static bool CheckString(string checkString, string compareClause)
        {
            bool result = false;
            // Case-insensitive substring test; an empty compareClause matches any string.
            if (checkString.ToLower().IndexOf(compareClause.ToLower()) >= 0)
            {
                result = true;
            }
            return result;
        }
      
        private  void RunMakeDB(string execString)
        {
            try
            { 
                string retStr = ExeCommand(execString);
                // Hides the quoted -P value before printing; the default command has no -P, so it
                // prints unchanged.
                Console.Write(Regex.Replace(execString, "-P\"[^\"]*\"", "-P\"****\"")); 
                Console.Write(retStr); 
                // IndexOf > 0 ignores a match at the very start, and "fail" is case-sensitive; the
                // "command failed:" text added for standard error contains it.
                if (retStr.IndexOf("失败") > 0 || retStr.IndexOf("fail") > 0)
                    Console.Write("Database creation failed!");
                else
                    Console.Write("Database creates successful!");
            }
            catch (Exception ex)
            {
                Console.Write(ex.Message);
            }
        }
        public static string ExeCommand(string commandText)
        {
            Process p = new Process();
            // The command is typed into cmd's standard input, followed by exit, so cmd ends and
            // ReadToEnd on its output can return.
            p.StartInfo.FileName = "cmd.exe";
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardInput = true;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.RedirectStandardError = true;
            p.StartInfo.CreateNoWindow = true;
            string strOutput = null;
            try
            {
                p.Start();
                // Standard error is read alongside, so neither pipe fills up and blocks the child.
                System.Threading.Tasks.Task<string> errorRead = p.StandardError.ReadToEndAsync();
                p.StandardInput.WriteLine(commandText);
                p.StandardInput.WriteLine("exit ");
                strOutput = p.StandardOutput.ReadToEnd();
                // What the command writes to standard error is a failure: it joins the output
                // behind "command failed:", so it is printed and checked with it.
                if (errorRead.Result.Length > 0)
                    strOutput += "command failed: " + errorRead.Result;
                // WaitForExit comes after the output has been read to its end.
                p.WaitForExit();
                p.Close();
            }
            catch (Exception e)
            {
                // If starting or reading the process throws, its message becomes the result, which
                // RunMakeDB prints and checks like normal output.
                strOutput = e.Message;
            }
            return strOutput;
        }

    }
}
