// Stands in for Windows' WMI (System.Management), which Mono does not implement: only what
// UserReg calls, answered from this machine's /etc/machine-id and /proc/cpuinfo.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace System.Management
{
    public class ManagementObject
    {
        private readonly string path;
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public ManagementObject(string path)
        {
            this.path = path;
        }

        internal ManagementObject(string name, object value)
        {
            properties[name] = value;
        }

        public object this[string propertyName]
        {
            get { return properties[propertyName]; }
        }

        public void Get()
        {
            // This stub answers only this one path and takes VolumeSerialNumber from
            // /etc/machine-id, not from a drive, unlike WMI, which queries whatever object the
            // path names.
            if (!string.Equals(path, "win32_logicaldisk.deviceid=\"c:\"", StringComparison.OrdinalIgnoreCase))
            {
                throw new NotSupportedException("This stand-in knows only win32_logicaldisk.deviceid=\"c:\".");
            }
            properties["VolumeSerialNumber"] = File.ReadAllText("/etc/machine-id").Trim().ToUpperInvariant();
        }

        public object GetPropertyValue(string propertyName)
        {
            return this[propertyName];
        }
    }

    public class ManagementClass
    {
        // The fields of /proc/cpuinfo that name a processor's make and model, on Arm and on x86.
        private static readonly string[] IdentifyingFields =
        {
            "CPU implementer", "CPU variant", "CPU part", "CPU revision",
            "vendor_id", "cpu family", "model", "stepping"
        };
        private readonly string path;

        public ManagementClass(string path)
        {
            this.path = path;
        }

        public ManagementObjectCollection GetInstances()
        {
            if (!string.Equals(path, "win32_Processor", StringComparison.OrdinalIgnoreCase))
            {
                throw new NotSupportedException("This stand-in knows only win32_Processor.");
            }
            List<ManagementObject> processors = new List<ManagementObject>();
            foreach (string block in File.ReadAllText("/proc/cpuinfo").Split(new[] { "\n\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                Dictionary<string, string> fields = block.Split('\n').Where(line => line.Contains(':')).ToDictionary(
                    line => line.Substring(0, line.IndexOf(':')).Trim(), line => line.Substring(line.IndexOf(':') + 1).Trim());
                if (fields.ContainsKey("processor"))
                {
                    // This stub gives one object per logical CPU block in /proc/cpuinfo, where
                    // WMI's Win32_Processor gives one per physical processor, and its ProcessorId
                    // is these fields joined by hyphens, not WMI's CPUID-derived value.
                    string id = string.Join("-", IdentifyingFields.Where(fields.ContainsKey).Select(name => fields[name]));
                    processors.Add(new ManagementObject("ProcessorId", id));
                }
            }
            return new ManagementObjectCollection(processors);
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            this.objects = objects;
        }

        public IEnumerator GetEnumerator()
        {
            return objects.GetEnumerator();
        }
    }
}
