// Stand-in for Windows Script Host's shell object (IWshRuntimeLibrary.WshShell, COM interop of
// wshom.ocx): shortcut files. Save writes the shortcut's fields to its file as "Name=value" lines,
// and CreateShortcut of an existing file reads them back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string FullName { get; }

        string Arguments { get; set; }

        string Description { get; set; }

        string IconLocation { get; set; }

        string TargetPath { get; set; }

        string WorkingDirectory { get; set; }

        void Save();
    }

    public class WshShell
    {
        /// <summary>
        /// Opens the shortcut file, or starts a new one when the file does not exist yet.
        /// </summary>
        public object CreateShortcut(string PathLink)
        {
            return new WshShortcut(PathLink);
        }
    }

    internal class WshShortcut : IWshShortcut
    {
        public WshShortcut(string fullName)
        {
            this.FullName = Path.GetFullPath(fullName);
            this.Arguments = string.Empty;
            this.Description = string.Empty;
            this.IconLocation = ",0";
            this.TargetPath = string.Empty;
            this.WorkingDirectory = string.Empty;

            if (File.Exists(this.FullName))
            {
                Load();
            }
        }

        public string FullName { get; }

        public string Arguments { get; set; }

        public string Description { get; set; }

        public string IconLocation { get; set; }

        public string TargetPath { get; set; }

        public string WorkingDirectory { get; set; }

        public void Save()
        {
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, string> field in Fields())
            {
                text.Append(field.Key).Append('=').Append(Escape(field.Value)).Append('\n');
            }

            File.WriteAllText(this.FullName, text.ToString(), new UTF8Encoding(false));
        }

        private IEnumerable<KeyValuePair<string, string>> Fields()
        {
            yield return new KeyValuePair<string, string>("TargetPath", this.TargetPath);
            yield return new KeyValuePair<string, string>("Arguments", this.Arguments);
            yield return new KeyValuePair<string, string>("WorkingDirectory", this.WorkingDirectory);
            yield return new KeyValuePair<string, string>("IconLocation", this.IconLocation);
            yield return new KeyValuePair<string, string>("Description", this.Description);
        }

        private void Load()
        {
            foreach (string line in File.ReadAllLines(this.FullName, Encoding.UTF8))
            {
                int separator = line.IndexOf('=');
                if (separator <= 0)
                {
                    continue;
                }

                string value = Unescape(line.Substring(separator + 1));
                switch (line.Substring(0, separator))
                {
                    case "TargetPath": this.TargetPath = value; break;
                    case "Arguments": this.Arguments = value; break;
                    case "WorkingDirectory": this.WorkingDirectory = value; break;
                    case "IconLocation": this.IconLocation = value; break;
                    case "Description": this.Description = value; break;
                }
            }
        }

        // Line breaks inside a value are kept as %0D/%0A (and % as %25), so each field stays on one line.
        private static string Escape(string value)
        {
            return (value ?? string.Empty).Replace("%", "%25").Replace("\r", "%0D").Replace("\n", "%0A");
        }

        private static string Unescape(string value)
        {
            return value.Replace("%0A", "\n").Replace("%0D", "\r").Replace("%25", "%");
        }
    }
}
