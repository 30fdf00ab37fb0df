using System.Windows.Forms;

namespace Support
{
  /// <summary>
  /// One field of the data entry form (see CustomForms.ShowDataEntryForm).
  /// </summary>
  internal class DataEntry
  {
    /// <summary>
    /// Format of input data.
    /// </summary>
    public DataFormat DataFormat { get; set; }

    /// <summary>
    /// Min and max (indexes 0 and 1) for DecimalData, the items for ListItemData, the check box
    /// caption (index 0) for BooleanData, and file extensions in lower case for FileNameData.
    /// </summary>
    public object[] DataValues { get; set; }

    /// <summary>
    /// Specifies whether value of field is required.
    /// </summary>
    public bool IsRequired { get; set; }

    /// <summary>
    /// Entry linked to this one. For StringData the OK handler requires both results to match,
    /// so the linked entry should come earlier in the array to have its result set first.
    /// </summary>
    public DataEntry Link { get; set; }

    /// <summary>
    /// Label text.
    /// </summary>
    public string Label { get; set; } = "";

    /// <summary>
    /// Use password char to entry data. Allowed only for StringData, IntegerData and FloatData
    /// (for TimeData it switches the picker to a time-only spinner).
    /// </summary>
    public bool UsePasswordChar { get; set; }

    /// <summary>
    /// Data control created by the data entry form.
    /// </summary>
    public Control DataControl { get; set; }

    /// <summary>
    /// Default value before the form is shown; entered result after OK (the selected index for
    /// ListItemData).
    /// </summary>
    public object Result { get; set; }
  }
}
