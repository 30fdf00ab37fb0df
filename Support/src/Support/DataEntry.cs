using System.Windows.Forms;


namespace Support
{
  /// <summary>
  /// Format of input data
  /// </summary>
  public enum DataFormat
  {
    /// <summary>
    /// Each value picks the input control built for the entry: text box for string, integer and
    /// float, NumericUpDown for decimal, combo box for list item, date picker for time, check box
    /// for boolean, read-only text box with a browse button for file and folder names.
    /// </summary>
    StringData,
    IntegerData,
    FloatData,
    TimeData,
    ListItemData,
    DecimalData,
    BooleanData,
    FileNameData,
    DirectoryNameData
  };

  /// <summary>
  /// Entry required data
  /// </summary>
  internal class DataEntry
  {

    public DataFormat DataFormat; // format of input data
    /// <summary>
    /// Min and max (indexes 0 and 1) for DecimalData, the items for ListItemData, the check box
    /// caption (index 0) for BooleanData, and file extensions in lower case for FileNameData.
    /// </summary>
    public object[] DataValues;   // data values
    public bool IsRequired;       // specifies whether value of field is required
    /// <summary>
    /// For StringData the OK handler requires both results to match, so the linked entry should
    /// come earlier in the array to have its result set first.
    /// </summary>
    public DataEntry Link;        // dataEntry linked to current

    /// <summary>
    /// Label text
    /// </summary>
    public string Label = "";

    /// <summary>
    /// Use password char to entry data
    /// Allowed only for StringData, IntegerData and FloatData
    /// </summary>
    public bool UsePasswordChar;

    /// <summary>
    /// Data control created after DataInputForm creation
    /// </summary>
    public Control DataControl;

    /// <summary>
    /// Entered result
    /// </summary>
    public object Result;

  }

}
