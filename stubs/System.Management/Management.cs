// Stand-in for WMI (Windows Management Instrumentation) as System.Management offers it on Windows.
// It holds no real devices: it answers the WQL queries of MainForm over the stand-in USB sticks
// listed in sticks.txt in the current working directory, one stick a line:
//   index;drive;label;size in bytes;caption      e.g. 1;E:;STICK;8004304896;Generic Flash Disk USB Device
// An empty size is a disk without media (Size null). A sixth field sets the disk's InterfaceType
// (USB if none), e.g. SCSI for a card reader that is no USB disk.
// Each stick is one Win32_DiskDrive, one Win32_DiskPartition and one Win32_LogicalDisk, joined by
// Win32_DiskDriveToDiskPartition and Win32_LogicalDiskToPartition. No sticks.txt: no sticks.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class PropertyData
    {
        internal PropertyData(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }
        public object Value { get; private set; }
    }

    public class PropertyDataCollection : IEnumerable
    {
        internal readonly List<PropertyData> list = new List<PropertyData>();

        public PropertyData this[string propertyName]
        {
            // A property name that is not defined gives null in this stub, unlike
            // System.Management, which throws a ManagementException.
            get { return list.Find(p => string.Equals(p.Name, propertyName, StringComparison.OrdinalIgnoreCase)); }
        }

        public IEnumerator GetEnumerator()
        {
            return list.GetEnumerator();
        }
    }

    public class ManagementObject
    {
        internal readonly string className;
        private readonly PropertyDataCollection properties = new PropertyDataCollection();

        internal ManagementObject(string className, params object[] namesAndValues)
        {
            this.className = className;
            for (int i = 0; i < namesAndValues.Length; i += 2)
                properties.list.Add(new PropertyData((string)namesAndValues[i], namesAndValues[i + 1]));
        }

        public PropertyDataCollection Properties
        {
            get { return properties; }
        }

        public object this[string propertyName]
        {
            get { return GetPropertyValue(propertyName); }
        }

        public object GetPropertyValue(string propertyName)
        {
            // A missing name therefore throws NullReferenceException here, where System.Management
            // throws ManagementException.
            return properties[propertyName].Value;
        }
    }

    public class ManagementObjectSearcher
    {
        private const string Literal = @"'(?:[^'\\]|\\.)*'";
        /// <summary>
        /// The stub understands only SELECT * with conditions joined by AND, using = or LIKE.
        /// Property lists, OR, NOT and other operators give an ArgumentException here, while WMI
        /// accepts them.
        /// </summary>
        private static readonly Regex selectQuery = new Regex(@"^\s*select\s+\*\s+from\s+(\w+)(?:\s+where\s+(.+))?$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex condition = new Regex(@"\G\s*(\w+)\s*(=|like\b)\s*(" + Literal + @"|[^\s']+)\s*(?:\band\b|$)",
            RegexOptions.IgnoreCase);
        /// <summary>
        /// ASSOCIATORS OF takes only an AssocClass clause here. WMI also accepts other clauses,
        /// such as ResultClass.
        /// </summary>
        private static readonly Regex associatorsQuery = new Regex(@"^\s*associators\s+of\s+\{(\w+)\.(\w+)\s*=\s*(" + Literal +
            @")\s*\}\s+where\s+assocclass\s*=\s*(\w+)\s*$", RegexOptions.IgnoreCase);

        private readonly string query;

        public ManagementObjectSearcher(string queryString)
        {
            query = queryString;
        }

        /// <summary>
        /// Returns a plain List instead of the disposable ManagementObjectCollection that
        /// System.Management returns, and rereads sticks.txt on every call.
        /// </summary>
        public List<ManagementObject> Get()
        {
            List<ManagementObject> all = ReadSticks();
            List<ManagementObject> found = new List<ManagementObject>();
            Match m = selectQuery.Match(query);
            if (m.Success)
            {
                string where = m.Groups[2].Value;
                MatchCollection conditions = condition.Matches(where);
                int length = 0;
                foreach (Match c in conditions)
                    length += c.Length;
                if (length != where.Length)
                    throw new ArgumentException("Invalid query: " + query);
                foreach (ManagementObject o in all)
                {
                    bool ok = IsClass(o, m.Groups[1].Value);
                    foreach (Match c in conditions)
                        ok = ok && Compare(o, c.Groups[1].Value, c.Groups[2].Value, c.Groups[3].Value);
                    if (ok)
                        found.Add(o);
                }
                return found;
            }

            // ASSOCIATORS OF {Class.Key='value'} WHERE AssocClass = Link: the objects that a link of
            // that class joins to the named one.
            m = associatorsQuery.Match(query);
            if (!m.Success)
                throw new ArgumentException("Invalid query: " + query);
            foreach (ManagementObject source in all)
            {
                if (!IsClass(source, m.Groups[1].Value) || !Compare(source, m.Groups[2].Value, "=", m.Groups[3].Value))
                    continue;
                foreach (ManagementObject link in all)
                {
                    if (!IsClass(link, m.Groups[4].Value))
                        continue;
                    if (link["Antecedent"] == source)
                        found.Add((ManagementObject)link["Dependent"]);
                    else if (link["Dependent"] == source)
                        found.Add((ManagementObject)link["Antecedent"]);
                }
            }
            return found;
        }

        private static bool IsClass(ManagementObject o, string className)
        {
            return string.Equals(o.className, className, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// WQL compares strings without case. A quoted literal takes \' and \\ escapes; LIKE takes %
        /// for any run of characters and _ for one character.
        /// </summary>
        private static bool Compare(ManagementObject o, string propertyName, string op, string literal)
        {
            PropertyData property = o.Properties[propertyName];
            if (property == null || property.Value == null)
                return false;
            string value = Convert.ToString(property.Value, CultureInfo.InvariantCulture);
            if (literal.StartsWith("'"))
                literal = Regex.Replace(literal.Substring(1, literal.Length - 2), @"\\(.)", "$1");
            if (op == "=")
                return string.Equals(value, literal, StringComparison.OrdinalIgnoreCase);
            // This LIKE knows only % and _. WQL also takes bracketed character sets, which this
            // stub matches as literal characters.
            string pattern = "^" + Regex.Escape(literal).Replace("%", ".*").Replace("_", ".") + "$";
            return Regex.IsMatch(value, pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }

        private static List<ManagementObject> ReadSticks()
        {
            List<ManagementObject> all = new List<ManagementObject>();
            if (!File.Exists("sticks.txt"))
                return all;
            foreach (string line in File.ReadAllLines("sticks.txt"))
            {
                if (line.Trim().Length == 0)
                    continue;
                string[] f = line.Split(';');
                uint index = uint.Parse(f[0]);
                ManagementObject disk = new ManagementObject("Win32_DiskDrive",
                    "Caption", f[4], "Description", "Disk drive", "DeviceID", "PHYSICALDRIVE" + index,
                    "Index", index, "InterfaceType", f.Length > 5 ? f[5] : "USB", "Model", f[4],
                    "Size", f[3].Length == 0 ? null : (object)ulong.Parse(f[3]));
                ManagementObject partition = new ManagementObject("Win32_DiskPartition",
                    "DeviceID", "Disk #" + index + ", Partition #0");
                ManagementObject logical = new ManagementObject("Win32_LogicalDisk",
                    "DeviceID", f[1], "DriveType", 2u, "Name", f[1], "VolumeName", f[2].Length == 0 ? null : f[2]);
                all.Add(disk);
                all.Add(partition);
                all.Add(logical);
                all.Add(new ManagementObject("Win32_DiskDriveToDiskPartition", "Antecedent", disk, "Dependent", partition));
                all.Add(new ManagementObject("Win32_LogicalDiskToPartition", "Antecedent", partition, "Dependent", logical));
            }
            return all;
        }
    }
}
