using System.Windows.Forms;

namespace Support
{
  /// <summary>
  /// Creates custom forms for using in common situations.
  /// </summary>
  internal static class CustomForms
  {
    /// <summary>
    /// Shows modal form with specified data entries in it.
    /// </summary>
    /// <param name="parent">Parent form</param>
    /// <param name="desktopDpi">Desktop DPI the form is scaled to</param>
    /// <param name="caption1">Form caption</param>
    /// <param name="caption2">Entries title caption</param>
    /// <param name="okText">Text of the OK button</param>
    /// <param name="cancelText">Text of the Cancel button</param>
    /// <param name="dataEntries">Data entries to show; their Result holds the entered values</param>
    /// <returns>TRUE if OK pressed; otherwise returns FALSE</returns>
    public static bool ShowDataEntryForm(Form parent, float desktopDpi, string caption1, string caption2, string okText, string cancelText, ref DataEntry[] dataEntries)
    {
      using (DataEntryForm dataEntryForm = new DataEntryForm(parent, desktopDpi, caption1, caption2, okText, cancelText, ref dataEntries))
        return dataEntryForm.Show();
    }
  }
}
