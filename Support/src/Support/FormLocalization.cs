using System;
using System.Text;
using System.IO;
using System.Resources;
using System.Threading;
using System.ComponentModel;
using System.Collections;


namespace Support
{
  /// <summary>
  /// Localization of forms support
  /// </summary>
  internal class FormLocalization
  {

    /// <summary>
    /// Dump localized resources to text file
    /// </summary>
    /// <param name="FormType">typeof(TForm)</param>
    /// <param name="FileName">Output file name</param>
    /// <param name="ResourceManagerName">Name of variable that will be of type ComponentResourceManager</param>
    /// <param name="FormName">Name of form</param>
    public static void DumpLocalizedResources(Type FormType, string FileName, string ResourceManagerName, string FormName)
    { // add language code
      // For a current culture of English the file "Form1" becomes "Form1.en.txt".
      FileName = FileName + "." + Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName + ".txt";
      // delete file if exists
      if (File.Exists(FileName))
        File.Delete(FileName);
      // create file
      StreamWriter sw = File.AppendText(FileName);
      // The file is deleted first because AppendText would otherwise append to the previous dump.
      string s;
      // create resource set
      ResourceSet rs = new ComponentResourceManager(FormType).GetResourceSet(Thread.CurrentThread.CurrentCulture, true, true);
      // write rows for resource manager
      foreach (DictionaryEntry d in rs)
        if (rs.GetObject(d.Key.ToString()) is string)
        { // rework '$this' symbols
          // Designer keys start with "$this" for the form itself; the rewrite turns them into
          // valid code.
          s = d.Key.ToString().Replace("$this", "this");
          sw.WriteLine(s + " = " + ResourceManagerName + ".GetString(\"" + FormName + "." + s + "\");");
        }
      // add empty line
      sw.WriteLine("");
      // write new resource rows
      foreach (DictionaryEntry d in rs)
        if (rs.GetObject(d.Key.ToString()) is string)
        { // rework '$this' symbols
          s = d.Key.ToString().Replace("$this", "this");
          sw.WriteLine("<data name=\"" + FormName + "." + s + "\" xml:space=\"preserve\">");
          // Values are written as is, so text containing XML special characters is not escaped.
          sw.WriteLine("<value>" + d.Value + "</value>");
          sw.WriteLine("</data>");
        }
      // save changes
      sw.Flush();
      // clean up
      sw.Close();
    }


  }


}
