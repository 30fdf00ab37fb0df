namespace Support
{
  /// <summary>
  /// Format of input data. Each value picks the input control DataEntryForm builds for the entry:
  /// text box for string, integer and float, NumericUpDown for decimal, combo box for list item,
  /// date picker for time, check box for boolean, read-only text box with a browse button for file
  /// and folder names.
  /// </summary>
  internal enum DataFormat
  {
    StringData,
    IntegerData,
    FloatData,
    TimeData,
    ListItemData,
    DecimalData,
    BooleanData,
    FileNameData,
    DirectoryNameData
  }
}
