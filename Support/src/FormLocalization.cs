/*
 * Writes a text file named after the form's file name plus the current two-letter language code,
 * listing each string resource of the form twice: first as C# lines that read it through the named
 * resource manager, then as resx data entries holding the escaped value.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Collections;
using System.Resources;
using System.Threading;

namespace Support
{
	public class FormLocalization
	{
		public static void DumpLocalizedResources(
			Type FormType, string FileName, string ResourceManagerName, string FormName)
		{
			FileName += "." + 
				Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName + 
				".txt";

			if (File.Exists(FileName))
			{
				File.Delete(FileName);
			}

			// The old file is deleted first, so AppendText starts an empty file.
			StreamWriter sw = File.AppendText(FileName);

			string skey;
			ComponentResourceManager resources = new ComponentResourceManager(FormType);
			// Missing culture sets are loaded, and parent cultures are used as a fallback.
			ResourceSet namedSet =
				resources.GetResourceSet(Thread.CurrentThread.CurrentCulture, true, true);

			foreach (DictionaryEntry d in namedSet)
			{
				if (namedSet.GetObject(d.Key.ToString()) is string)
				{
					// "$this" keys, which refer to the form itself, are written as "this".
					skey = d.Key.ToString().Replace("$this", "this");
					sw.WriteLine(skey + " = " + ResourceManagerName + ".GetString(\"" + FormName + "." + skey + "\");");
				}
			}
			
			sw.WriteLine("");

			foreach (DictionaryEntry d in namedSet)
			{
				if (namedSet.GetObject(d.Key.ToString()) is string)
				{
					skey = d.Key.ToString().Replace("$this", "this");
					sw.WriteLine("<data name=\"" + FormName + "." + skey + "\" xml:space=\"preserve\">");
					sw.WriteLine("<value>" + 
						System.Security.SecurityElement.Escape((string)d.Value) + 
						"</value>");
					sw.WriteLine("</data>");
				}
			}
			
			sw.Flush();
			sw.Close();
		}

	}
}
