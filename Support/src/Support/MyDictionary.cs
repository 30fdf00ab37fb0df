/*
 * Holds translations keyed by source text, where each key maps to a MyDictionaryItem of
 * culture-name/text pairs plus an optional comment. The table is stored in one of two formats. The
 * first is an XML file of dictionary/entry/key/translation/culture/value elements. The second is a
 * set of .restext files, one per culture, where the "en" file has no culture part in its name.
 * Both loaders clear the table first. Saving to resource files writes each .restext file, compiles
 * it with ResGen.exe and then copies the results up one directory. Failures come back as a false
 * return, and the resource-file paths also log them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace Support {
    class MyDictionary {
        /// <summary>
        /// {0} is the culture part and {1} is the extension. For example, ("", ".restext") gives
        /// "GameplayTimeTracker.restext", and (".de", ".restext") gives
        /// "GameplayTimeTracker.de.restext"; a "*" in {0} turns it into a search pattern.
        /// </summary>
        private const string ResourceFileNameTemplate = "GameplayTimeTracker{0}{1}";
        private Hashtable _items;
        public Hashtable Items {
            get {
                return _items;
            }
        }
        /// <summary>
        /// Rebuilt on every read: "en" comes first, then each culture name found in any item, in
        /// Hashtable enumeration order. Duplicates are detected with case-sensitive List.Contains.
        /// </summary>
        public List<String> Cultures {
            get {
                List<String> res = new List<String>();
                res.Add("en");
                foreach (MyDictionaryItem mdi in Items.Values) {
                    foreach (String ck in mdi.Values.Keys) {
                        if (!res.Contains(ck)) {
                            res.Add(ck);
                        }
                    }
                }
                return res;
            }
        }

        public MyDictionary() {
            _items = new Hashtable();
        }

        /// <summary>
        /// Returns false on any exception, such as a missing file, malformed XML, or a key or
        /// culture repeated (Hashtable.Add throws). Because the table is cleared first, entries
        /// read before the failure remain. A null XmlResolver stops external resources such as DTDs
        /// from being fetched.
        /// </summary>
        public bool LoadFromFile(String DictionaryFileName) {
            _items.Clear();
            try {
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.XmlResolver = null;
                xmldoc.Load(DictionaryFileName);
                // Only elements with the expected names are read at each level; any other node is
                // ignored.
                foreach (XmlNode xmln in xmldoc.ChildNodes) {
                    if (xmln.Name == "dictionary") {
                        foreach (XmlNode xmln2 in xmln.ChildNodes) {
                            if (xmln2.Name == "entry") {
                                MyDictionaryItem mdi = new MyDictionaryItem();
                                String keyText = null;
                                foreach (XmlNode xmln3 in xmln2.ChildNodes) {
                                    if (xmln3.Name == "key") {
                                        keyText = xmln3.ChildNodes[0].Value;
                                    } else if (xmln3.Name == "translation") {
                                        String cultureName = null;
                                        String cultureValue = null;
                                        foreach (XmlNode xmln4 in xmln3.ChildNodes) {
                                            if (xmln4.Name == "culture") {
                                                cultureName = xmln4.ChildNodes[0].Value;
                                            } else if (xmln4.Name == "value") {
                                                cultureValue = xmln4.ChildNodes[0].Value;
                                            }
                                        }
                                        // A translation lacking either culture or value is
                                        // skipped, and an entry without a key element is dropped
                                        // as a whole.
                                        if (cultureName != null && cultureValue != null) {
                                            mdi.Values.Add(cultureName, cultureValue);
                                        }
                                    }
                                }
                                if (keyText != null) {
                                    _items.Add(keyText, mdi);
                                }
                            }
                        }
                    }
                }
                return true;
            } catch {
                return false;
            }
        }

        /// <summary>
        /// Keys and, within each entry, culture names are sorted so that repeated saves of the same
        /// data produce the same file. Comments are not written to XML.
        /// </summary>
        public bool SaveToFile(String DictionaryFileName) {
            try {
                ArrayList al = new ArrayList();
                al.AddRange(_items.Keys);
                al.Sort();
                XmlDocument xmldoc = new XmlDocument();
                XmlDeclaration xmldecl = xmldoc.CreateXmlDeclaration("1.0", "utf-8", null);
                xmldoc.AppendChild(xmldecl);
                XmlElement xmlroot = xmldoc.CreateElement("dictionary");
                xmldoc.AppendChild(xmlroot);
                foreach (String item in al) {
                    XmlElement entry = xmldoc.CreateElement("entry");
                    xmlroot.AppendChild(entry);
                    XmlElement key = xmldoc.CreateElement("key");
                    key.InnerText = item;
                    entry.AppendChild(key);
                    MyDictionaryItem mdi = (MyDictionaryItem)_items[item];
                    ArrayList values = new ArrayList();
                    values.AddRange(mdi.Values.Keys);
                    values.Sort();
                    foreach (String item2 in values) {
                        XmlElement translation = xmldoc.CreateElement("translation");
                        entry.AppendChild(translation);
                        XmlElement culture = xmldoc.CreateElement("culture");
                        culture.InnerText = item2;
                        translation.AppendChild(culture);
                        XmlElement value = xmldoc.CreateElement("value");
                        value.InnerText = mdi.Values[item2].ToString();
                        translation.AppendChild(value);
                    }
                }
                xmldoc.Save(DictionaryFileName);
                return true;
            } catch {
                return false;
            }
        }

        public bool LoadFromResourceFiles(string path) {
            _items.Clear();
            try {
                // The culture comes from the second extension. "GameplayTimeTracker.de.restext"
                // becomes "GameplayTimeTracker.de", whose extension ".de" gives "de";
                // "GameplayTimeTracker.restext" has no second extension and is read as "en".
                string[] resourceFileNames = Directory.GetFiles(path, string.Format(ResourceFileNameTemplate, "*", ".restext"));
                foreach (string resourceFileName in resourceFileNames) {
                    string cultureName;
                    string cultureExtension = Path.GetExtension(Path.GetFileNameWithoutExtension(resourceFileName));
                    if (string.IsNullOrEmpty(cultureExtension)) {
                        cultureName = "en";
                    } else {
                        cultureName = cultureExtension.Substring(1);
                    }
                    // Stops at the first file that fails to parse, keeping entries from files
                    // already read.
                    if (!LoadFromResourceFile(resourceFileName, cultureName)) {
                        return false;
                    }
                }
                return true;
            } catch (Exception ex) when (ex.GetType() != typeof(OutOfMemoryException)) {
                Log.LogExceptionToFile(ex);
                return false;
            }
        }

        /// <summary>
        /// For each culture in Cultures, this builds the text, writes the .restext file and
        /// compiles it before moving on. Any failure returns false immediately, leaving files from
        /// earlier cultures in place.
        /// </summary>
        public bool SaveToResourceFiles(string path) {
            try {
                Directory.CreateDirectory(path);
                ArrayList al = new ArrayList();
                al.AddRange(_items.Keys);
                al.Sort();
                StringBuilder resourceFileContents = new StringBuilder();
                foreach (string cultureName in Cultures) {
                    string resourceFileName;
                    bool isMainResourceFile = cultureName.Equals("en", StringComparison.OrdinalIgnoreCase);
                    string cultureNamePart = isMainResourceFile ? string.Empty : "." + cultureName;
                    resourceFileName = Path.Combine(path, string.Format(ResourceFileNameTemplate, cultureNamePart, ".restext"));
                    resourceFileContents.Clear();
                    foreach (string trimmedText in al) {
                        // A key containing "=" fails the whole save, because LoadFromResourceFile
                        // splits each line at the first "=" and would read such a key back
                        // wrongly.
                        if (trimmedText.Contains("=")) {
                            return false;
                        }
                        MyDictionaryItem myDictionaryItem = (MyDictionaryItem)_items[trimmedText];
                        // A Hashtable returns null for a missing culture, so translatedText is
                        // null and AppendLine writes only the line break.
                        string translatedText = myDictionaryItem.Values[cultureName]?.ToString();
                        // The "en" file lists every key, even with an empty value (written as "key
                        // = "). Other cultures list only keys with a non-blank translation. The
                        // comment line is written into every file that includes the entry.
                        if (isMainResourceFile || !string.IsNullOrWhiteSpace(translatedText)) {
                            if (!string.IsNullOrWhiteSpace(myDictionaryItem.Comment)) {
                                resourceFileContents.Append("# ");
                                resourceFileContents.AppendLine(myDictionaryItem.Comment);
                            }
                            resourceFileContents.Append(trimmedText);
                            resourceFileContents.Append(" = ");
                            resourceFileContents.AppendLine(translatedText);
                        }
                    }
                    File.WriteAllText(resourceFileName, resourceFileContents.ToString());

                    // Compile resource files
                    using (Process p = new Process()) {
                        // ResGen.exe is looked up in a Resources folder next to the executable.
                        // The path is quoted so names with spaces stay one argument. The
                        // .resources file it produces next to the input is picked up by the copy
                        // step below.
                        p.StartInfo.FileName = Path.Combine(Application.StartupPath, "Resources", "ResGen.exe");
                        p.StartInfo.Arguments = "\"" + resourceFileName + "\"";
                        p.StartInfo.CreateNoWindow = true;
                        p.StartInfo.ErrorDialog = false;
                        p.StartInfo.UseShellExecute = false;
                        p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                        p.StartInfo.RedirectStandardError = true;
                        p.StartInfo.RedirectStandardInput = true;
                        p.StartInfo.RedirectStandardOutput = true;
                        p.StartInfo.StandardOutputEncoding = Encoding.UTF8;
                        p.StartInfo.StandardErrorEncoding = Encoding.UTF8;
                        p.OutputDataReceived += Process_OutputDataReceived;
                        p.ErrorDataReceived += Process_ErrorDataReceived;
                        Log.LogEventToFile("Resource generator: " + p.StartInfo.FileName);
                        p.Start();
                        // Both redirected streams are read asynchronously and each line is logged
                        // through the handlers; this keeps the tool from stalling on a full pipe
                        // while WaitForExit blocks.
                        p.BeginOutputReadLine();
                        p.BeginErrorReadLine();
                        // Waits at most 60 seconds; a process still running then is stopped and
                        // the save fails.
                        if (!p.WaitForExit(60000)) {
                            p.Kill();
                            Log.LogEventToFile("Resource generator timed out!");
                            return false;
                        }
                        // Any nonzero exit code counts as failure.
                        if (p.ExitCode != 0) {
                            Log.LogEventToFile("Resource generator encountered an error!");
                            return false;
                        }
                    }
                }

                // Copy resource files to the parent directory
                foreach (string resourceFileName in Directory.GetFiles(path, string.Format(ResourceFileNameTemplate, "*", ".restext"))) {
                    // The target directory is the directory above the file's own directory.
                    File.Copy(resourceFileName, Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(resourceFileName)), Path.GetFileName(resourceFileName)), true);
                }
                foreach (string resourceFileName in Directory.GetFiles(path, string.Format(ResourceFileNameTemplate, "*", ".resources"))) {
                    File.Copy(resourceFileName, Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(resourceFileName)), Path.GetFileName(resourceFileName)), true);
                }

                return true;
            } catch (Exception ex) when (ex.GetType() != typeof(OutOfMemoryException)) {
                Log.LogExceptionToFile(ex);
                return false;
            }
        }

        /// <summary>
        /// Parses "key = value" lines, treating lines starting with "#" or ";" as comments and
        /// skipping blank lines; returns false at the first other line without "=" or with an
        /// empty key.
        /// </summary>
        private bool LoadFromResourceFile(string resourceFileName, string cultureName) {
            string[] resourceFileContents = File.ReadAllLines(resourceFileName);
            MyDictionaryItem myDictionaryItem;
            // Holds the latest comment line until the next entry consumes it. A later comment line
            // replaces an earlier one.
            string comment = null;
            for (int i = 0; i < resourceFileContents.Length; i++) {
                // A blank line trims to empty and is skipped.
                string trimmedText = resourceFileContents[i].Trim();
                if (trimmedText.StartsWith("#", StringComparison.OrdinalIgnoreCase) || trimmedText.StartsWith(";", StringComparison.OrdinalIgnoreCase)) {
                    comment = trimmedText.Substring(1).Trim();
                } else if (trimmedText.Length > 0) {
                    // The split is at the first "=", so the value may itself contain "=". For
                    // example, "a = b=c" gives the key "a" and the value "b=c".
                    int equalSignPosition = trimmedText.IndexOf('=');
                    if (equalSignPosition == -1) {
                        Log.LogEventToFile(string.Format("Error: {0} (line {1}, resource file \"{2}\")", "Equal sign is missing", i + 1, resourceFileName));
                        return false;
                    }
                    string trimmedTextKeyPart = trimmedText.Substring(0, equalSignPosition).Trim();
                    if (string.IsNullOrWhiteSpace(trimmedTextKeyPart)) {
                        Log.LogEventToFile(string.Format("Error: {0} (line {1}, resource file \"{2}\")", "Resource key is empty", i + 1, resourceFileName));
                        return false;
                    }
                    string trimmedTextValuePart = trimmedText.Substring(equalSignPosition + 1).Trim();
                    // Items are shared across culture files; the first file that mentions a key
                    // creates its item, and later files add their cultures to it.
                    myDictionaryItem = (MyDictionaryItem)_items[trimmedTextKeyPart];
                    if (myDictionaryItem == null) {
                        myDictionaryItem = new MyDictionaryItem();
                        _items.Add(trimmedTextKeyPart, myDictionaryItem);
                    }
                    // Only comments from the "en" file are stored, so comments in other culture
                    // files are discarded.
                    if (cultureName == "en" && !string.IsNullOrWhiteSpace(comment)) {
                        myDictionaryItem.Comment = comment;
                    }
                    // An empty value adds no translation; the pending comment is cleared after
                    // every entry; a culture repeated for one key throws from Add.
                    if (!string.IsNullOrEmpty(trimmedTextValuePart)) {
                        myDictionaryItem.Values.Add(cultureName, trimmedTextValuePart);
                    }
                    comment = null;
                }
            }
            return true;
        }

        /// <summary>
        /// At end of stream Data is null, which logs a bare "ResGen.exe &gt; " line.
        /// </summary>
        private void Process_OutputDataReceived(object sender, DataReceivedEventArgs e) {
            Log.LogEventToFile("ResGen.exe > " + e.Data);
        }

        private void Process_ErrorDataReceived(object sender, DataReceivedEventArgs e) {
            Log.LogEventToFile("ResGen.exe > " + e.Data);
        }


        /// <summary>
        /// Returns null when the key or the culture is absent. Both key and culture are matched by
        /// exact, case-sensitive Hashtable lookup, with no fallback to another culture.
        /// </summary>
        public String Lookup(String Text, String CultureName) {
            if (_items.ContainsKey(Text)) {
                return (_items[Text] as MyDictionaryItem).Lookup(CultureName);
            } else {
                return null;
            }
        }
        public bool Exists(String Text) {
            return _items.ContainsKey(Text);
        }
    }
}
