/*
 * Adds NumberOfCores over every Win32_Processor instance, so two 8-core sockets give 16; a WMI
 * failure is swallowed, and the sum gathered before it is returned, or 0 if there is none.
 */
namespace WixBundleMain.Devices {
    using System;
    using System.Management;

    public static class CPU {
        public static int GetTotalNumberCores() {
            uint totalNumberOfCores = 0;
            try {
                using(ManagementObjectSearcher search = new ManagementObjectSearcher(@"root\CIMV2", "SELECT * FROM Win32_Processor")) {
                    foreach(var item in search.Get()) {
                        totalNumberOfCores += (uint)item.GetPropertyValue("NumberOfCores");
                    }
                }
            }
            catch(Exception) {
            }

            return int.Parse(totalNumberOfCores.ToString());
        }
    }
}
