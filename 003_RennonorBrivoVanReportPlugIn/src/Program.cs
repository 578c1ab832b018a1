/*
 * Starts a Windows Forms program that opens one window chosen by the first command-line argument,
 * or a default form when there are no arguments. Main takes the text after the argument's last "/"
 * and compares it, ignoring case, to the names of EnumCommandArgs members through CheckFirstArg,
 * then runs the first matching form until it closes. The ScheduleConfig command also needs a path
 * and a parameter, which are copied onto the schedule form before it runs. Any exception escaping
 * a form is written to the event log instead of being rethrown.
 */
using System;
using System.Windows.Forms;
using Rennonor.BrivoVan.ReportPlugInManagement.Event;
using Rennonor.BrivoVan.ReportPlugInManagement.Tools;

namespace Rennonor.BrivoVan.ReportPlugIn
{
    static class Program
    {
        /// <summary>
        /// 應用程式的主要進入點。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // These two calls must come before any window is created, because
            // SetCompatibleTextRenderingDefault throws once a form already exists.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Console.WriteLine(args.Length);
            try
            {
                if (args.Length > 0)
                {
                    Console.WriteLine(args.Length);
                    // Branches are tried in order, and only the first argument picks one.
                    // Application.Run blocks until that form closes, then Main returns. Arguments
                    // after the first are ignored except by ScheduleConfig.
                    if (CheckFirstArg(args, EnumCommandArgs.CollectorConfig))
                    {
                        Config.CollectorConfig collectorConfig = new Config.CollectorConfig();
                        Application.Run(collectorConfig);
                    }
                    else if (CheckFirstArg(args, EnumCommandArgs.StartupCollector))
                    {
                        Run.StartupCollector startupCollector = new Run.StartupCollector();
                        Application.Run(startupCollector);
                    }
                    else if (CheckFirstArg(args, EnumCommandArgs.CollectorReport))
                    {
                        Report.CollectorReport collectorReport = new Report.CollectorReport();
                        Application.Run(collectorReport);
                    }
                    else if (CheckFirstArg(args, EnumCommandArgs.ScheduleManage))
                    {
                        Schedule.ScheduleList scheduleList = new Schedule.ScheduleList();
                        Application.Run(scheduleList);
                    }
                    else if (CheckFirstArg(args, EnumCommandArgs.CPUUtilization))
                    {
                        Template.CPUUtilization cpuUtilization = new Template.CPUUtilization();
                        Application.Run(cpuUtilization);
                    }
                    else if (CheckFirstArg(args, EnumCommandArgs.MemoryUtilization))
                    {
                        Template.MemoryUtilization memoryUtilization = new Template.MemoryUtilization();
                        Application.Run(memoryUtilization);
                    }
                    else if (CheckFirstArg(args, EnumCommandArgs.PortUtilization))
                    {
                        Template.PortUtilization portUtilization = new Template.PortUtilization();
                        Application.Run(portUtilization);
                    }
                    else if (CheckFirstArg(args, EnumCommandArgs.ScheduleConfig))
                    {
                        // With fewer than three arguments, this command opens no window and writes
                        // no message.
                        if (args.Length >= 3)
                        {
                            String AppPath = args[1];
                            String AppPara = args[2];
                            // The name keeps the original case, unlike the comparison.
                            // "tools/BrivoVanScheduleBatch" gives "BrivoVanScheduleBatch", and a
                            // path with no "/" is used whole because LastIndexOf returns -1.
                            String AppName = AppPath.Substring(AppPath.LastIndexOf("/") + 1);                            
                            // The path argument is matched the same way as the first argument.
                            // Anything other than BrivoVanScheduleBatch after its last "/" opens
                            // nothing.
                            if (CheckArgs(args[1], EnumCommandArgs.BrivoVanScheduleBatch))
                            {
                                // The task type, name, path and parameter are set before Run, so
                                // they are in place when the form is shown.
                                Config.ScheduleConfig1 scheduleConfig = new Config.ScheduleConfig1();
                                scheduleConfig.TaskType = EnumTaskType.BrivoVanScheduleBatch;
                                scheduleConfig.ApplicationName = AppName;
                                scheduleConfig.ApplicationPath = AppPath;
                                scheduleConfig.ApplicationPara = AppPara;
                                Application.Run(scheduleConfig);
                            }
                        }
                    }
                    else if (CheckFirstArg(args, EnumCommandArgs.Inventory))
                    {
                        Report.DeviceReport deviceReport = new Report.DeviceReport();
                        Application.Run(deviceReport);
                    }
                    else
                    {
                        // Reached only when the first argument matches no command name, so no
                        // window opens.
                        Console.Write("Error command argument");
                    }
                }
                else
                {
                    Application.Run(new Form1());
                }
            }
            catch (Exception e)
            {
                // Any exception from a window, including one thrown after it was shown, ends the
                // process. Only the message and stack trace go to the event log, at Information
                // severity.
                EventManage.WriteLog(EnumEventType.Runtime, EnumEventSeverity.Information, "Rennonor.BrivoVan.ReportPlugIn.Program.Main()", e.Message + e.StackTrace);
            }
        }
        /// <summary>
        /// Requires args to have at least one element, which Main checks first. For "x/Inventory",
        /// LastIndexOf gives 1, so the substring from 2 is "INVENTORY", which equals the
        /// upper-cased enum name. Renaming an enum member therefore changes the accepted command.
        /// </summary>
        private static Boolean CheckFirstArg(String[] args, EnumCommandArgs enumCommandArgs)
        {
            return args[0].ToUpper().Substring(args[0].LastIndexOf("/") + 1).Equals(enumCommandArgs.ToString().ToUpper());
        }
        private static Boolean CheckArgs(String arg, EnumCommandArgs enumCommandArgs)
        {
            // Uses the same matching rule as CheckFirstArg, applied to a single string.
            return arg.ToUpper().Substring(arg.LastIndexOf("/") + 1).Equals(enumCommandArgs.ToString().ToUpper());
        }
    }
}
