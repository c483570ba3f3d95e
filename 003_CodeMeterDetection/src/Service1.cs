using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceProcess;

namespace CodeMeterDetection
{
    /// <summary>
    /// The service that Program.Main runs: on start it looks for the CodeMeter licensing runtime
    /// (its daemon running, or its installation present) and records what it found in the
    /// service's event log; on stop it records that it stopped.
    /// </summary>
    public class Service1 : ServiceBase
    {
        // The runtime's daemon: CodeMeter.exe on Windows, CodeMeterLin on Linux.
        private static readonly string[] DaemonNames = { "CodeMeter", "CodeMeterLin" };

        public Service1()
        {
            ServiceName = "CodeMeterDetection";
        }

        protected override void OnStart(string[] args)
        {
            // Detection runs once, at start, and is not repeated while the service runs.
            EventLog.WriteEntry(Detect());
        }

        protected override void OnStop()
        {
            EventLog.WriteEntry("CodeMeterDetection stopped.");
        }

        /// <summary>What was found of the CodeMeter runtime, as one line for the log.</summary>
        public static string Detect()
        {
            // A running daemon is reported before any installation path is checked.
            Process running = Process.GetProcesses().FirstOrDefault(p => IsDaemon(p));
            if (running != null)
                return "CodeMeter runtime found: its daemon " + running.ProcessName + " is running (pid " + running.Id + ").";

            // The first existing path wins, in the order InstallPaths lists them.
            string installed = InstallPaths().FirstOrDefault(p => File.Exists(p) || Directory.Exists(p));
            if (installed != null)
                return "CodeMeter runtime found: installed at " + installed + ", its daemon is not running.";

            return "CodeMeter runtime not found: no daemon running and no installation present.";
        }

        private static bool IsDaemon(Process p)
        {
            // Names are compared without regard to case.
            try { return DaemonNames.Contains(p.ProcessName, StringComparer.OrdinalIgnoreCase); }
            catch (InvalidOperationException) { return false; }   // the process has exited
        }

        private static string[] InstallPaths()
        {
            string programFiles = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            string programFilesX86 = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);
            // Where a special folder is not defined on the platform, GetFolderPath gives an empty
            // string and the combined path is relative. The filter drops such paths so that they
            // are not looked up against the working directory.
            return new[]
            {
                Path.Combine(programFiles, "CodeMeter", "Runtime", "bin", "CodeMeter.exe"),
                Path.Combine(programFilesX86, "CodeMeter", "Runtime", "bin", "CodeMeter.exe"),
                "/usr/sbin/CodeMeterLin",
                "/usr/bin/CodeMeterLin",
            }.Where(p => Path.IsPathRooted(p)).ToArray();
        }
    }
}
