// Stand-in for System.Management (System.Management.dll, WMI; Mono's copy throws
// NotImplementedException): ManagementObjectSearcher answers WQL queries of the form
// "SELECT <properties> FROM <class> [WHERE <property> = <value>]". The class Win32_Process is read
// from /proc (ProcessId, Name, ExecutablePath, CommandLine); any other class has no instances.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementScope
    {
        public ManagementScope(string path)
        {
            this.Path = path;
        }

        internal string Path { get; }
    }

    public class ObjectQuery
    {
        public ObjectQuery(string queryString)
        {
            this.QueryString = queryString;
        }

        public string QueryString { get; }
    }

    public class ManagementBaseObject
    {
        private readonly IDictionary<string, object> properties;

        internal ManagementBaseObject(IDictionary<string, object> properties)
        {
            this.properties = properties;
        }

        public object this[string propertyName]
        {
            get
            {
                if (!this.properties.TryGetValue(propertyName, out object value))
                {
                    throw new ManagementException("Not found");
                }

                return value;
            }
        }
    }

    public class ManagementObject : ManagementBaseObject
    {
        internal ManagementObject(IDictionary<string, object> properties) : base(properties)
        {
        }
    }

    public class ManagementException : SystemException
    {
        public ManagementException(string message) : base(message)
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

        public int Count => this.objects.Count;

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

            public ManagementBaseObject Current => this.objects[this.index];

            object IEnumerator.Current => this.Current;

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

    public class ManagementObjectSearcher : IDisposable
    {
        private static readonly Regex QueryPattern = new Regex(
            @"^\s*SELECT\s+(?<properties>.+?)\s+FROM\s+(?<class>\w+)(\s+WHERE\s+(?<property>\w+)\s*=\s*(?<value>.+?))?\s*$",
            RegexOptions.IgnoreCase);

        private readonly ObjectQuery query;

        public ManagementObjectSearcher(string queryString) : this(null, new ObjectQuery(queryString))
        {
        }

        public ManagementObjectSearcher(ManagementScope scope, ObjectQuery query)
        {
            this.query = query;
        }

        public ManagementObjectCollection Get()
        {
            Match match = QueryPattern.Match(this.query.QueryString);
            if (!match.Success)
            {
                throw new ManagementException("Invalid query");
            }

            List<ManagementObject> objects = new List<ManagementObject>();
            if (string.Equals(match.Groups["class"].Value, "Win32_Process", StringComparison.OrdinalIgnoreCase))
            {
                string[] selected = match.Groups["properties"].Value.Split(',').Select(p => p.Trim()).ToArray();
                foreach (string directory in Directory.GetDirectories("/proc"))
                {
                    if (!uint.TryParse(System.IO.Path.GetFileName(directory), out uint processId))
                    {
                        continue;
                    }

                    IDictionary<string, object> process = ReadProcess(processId);
                    if (process == null || (match.Groups["property"].Success && !Matches(process, match.Groups["property"].Value, match.Groups["value"].Value)))
                    {
                        continue;
                    }

                    objects.Add(new ManagementObject(selected.Contains("*") ? process :
                        process.Where(p => selected.Contains(p.Key, StringComparer.OrdinalIgnoreCase)).ToDictionary(p => p.Key, p => p.Value, StringComparer.OrdinalIgnoreCase)));
                }
            }

            return new ManagementObjectCollection(objects);
        }

        public void Dispose()
        {
        }

        private static bool Matches(IDictionary<string, object> instance, string property, string value)
        {
            return instance.TryGetValue(property, out object actual) &&
                string.Equals(Convert.ToString(actual), value.Trim().Trim('"', '\''), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Win32_Process properties of a process, or null when it has gone.
        /// </summary>
        private static IDictionary<string, object> ReadProcess(uint processId)
        {
            try
            {
                string directory = "/proc/" + processId;
                string[] arguments = File.ReadAllText(directory + "/cmdline").Split(new[] { '\0' }, StringSplitOptions.RemoveEmptyEntries);
                string executablePath = ReadLink(directory + "/exe");

                IDictionary<string, object> process = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                process["ProcessId"] = processId;
                process["Name"] = executablePath != null ? System.IO.Path.GetFileName(executablePath) : File.ReadAllText(directory + "/comm").Trim();
                process["ExecutablePath"] = executablePath;
                // A Windows command line: arguments with blanks are quoted, as a shell would pass them.
                process["CommandLine"] = arguments.Length == 0 ? null : string.Join(" ", arguments.Select(a => a.Length == 0 || a.Any(char.IsWhiteSpace) ? "\"" + a + "\"" : a));
                return process;
            }
            catch (IOException)
            {
                return null;
            }
            catch (UnauthorizedAccessException)
            {
                return null;
            }
        }

        [Runtime.InteropServices.DllImport("libc", SetLastError = true)]
        private static extern long readlink(string path, byte[] buffer, ulong size);

        /// <summary>
        /// Target of a symbolic link, or null (another user's process).
        /// </summary>
        private static string ReadLink(string path)
        {
            byte[] buffer = new byte[4096];
            long length = readlink(path, buffer, (ulong)buffer.Length);
            return length > 0 ? Encoding.UTF8.GetString(buffer, 0, (int)length) : null;
        }
    }
}
