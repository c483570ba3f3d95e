namespace WixBundleMain.Devices {
    using Microsoft.Win32;

    /// <summary>
    /// Reads values under HKEY_LOCAL_MACHINE.
    /// </summary>
    public static class Registry {
        /// <summary>
        /// Gets a value as text; null when the key or the value is missing. An empty value name reads the key's
        /// default value.
        /// </summary>
        public static string GetString(string key, string valueName) {
            using(RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(key)) {
                if(regKey == null) {
                    return null;
                }

                object value = regKey.GetValue(valueName);
                return (value == null) ? null : value.ToString();
            }
        }

        /// <summary>
        /// Gets a DWORD value; int.MinValue when the key or the value is missing or is not a number.
        /// </summary>
        public static int GetInteger(string key, string valueName) {
            using(RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(key)) {
                if(regKey == null) {
                    return int.MinValue;
                }

                object value = regKey.GetValue(valueName);
                // A DWORD arrives as int. Other types go through their text: a string "42" gives
                // 42, and a QWORD counts only when it fits in an int.
                if(value is int) {
                    return (int)value;
                }

                int result;
                if((value != null) && int.TryParse(value.ToString(), out result)) {
                    return result;
                }

                // int.MinValue marks a missing or unreadable value, so a stored value of
                // int.MinValue cannot be told apart from one.
                return int.MinValue;
            }
        }
    }
}
