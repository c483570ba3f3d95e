namespace WixBundleUI
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

    /// <summary>
    /// Registers the bundle with the Windows task scheduler (schtasks.exe) to start again at the next log on, so
    /// that setup goes on after the restart the user chose; and removes that task again.
    /// </summary>
    public static class WinTaskScheduler
    {
        public static void AddRestartTask(BundleMain bundle)
        {
            Engine engine = bundle.engine;
            // The task is named after the bundle and runs its original source. Without both there
            // is nothing to register.
            if (!engine.StringVariables.Contains("WixBundleName") || !engine.StringVariables.Contains("WixBundleOriginalSource"))
            {
                engine.Log(LogLevel.Standard, "Restart task: the bundle name or source is not known. No task is added.");
                return;
            }

            // The path sits inside the quoted /TR value, so its own quotes are escaped as \". This
            // keeps a path with spaces as one command.
            string command = "\\\"" + engine.StringVariables["WixBundleOriginalSource"] + "\\\"";
            // /F replaces a task of the same name. /RL HIGHEST runs the task with the user's
            // highest privileges at each log on.
            RunSchtasks(engine, string.Format(CultureInfo.InvariantCulture, "/Create /F /SC ONLOGON /RL HIGHEST /TN \"{0}\" /TR \"{1}\"", new object[] { engine.StringVariables["WixBundleName"], command }));
        }

        public static void RemoveRestartTask(BundleMain bundle)
        {
            Engine engine = bundle.engine;
            if (!engine.StringVariables.Contains("WixBundleName"))
            {
                return;
            }

            // The task is deleted by bundle name, so only a task added under that same name is
            // removed.
            RunSchtasks(engine, string.Format(CultureInfo.InvariantCulture, "/Delete /F /TN \"{0}\"", new object[] { engine.StringVariables["WixBundleName"] }));
        }

        private static void RunSchtasks(Engine engine, string arguments)
        {
            try
            {
                ProcessStartInfo info = new ProcessStartInfo("schtasks.exe", arguments);
                info.UseShellExecute = false;
                info.CreateNoWindow = true;
                using (Process process = Process.Start(info))
                {
                    // A failing exit code is only logged; the caller never learns of it.
                    process.WaitForExit();
                    engine.Log(LogLevel.Standard, string.Format(CultureInfo.CurrentCulture, "Restart task: schtasks {0} returned {1}.", new object[] { arguments, process.ExitCode }));
                }
            }
            catch (Win32Exception ex)
            {
                // Only a failure to start schtasks.exe is caught here; other exceptions reach the
                // caller.
                engine.Log(LogLevel.Error, string.Format(CultureInfo.CurrentCulture, "Restart task: schtasks {0} failed: {1}", new object[] { arguments, ex.Message }));
            }
        }
    }
}
