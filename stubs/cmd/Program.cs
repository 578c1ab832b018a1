// Stand-in for Windows' cmd.exe, which is not to be had here. It reads command lines from standard
// input until "exit" and runs each one, program first, the rest its arguments, printing its output,
// and its errors on standard error, as cmd does.
using System;
using System.Diagnostics;

namespace CmdStandIn
{
    static class Program
    {
        static int Main()
        {
            string line;
            int exitCode = 0;
            while ((line = Console.In.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0) continue;
                if (line.Equals("exit", StringComparison.OrdinalIgnoreCase)) break;
                int space = line.IndexOf(' ');
                ProcessStartInfo start = new ProcessStartInfo(space < 0 ? line : line.Substring(0, space), space < 0 ? "" : line.Substring(space + 1).Trim());
                start.UseShellExecute = false;
                start.RedirectStandardOutput = true;
                start.RedirectStandardError = true;
                try
                {
                    using (Process p = Process.Start(start))
                    {
                        p.ErrorDataReceived += (s, e) => { if (e.Data != null) Console.Error.WriteLine(e.Data); };
                        p.BeginErrorReadLine();
                        Console.Write(p.StandardOutput.ReadToEnd());
                        p.WaitForExit();
                        exitCode = p.ExitCode;
                    }
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("'" + start.FileName + "' is not recognized as an internal or external command: " + ex.Message);
                    exitCode = 1;
                }
            }
            return exitCode;
        }
    }
}
