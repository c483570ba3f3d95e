// Stand-in for WMI (System.Management), which Mono does not implement: the members part 004 calls
// (ManagementObjectSearcher with its query, Get, the collection's enumerator, property reads), answering the three WMI
// classes it queries from this machine: Win32_Processor (NumberOfCores, per physical package of /proc/cpuinfo),
// Win32_PhysicalMemory (Capacity: MemTotal of /proc/meminfo as one module) and Win32_VideoController (display devices of
// /sys/class/drm: AdapterCompatibility, Caption, DriverVersion). Other classes give no objects.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ObjectQuery
    {
        public ObjectQuery(string query)
        {
            this.QueryString = query;
        }

        public string QueryString { get; private set; }
    }

    public class WqlObjectQuery : ObjectQuery
    {
        public WqlObjectQuery(string query)
            : base(query)
        {
        }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        private readonly ObjectQuery query;

        public ManagementObjectSearcher(string queryString)
            : this(new ObjectQuery(queryString))
        {
        }

        /// <summary>
        /// The scope is ignored: any namespace is answered from this machine.
        /// </summary>
        public ManagementObjectSearcher(string scope, string queryString)
            : this(new ObjectQuery(queryString))
        {
        }

        public ManagementObjectSearcher(ObjectQuery query)
        {
            this.query = query;
        }

        public ManagementObjectCollection Get()
        {
            // Only the class after FROM counts; WHERE conditions and the selected property list
            // are ignored, unlike WMI.
            Match from = Regex.Match(this.query.QueryString, @"\bfrom\s+(\w+)", RegexOptions.IgnoreCase);
            switch (from.Success ? from.Groups[1].Value.ToUpperInvariant() : string.Empty)
            {
                case "WIN32_PROCESSOR":
                    return new ManagementObjectCollection(Machine.Processors());
                case "WIN32_PHYSICALMEMORY":
                    return new ManagementObjectCollection(Machine.Memory());
                case "WIN32_VIDEOCONTROLLER":
                    return new ManagementObjectCollection(Machine.VideoControllers());
                // WMI throws a ManagementException for an invalid class; here it gives an empty
                // collection.
                default:
                    return new ManagementObjectCollection(new List<ManagementObject>());
            }
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly List<ManagementObject> objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            this.objects = objects;
        }

        public int Count
        {
            get { return this.objects.Count; }
        }

        public ManagementObjectEnumerator GetEnumerator()
        {
            return new ManagementObjectEnumerator(this.objects);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public void Dispose()
        {
        }

        public class ManagementObjectEnumerator : IEnumerator, IDisposable
        {
            private readonly List<ManagementObject> objects;
            private int index = -1;

            internal ManagementObjectEnumerator(List<ManagementObject> objects)
            {
                this.objects = objects;
            }

            public ManagementBaseObject Current
            {
                get { return this.objects[this.index]; }
            }

            object IEnumerator.Current
            {
                get { return this.Current; }
            }

            public bool MoveNext()
            {
                return ++this.index < this.objects.Count;
            }

            public void Reset()
            {
                this.index = -1;
            }

            public void Dispose()
            {
            }
        }
    }

    public class ManagementBaseObject
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public object this[string propertyName]
        {
            get { return this.GetPropertyValue(propertyName); }
            internal set { this.properties[propertyName] = value; }
        }

        public object GetPropertyValue(string propertyName)
        {
            object value;
            if (!this.properties.TryGetValue(propertyName, out value))
            {
                throw new ManagementException("Not found");
            }

            return value;
        }
    }

    public class ManagementObject : ManagementBaseObject
    {
    }

    public class ManagementException : SystemException
    {
        public ManagementException(string message)
            : base(message)
        {
        }
    }

    /// <summary>Reads this machine's /proc and /sys.</summary>
    internal static class Machine
    {
        internal static List<ManagementObject> Processors()
        {
            // One object per physical package; "cpu cores" is the number of cores in it. Without package lines (as on
            // many virtual or Arm machines) all listed processors count as one package.
            Dictionary<string, uint> packages = new Dictionary<string, uint>();
            string package = "0";
            uint listed = 0;
            foreach (string line in ReadLines("/proc/cpuinfo"))
            {
                string[] pair = line.Split(new[] { ':' }, 2);
                string key = pair[0].Trim();
                string value = (pair.Length > 1) ? pair[1].Trim() : string.Empty;
                uint number;
                if (key == "processor")
                {
                    listed++;
                }
                else if (key == "physical id")
                {
                    package = value;
                }
                else if ((key == "cpu cores") && uint.TryParse(value, out number))
                {
                    packages[package] = number;
                }
            }

            if ((packages.Count == 0) && (listed > 0))
            {
                packages["0"] = listed;
            }

            return packages.Values.Select(cores => Make("NumberOfCores", cores)).ToList();
        }

        internal static List<ManagementObject> Memory()
        {
            foreach (string line in ReadLines("/proc/meminfo"))
            {
                Match total = Regex.Match(line, @"^MemTotal:\s*(\d+)\s*kB");
                if (total.Success)
                {
                    return new List<ManagementObject> { Make("Capacity", ulong.Parse(total.Groups[1].Value) * 1024UL) };
                }
            }

            return new List<ManagementObject>();
        }

        internal static List<ManagementObject> VideoControllers()
        {
            List<ManagementObject> controllers = new List<ManagementObject>();
            if (!Directory.Exists("/sys/class/drm"))
            {
                return controllers;
            }

            foreach (string card in Directory.GetDirectories("/sys/class/drm", "card*").Where(c => Regex.IsMatch(Path.GetFileName(c), @"^card\d+$")).OrderBy(c => c))
            {
                // The device's uevent names its driver and PCI vendor:device ids.
                Dictionary<string, string> uevent = ReadLines(Path.Combine(card, "device/uevent")).Select(l => l.Split(new[] { '=' }, 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1]);
                string driver = uevent.ContainsKey("DRIVER") ? uevent["DRIVER"] : string.Empty;
                string pciId = uevent.ContainsKey("PCI_ID") ? uevent["PCI_ID"] : string.Empty;
                string vendor = pciId.Split(':')[0].ToUpperInvariant();
                ManagementObject controller = new ManagementObject();
                controller["AdapterCompatibility"] = (vendor == "10DE") ? "NVIDIA" : (vendor == "1002") ? "Advanced Micro Devices, Inc." : (vendor == "8086") ? "Intel Corporation" : vendor;
                // WMI gives the adapter's name here; this stub gives the driver and PCI ids.
                controller["Caption"] = (driver + " " + pciId).Trim();
                controller["DriverVersion"] = string.IsNullOrEmpty(driver) ? string.Empty : ReadText("/sys/module/" + driver + "/version");
                // Always null here, where WMI gives a date string.
                controller["DriverDate"] = null;
                controllers.Add(controller);
            }

            return controllers;
        }

        private static ManagementObject Make(string property, object value)
        {
            ManagementObject item = new ManagementObject();
            item[property] = value;
            return item;
        }

        private static IEnumerable<string> ReadLines(string path)
        {
            return File.Exists(path) ? File.ReadAllLines(path) : new string[0];
        }

        private static string ReadText(string path)
        {
            return File.Exists(path) ? File.ReadAllText(path).Trim() : string.Empty;
        }
    }
}
