/*
 * Writes the string resources of a form type for the current UI thread culture into a text file,
 * in two blocks separated by a blank line. The first block holds C# assignment lines that load
 * each string through a named resource manager. The second block holds the same keys as resx data
 * entries with escaped values. For FileName "out", culture "en", FormName "Main" and key
 * "$this.Text", the file "out.en.txt" gets "this.Text = rm.GetString("Main.this.Text");" and a
 * data entry named "Main.this.Text".
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.IO;
using System.Resources;
using System.Security;
using System.Threading;
using System.Windows.Forms;

namespace Support
{
    public static class FormLocalization
    {
        public static void DumpLocalizedResources(Type FormType, string FileName, string ResourceManagerName, string FormName)
        {
            FileName = FileName + "." + Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName + ".txt";

            // Check if the file exists, if yes, delete it first
            if (File.Exists(FileName))
            {
                // Deleting first makes the following AppendText start an empty file instead of
                // adding to an old dump.
                File.Delete(FileName);
            }

            // Create/open the file for output
            StreamWriter fileOut = File.AppendText(FileName);

            string Key;

            ComponentResourceManager resources = new ComponentResourceManager(FormType);
            // Passing true for createIfNotExists and tryParents loads the set from the resources
            // and falls back to parent cultures when the exact culture has none.
            ResourceSet resourceSet = resources.GetResourceSet(Thread.CurrentThread.CurrentCulture, true, true);

            foreach (object obj in resourceSet)
            {
                // Only string values are written; images, sizes, points and other non-string
                // resources are skipped in both blocks.
                DictionaryEntry element = (DictionaryEntry)obj;

                // Check if the resource is of string type
                if (resourceSet.GetObject(element.Key.ToString()) is string)
                {
                    // Turns the designer key prefix for the form itself into "this", so
                    // "$this.Text" becomes code that sets this.Text.
                    Key = element.Key.ToString().Replace("$this", "this");
                    fileOut.WriteLine(Key + " = " + ResourceManagerName + ".GetString(\"" + FormName + "." + Key + "\");");
                }
            }

            fileOut.WriteLine("");

            foreach (object obj in resourceSet)
            {
                DictionaryEntry element = (DictionaryEntry)obj;

                // Check if the resource is of string type
                if (resourceSet.GetObject(element.Key.ToString()) is string)
                {
                    Key = element.Key.ToString().Replace("$this", "this");
                    fileOut.WriteLine("<data name=" + "\"" + FormName + "." + Key + "\"" + " xml:space=" + "\"" + "preserve\"" + ">");
                    // SecurityElement.Escape replaces characters such as < and & with entities so
                    // the value stays valid inside the value element.
                    fileOut.WriteLine("<value>" + SecurityElement.Escape((string)element.Value) + "</value>");
                    fileOut.WriteLine("</data>");
                }
            }

            // Flush and close file
            fileOut.Flush();
            fileOut.Close();
        }
    }
}
