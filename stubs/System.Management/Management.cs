// Stand-in for Windows WMI (System.Management), which Mono does not implement.
// Only the members Amifeeder calls. The answers come from this machine:
// Win32_BIOS and Win32_BaseBoard from /sys/class/dmi/id (serial falls back to /etc/machine-id),
// Win32_Processor from /proc/cpuinfo, Win32_LogicalDisk.VolumeSerialNumber from /etc/machine-id,
// Win32_Process.CommandLine from /proc/PID/cmdline.
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
    public class ManagementBaseObject
    {
        internal Dictionary<string, object> Properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        // A property this machine has no value for is null, as in WMI.
        public object this[string propertyName]
        {
            // In this stub any name, even one the class does not define, gives null; WMI throws a
            // ManagementException for an unknown property name.
            get
            {
                object value;
                Properties.TryGetValue(propertyName, out value);
                return value;
            }
        }
    }

    public class ManagementObject : ManagementBaseObject
    {
        private readonly string path;

        internal ManagementObject()
        {
        }

        // The only object path used: win32_logicaldisk.deviceid="c:"
        public ManagementObject(string path)
        {
            this.path = path;
        }

        public void Get()
        {
            // This stub reads only the class prefix of the path and ignores the key, so any disk
            // id gets the same value; for other paths Get leaves the object empty instead of
            // binding to it as WMI does.
            if (path != null && path.StartsWith("win32_logicaldisk", StringComparison.OrdinalIgnoreCase))
            {
                // Taken from the machine id, not from a disk volume as in WMI.
                Properties["VolumeSerialNumber"] = MachineData.MachineId().Substring(0, 8).ToUpperInvariant();
            }
        }
    }

    public class ManagementClass : ManagementObject
    {
        private readonly string className;

        public ManagementClass(string className)
        {
            this.className = className;
        }

        public ManagementObjectCollection GetInstances()
        {
            ManagementObject instance = new ManagementObject();
            switch (className.ToLowerInvariant())
            {
                case "win32_bios":
                    instance.Properties["Manufacturer"] = MachineData.Dmi("bios_vendor");
                    instance.Properties["SerialNumber"] = MachineData.Dmi("product_serial") ?? MachineData.MachineId();
                    break;
                case "win32_processor":
                    Dictionary<string, string> cpu = MachineData.CpuInfo();
                    // A concatenation of /proc/cpuinfo fields, not the CPUID-based hexadecimal
                    // string that WMI gives.
                    instance.Properties["ProcessorId"] = MachineData.First(cpu, "vendor_id", "CPU implementer")
                        + MachineData.First(cpu, "cpu family", "CPU architecture")
                        + MachineData.First(cpu, "model", "CPU part")
                        + MachineData.First(cpu, "stepping", "CPU revision");
                    instance.Properties["Name"] = MachineData.First(cpu, "model name", "Hardware");
                    instance.Properties["Manufacturer"] = MachineData.First(cpu, "vendor_id", "CPU implementer");
                    instance.Properties["MaxClockSpeed"] = MachineData.MaxClockSpeed(cpu);
                    break;
                case "win32_baseboard":
                    instance.Properties["SerialNumber"] = MachineData.Dmi("board_serial");
                    break;
            }
            // This stub always returns exactly one instance, empty for any other class name; WMI
            // returns one per existing object and throws for an unknown class.
            List<ManagementBaseObject> instances = new List<ManagementBaseObject>();
            instances.Add(instance);
            return new ManagementObjectCollection(instances);
        }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        private readonly string query;

        public ManagementObjectSearcher(string query)
        {
            this.query = query;
        }

        // The only query used: SELECT CommandLine FROM Win32_Process WHERE ProcessId = <pid>
        public ManagementObjectCollection Get()
        {
            List<ManagementBaseObject> results = new List<ManagementBaseObject>();
            // The WQL query is not parsed: only the number after the last '=' is used, and the
            // selected columns are ignored.
            int index = query.LastIndexOf('=');
            int processId;
            if (query.IndexOf("Win32_Process", StringComparison.OrdinalIgnoreCase) >= 0 && index >= 0
                && int.TryParse(query.Substring(index + 1).Trim(), out processId))
            {
                string commandLine = MachineData.Read("/proc/" + processId + "/cmdline");
                if (commandLine != null)
                {
                    ManagementObject process = new ManagementObject();
                    // The arguments are joined with single spaces, without the quoting a Windows
                    // command line would keep.
                    process.Properties["CommandLine"] = commandLine.TrimEnd('\0').Replace('\0', ' ');
                    results.Add(process);
                }
            }
            return new ManagementObjectCollection(results);
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly List<ManagementBaseObject> items;

        internal ManagementObjectCollection(List<ManagementBaseObject> items)
        {
            this.items = items;
        }

        public ManagementObjectEnumerator GetEnumerator()
        {
            return new ManagementObjectEnumerator(items);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Dispose()
        {
        }

        public class ManagementObjectEnumerator : IEnumerator, IDisposable
        {
            private readonly List<ManagementBaseObject> items;
            private int position = -1;

            internal ManagementObjectEnumerator(List<ManagementBaseObject> items)
            {
                this.items = items;
            }

            public ManagementBaseObject Current
            {
                get { return items[position]; }
            }

            object IEnumerator.Current
            {
                get { return Current; }
            }

            public bool MoveNext()
            {
                position++;
                return position < items.Count;
            }

            public void Reset()
            {
                position = -1;
            }

            public void Dispose()
            {
            }
        }
    }

    internal static class MachineData
    {
        // Contents of a file, or null when it can't be read.
        internal static string Read(string path)
        {
            try
            {
                return File.ReadAllText(path);
            }
            catch (Exception)
            {
                return null;
            }
        }

        internal static string Dmi(string name)
        {
            string value = Read("/sys/class/dmi/id/" + name);
            if (value == null || value.Trim() == "")
            {
                return null;
            }
            return value.Trim();
        }

        internal static string MachineId()
        {
            return (Read("/etc/machine-id") ?? Read("/var/lib/dbus/machine-id") ?? "0000000000000000").Trim();
        }

        // Fields of the first processor in /proc/cpuinfo.
        internal static Dictionary<string, string> CpuInfo()
        {
            Dictionary<string, string> fields = new Dictionary<string, string>();
            string text = Read("/proc/cpuinfo") ?? "";
            foreach (string line in text.Split('\n'))
            {
                int colon = line.IndexOf(':');
                if (colon < 0)
                {
                    continue;
                }
                string key = line.Substring(0, colon).Trim();
                if (!fields.ContainsKey(key))
                {
                    fields.Add(key, line.Substring(colon + 1).Trim());
                }
            }
            return fields;
        }

        // The first of the (x86, ARM) field names that is present, or null.
        internal static string First(Dictionary<string, string> fields, string name, string otherName)
        {
            string value;
            if (fields.TryGetValue(name, out value) || fields.TryGetValue(otherName, out value))
            {
                return value;
            }
            return null;
        }

        // MHz, as WMI gives it.
        internal static object MaxClockSpeed(Dictionary<string, string> cpu)
        {
            string khz = Read("/sys/devices/system/cpu/cpu0/cpufreq/cpuinfo_max_freq");
            long value;
            if (khz != null && long.TryParse(khz.Trim(), out value))
            {
                return (uint)(value / 1000);
            }
            string mhz;
            double speed;
            if (cpu.TryGetValue("cpu MHz", out mhz) && double.TryParse(mhz, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out speed))
            {
                return (uint)speed;
            }
            return null;
        }
    }
}
