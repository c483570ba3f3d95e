/*
 * Decides whether the bundle may go on to install by combining the machine's DisableMSI policy
 * value with the engine's Privileged variable. CanUserRunInstaller calls IsPrivileged to read that
 * variable, logs a numbered info tag for each outcome and returns Continue or HaltInstaller.
 */
namespace WixBundleMain.Devices {
    using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
    using System;
    using System.Globalization;

    public static class Elevation {
        /// <summary>
        /// A missing Privileged variable counts as privileged, and any nonzero value, not only 1,
        /// means the process can elevate.
        /// </summary>
        public static bool IsPrivileged(Engine engine) {
            if(engine.NumericVariables.Contains("Privileged") == false)
            {
                engine.Log(LogLevel.Verbose, "Could not detect the elevation information. The bundle will continue and try to install.");
                return true;
            }

            long isElevated = engine.NumericVariables["Privileged"];
            if(isElevated != 0) {
                engine.Log(LogLevel.Verbose, string.Format(CultureInfo.CurrentCulture, "Process can run elevated. Privileged : {0}", isElevated));
                return true;
            }
            else {
                engine.Log(LogLevel.Verbose, string.Format(CultureInfo.CurrentCulture, "Process cannot elevate. Privileged : {0}", isElevated));
                return false;
            }
        }

        public static ElevationResult CanUserRunInstaller(Engine engine) {
            try {
                // The registry read comes first, so an exception there skips IsPrivileged and its
                // logging and goes straight to the tag 6 path.
                int disabledValue = Registry.GetInteger(@"SOFTWARE\Policies\Microsoft\Windows\Installer", "DisableMSI");
                bool isElevated = IsPrivileged(engine);

                if(disabledValue == int.MinValue) {
                    // Registry key not found.
                    disabledValue = 0;
                }

                // Always disable.
                if(disabledValue == 2) {
                    engine.Log(LogLevel.Verbose, "Installer rights : The Windows Installer is disabled. Info tag: 1");
                    return ElevationResult.HaltInstaller;
                }

                // Check if enabled and user is not able to elevate.
                if(disabledValue == 0) {
                    // Values 0 and 1 give the same result: continue when privileged and halt when
                    // not; only the log tag differs.
                    if(isElevated) {
                        engine.Log(LogLevel.Verbose, "Installer rights : The Windows Installer is enabled and the user can elevate. Info tag: 2");
                        return ElevationResult.Continue;
                    }
                    else {
                        engine.Log(LogLevel.Verbose, "Installer rights : The Windows Installer is enabled but the user can cannot elevate. Info tag: 3");
                        return ElevationResult.HaltInstaller;
                    }
                }

                // User has to try and elevate before the installer can start.
                if(disabledValue == 1) {
                    // Example: DisableMSI 1 with Privileged 0 halts with tag 4, and with
                    // Privileged 1 it continues with tag 5.
                    if(isElevated == false) {
                        engine.Log(LogLevel.Verbose, "Installer rights : The Windows Installer is enabled but the user can cannot elevate. Info tag: 4");
                        return ElevationResult.HaltInstaller;
                    }
                    else {
                        engine.Log(LogLevel.Verbose, "Installer rights : The Windows Installer is enabled and the user can elevate. Info tag: 5");
                        return ElevationResult.Continue;
                    }
                }
            }
            catch(Exception e) {
                engine.Log(LogLevel.Verbose, string.Format(CultureInfo.CurrentCulture, "Error in 'CanUserRunInstaller' : {0}", e.Message));
            }

            // Reached for DisableMSI values other than 0, 1 or 2, such as 3, and after any
            // exception, so rights that cannot be determined let the install continue.
            engine.Log(LogLevel.Verbose, "6 Installer rights : Could not detect the installer rights, will continue. Info tag: 6");
            return ElevationResult.Continue;
        }
    }
}
