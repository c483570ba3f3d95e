/*
 * Checks paths given for installation: whether a drive is ready, and whether a path holds
 * characters that Path.GetInvalidPathChars lists. A third method adds the separator that is
 * missing after a drive letter. The three methods are independent and keep no state.
 */
namespace WixBundleMain.Devices {
    using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
    using System;
    using System.IO;
    using System.Text.RegularExpressions;

    public static class HardDrives {
        public static bool CheckForAvailableDrive(Engine engine, string path) {
            try {
                // DriveInfo accepts a drive letter or a root such as D:\; anything it rejects
                // throws and yields false, as does a drive that is not ready, such as an empty
                // optical drive.
                DriveInfo info = new DriveInfo(path);
                if(info.IsReady == false) {
                    return false;
                }

                return true;
            }
            catch(Exception) {
            }
            return false;
        }

        public static bool HasIllegalCharacters(string path) {
            try {
                string regexSearch = new string(Path.GetInvalidPathChars());
                regexSearch = "[" + regexSearch + "]";
                Regex r = new Regex(regexSearch);
                if(r.IsMatch(path)) {
                    return true;
                }
            }
            catch(ArgumentNullException) {
                // Regex.IsMatch throws ArgumentNullException for a null path, and that case is
                // reported as illegal.
                return true;
            }

            return false;
        }

        public static string FixPathCLRChallenges(string path) {
            path = path.Replace("/", Path.DirectorySeparatorChar.ToString());

            // Handle the special case of volume labels (C:).
            if(Path.IsPathRooted(path) == false) {
                return path;
            }

            // Only drives present on the machine are fixed. With drive C present, C:foo becomes
            // C:\foo and C: becomes C:\, while C:\foo, or a path on a drive that is not present,
            // is returned unchanged.
            foreach(DriveInfo instance in DriveInfo.GetDrives()) {
                string driveName = instance.Name.Split(Path.VolumeSeparatorChar)[0];
                string pathBase = path.Split(Path.VolumeSeparatorChar)[0];
                if(driveName.Equals(pathBase, StringComparison.OrdinalIgnoreCase)) {
                    if(path.Length > pathBase.Length + 1) {
                        if(path[pathBase.Length + 1] != Path.DirectorySeparatorChar) {
                            return pathBase + Path.VolumeSeparatorChar + Path.DirectorySeparatorChar + path.Substring(pathBase.Length + 1);
                        }
                    }
                    else if(path[pathBase.Length] != Path.DirectorySeparatorChar) {
                        return pathBase + Path.VolumeSeparatorChar + Path.DirectorySeparatorChar;
                    }
                }
            }

            return path;
        }
    }
}
