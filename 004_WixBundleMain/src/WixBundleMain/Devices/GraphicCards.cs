/*
 * Reads the Win32_VideoController WMI instances to describe the display adapters and to detect
 * NVIDIA hardware from the AdapterCompatibility text. NvidiaGetDriverVersion walks the adapters
 * and appends the caption, driver version and driver date of each to one summary string. It stops
 * at the first adapter handled as NVIDIA and returns true, with a major and a minor number derived
 * from that adapter's driver version. NvidiaCardCount runs its own query and only counts matching
 * adapters; the two methods share no state.
 */
namespace WixBundleMain.Devices {
    using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
    using System;
    using System.Globalization;
    using System.Management;
    using System.Text;

    public static class GraphicCards {
        // ====================================================================
        #region Methods

        /// <summary>
        /// Collects the graphics card and driver information and parses the driver version of a NVIDIA card.
        /// </summary>
        /// <returns>Returns true if a NVIDIA card was found.</returns>
        public static bool NvidiaGetDriverVersion( out string versionString,  out int major, out int minor ) {
            // versionString ends as the summary, a parse or error message, or this default text,
            // and major and minor stay 0 unless an NVIDIA version is decoded.
            versionString = string.Empty;
            major = 0;
            minor = 0;
            versionString = "Could not get the graphics information.";

            bool isNvidia = false;

            try {
                
                var b = new StringBuilder();
                //Lets create a query to our local host to extract video controller settings - we can check the version in here
                using(var searcher = new ManagementObjectSearcher("select * from Win32_VideoController")) {
                    using(var coll = searcher.Get())
                    {
                        foreach(var soh in coll) {
                            var manObj = (ManagementObject)soh;

                            var compat = manObj["AdapterCompatibility"] as string;
                            if(!string.IsNullOrEmpty(compat)) {
                                //Now we iteratively check the compatibility string - if we get something about NVIDIA - then we know that this is infact a NVIDIA driver.
                                if(!isNvidia) {
                                    // isNvidia is never reset, so once one adapter matches, every
                                    // later adapter that has a driver version goes through the
                                    // NVIDIA branch too.
                                    isNvidia = compat.ToUpperInvariant().Contains("NVIDIA");
                                }

                                string name = manObj["Caption"] as string;
                                if(string.IsNullOrEmpty(name)) {
                                    name = "Card name cannot be found.";
                                }

                                var year = DateTime.MinValue.Year;
                                var month = DateTime.MinValue.Month;
                                var day = DateTime.MinValue.Day;
                                var driverDate = manObj["DriverDate"] as string;
                                if(!string.IsNullOrEmpty(driverDate)) {
                                    // The first eight characters of the WMI datetime are read as
                                    // yyyyMMdd, so 20201110000000.000000-000 gives 2020, 11 and
                                    // 10. A part that TryParse rejects becomes 0, and a string
                                    // shorter than eight characters throws from Substring into the
                                    // outer catch.
                                    int.TryParse(driverDate.Substring(0, 4), out year);
                                    int.TryParse(driverDate.Substring(4, 2), out month);
                                    int.TryParse(driverDate.Substring(6, 2), out day);
                                }

                                var release = DateTime.MinValue;
                                try {
                                    // An impossible date such as month 0 or 31 February throws
                                    // here, and DateTime.MinValue is used instead, which the
                                    // summary then prints as the release date.
                                    release = new DateTime(year, month, day);
                                }
                                catch(ArgumentOutOfRangeException) {
                                    // the release date information is broken, or damaged in the first place, so we wont care about it anymore.
                                    release = DateTime.MinValue;
                                }

                                //Lets extract the driver version number; 
                                string ver = manObj["DriverVersion"] as string;

                                //Make sure this isn't empty too
                                if(!string.IsNullOrEmpty(ver)) {
                                    string verString = ver;
                                    if(isNvidia) {
                                        try {
                                            string[] vernum = ver.Split('.');

                                            // A version with fewer than four dot-separated parts
                                            // skips this adapter entirely: nothing is appended and
                                            // the loop moves on to the next adapter.
                                            if(vernum.Length < 4) {
                                                continue;
                                            }

                                            // Worked example: 27.21.14.5671 gives far 14 and
                                            // minorfar 5671, so major = 100 * 4 + 56 = 456 and
                                            // minor = 71; only the last digit of the third part
                                            // counts.
                                            int far = 0;
                                            int minorfar = 0;
                                            Int32.TryParse(vernum[2], out far);
                                            Int32.TryParse(vernum[3], out minorfar);

                                            /*
                                             * NVIDIA display drivers are broken down as Major Minor - BUILD NUMBER
                                             * 
                                             * Their build number is stored in the 'third' and 'fourth' slots - for example
                                             * #.#.[THIS].[AND THIS]
                                             * 
                                             */

                                            major = 100 * (far % 10) + minorfar / 100;
                                            minor = minorfar % 100;

                                            // D2 pads the minor part, so minor 5 prints as 05; for
                                            // the example above verString becomes
                                            // 27.21.14.5671/456.71.
                                            string v = string.Format(CultureInfo.CurrentCulture, "{0}.{1}", major, minor.ToString("D2", CultureInfo.CurrentCulture));
                                            if(!string.IsNullOrEmpty(v)) {
                                                verString = verString + "/" + v;
                                            }

                                            if(b.Length > 0) {
                                                b.Append(" - ");
                                            }

                                            // Earlier non-NVIDIA adapters are already in the
                                            // builder, so the summary lists them before this
                                            // adapter, separated by a dash.
                                            b.AppendFormat("{0:30} version {1}, released {2:D}", name, verString, release);
                                            versionString = b.ToString();
                                        }
                                        catch(Exception e) {
                                            versionString = string.Format(CultureInfo.CurrentCulture, "Found NVIDIA, but could not parse the version information. '{0}'", e.Message);
                                        }

                                        // Returns true even when the inner catch has replaced the
                                        // summary with a parse message.
                                        return true;
                                    }

                                    if(string.IsNullOrEmpty(name)) {
                                        name = "Cannot get the card name.";
                                    }

                                    if(string.IsNullOrEmpty(verString)) {
                                        verString = "Cannot get the version information.";
                                    }

                                    if(b.Length > 0) {
                                        b.Append(" - ");
                                    }

                                    // Non-NVIDIA adapters are only appended; adapters with empty
                                    // AdapterCompatibility or an empty DriverVersion are left out
                                    // of the summary.
                                    b.AppendFormat("{0:30} version {1}, released {2:D}", name, verString, release);
                                }
                            }
                        }
                    }
                }

                // With no NVIDIA match the summary replaces the default text, and it is empty when
                // no adapter qualified.
                versionString = b.ToString();
            }
            catch(Exception e) {
                versionString = string.Format(CultureInfo.CurrentCulture, "Error detecting the graphics card and driver : '{0}'", e.Message);
            }
                // false covers both the case of no NVIDIA adapter and any exception outside the
                // per-adapter parse.
                return false;
        }


        public static int NvidiaCardCount() {
            int amountOfNvidiaCards = 0;
            // Unlike NvidiaGetDriverVersion, this method has no try block, so a WMI failure
            // reaches the caller as an exception.
            using(var searcher = new ManagementObjectSearcher(new WqlObjectQuery("SELECT AdapterCompatibility FROM Win32_VideoController"))) {
                foreach(ManagementObject obj in searcher.Get()) {
                    var driverInfo = obj["AdapterCompatibility"] as string;
                    if(!string.IsNullOrEmpty(driverInfo) && driverInfo.ToUpperInvariant().Contains("NVIDIA") ) {
                        amountOfNvidiaCards += 1;
                    }
                }
            }

            return amountOfNvidiaCards;
        }
        #endregion
    }
}
