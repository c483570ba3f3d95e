/*
 * Sums the Capacity of every Win32_PhysicalMemory module and returns the total in gibibytes, so
 * two 8 GiB modules give 16.0.
 */
namespace WixBundleMain.Devices {
    using System;
    using System.Management;

    public static class Memory {
        public static double GetTotalPhysicalMemory() {
            double totalMemoryInGigaBytes = 0;
            try {
                // Any WMI or cast failure is swallowed, and the total gathered so far is returned,
                // or 0 when the query fails outright.
                using(ManagementObjectSearcher search = new ManagementObjectSearcher(@"root\CIMV2", "SELECT * FROM Win32_PhysicalMemory")) {
                    foreach(var item in search.Get()) {
                        ulong totalMemoryInBytes = (ulong)((ManagementObject)item).GetPropertyValue("Capacity");
                        // Floating-point division keeps fractional sizes, so a 1.5 GB module
                        // adds 1.5 and a 512 MB module adds 0.5.
                        totalMemoryInGigaBytes += totalMemoryInBytes / 1024.0 / 1024 / 1024;
                    }
                }
            }
            catch(Exception) {
            }

            return totalMemoryInGigaBytes;
        }
    }
}
