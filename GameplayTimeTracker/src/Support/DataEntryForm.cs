/*
 * Builds and runs a modal dialog that edits an array of DataEntry items, one labelled row per
 * entry, and writes the entered values back into that array. The constructor sizes the form from
 * the entry count and puts the OK and Cancel buttons in the bottom-right corner. AddDataEntries
 * then picks one control per DataFormat and stores it in the entry's DataControl. Show runs the
 * dialog; only OkButton_Click sets DialogResult.OK, after it has checked every entry in array
 * order and copied each control's value into Result. Any failed check shows a message and returns,
 * so the dialog stays open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Support
{
  internal class DataEntryForm: IDisposable
  {
    #region Private constants, fields, constructors, destructors

    /// <summary>
    /// Layout units passed through Drawing.ScaleToDesktopDpi; each row takes EntryHeight plus
    /// Spacing, so row i starts at EntryHeight + i*30 before scaling, putting row 2 at 80.
    /// </summary>
    private const int Spacing     = 10;
    private const int EntryHeight = 20;
    private const int ButtonWidth = 50;
    private const int ButtonHeight = 24;

    private readonly Form form;
    /// <summary>
    /// The caller's array: each entry's control is stored in DataControl and its value in Result,
    /// so the caller reads results from the same array after Show.
    /// </summary>
    private readonly DataEntry[] dataEntries;

    private bool disposed;

    #endregion



    #region Public methods

    public DataEntryForm(Form parent, float desktopDpi, string caption1, string caption2, string okText, string cancelText, ref DataEntry[] dataEntries)
    {
      Log.LogEventToFile("DesktopDPI = " + desktopDpi);

      this.dataEntries = dataEntries;

      form = new Form();
      // Owner is set so CenterParent centres the dialog on the parent and Show can pass it as the
      // dialog owner.
      form.Owner = parent;
      form.Text = caption1;
      form.MinimizeBox = false;
      form.MaximizeBox = false;
      form.StartPosition = FormStartPosition.CenterParent;
      form.FormBorderStyle = FormBorderStyle.FixedDialog;
      form.ShowInTaskbar = false;
      // Child controls inherit this font unless they set their own.
      form.Font = new Font("Verdana", 9);

      GroupBox entriesGroupbox = new GroupBox();
      entriesGroupbox.Parent = form;
      // Bold is meant only for the group caption; controls placed inside the group reset their
      // font to regular style.
      entriesGroupbox.Font = new Font(entriesGroupbox.Font, FontStyle.Bold);
      entriesGroupbox.Text = caption2;
      entriesGroupbox.Left = Drawing.ScaleToDesktopDpi(Spacing, desktopDpi);
      entriesGroupbox.Top = Drawing.ScaleToDesktopDpi(Spacing, desktopDpi);

      Button okButton = new Button();
      okButton.Parent = form;
      okButton.Text = okText;
      okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      okButton.Width = Drawing.ScaleToDesktopDpi(75, desktopDpi);
      okButton.Height = Drawing.ScaleToDesktopDpi(25, desktopDpi);
      // OK has no DialogResult of its own, so the dialog closes with OK only when OkButton_Click
      // passes every check.
      okButton.Click += OkButton_Click;

      Button cancelButton = new Button();
      cancelButton.Parent = form;
      cancelButton.Text = cancelText;
      cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      cancelButton.Width = Drawing.ScaleToDesktopDpi(75, desktopDpi);
      cancelButton.Height = Drawing.ScaleToDesktopDpi(25, desktopDpi);
      // Escape or a click on Cancel closes the dialog without running any check or changing any
      // Result.
      form.CancelButton = cancelButton;

      // Height holds one 30-unit row per entry plus 50 units of margin, plus the button height;
      // for 3 entries that is 3*30 + 50 = 140 units before scaling. Width is fixed at 640 units.
      form.ClientSize = new Size(Drawing.ScaleToDesktopDpi(640, desktopDpi), okButton.Height + Drawing.ScaleToDesktopDpi(dataEntries.Length*(EntryHeight + Spacing) + ButtonWidth, desktopDpi));
      // Cancel sits one Spacing in from the right and bottom edges, and OK sits one Spacing to its
      // left; both use the OK button's size.
      cancelButton.Left = form.ClientSize.Width - Drawing.ScaleToDesktopDpi(Spacing, desktopDpi) - okButton.Width;
      cancelButton.Top =form.ClientSize.Height - Drawing.ScaleToDesktopDpi(Spacing, desktopDpi) - okButton.Height;
      okButton.Left = cancelButton.Left - okButton.Width - Drawing.ScaleToDesktopDpi(Spacing, desktopDpi);
      okButton.Top = cancelButton.Top;
      // The group box spans the area above the buttons, with EntryHeight (20) units taken from its
      // width and from the OK button's top.
      entriesGroupbox.Width = form.ClientSize.Width - Drawing.ScaleToDesktopDpi(EntryHeight, desktopDpi);
      entriesGroupbox.Height = okButton.Top - Drawing.ScaleToDesktopDpi(EntryHeight, desktopDpi);

      // Rows are added only after the group box has its final size, because each control's width
      // is taken from the group box's client width.
      AddDataEntries(desktopDpi, entriesGroupbox);
      form.AutoScaleMode = AutoScaleMode.Dpi;
    }


    public bool Show()
    {
      // Blocks until the dialog closes; true only when OkButton_Click set DialogResult.OK, false
      // for Cancel, Escape or the close box.
      return form.ShowDialog((IWin32Window)(form.Owner)) == DialogResult.OK;
    }


    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    #endregion



    #region Protected methods

    protected virtual void Dispose(bool disposing)
    {
      if (disposed)
        return;

      if (disposing)
      {
        // Disposing the form also disposes the controls it holds, including those stored in each
        // entry's DataControl.
        if (form != null)
          form.Dispose();
      }

      disposed = true;
    }

    #endregion



    #region Private methods

    /// <summary>
    /// Builds the text box for string, integer and float entries at row dataEntryIndex, right of
    /// leftOrigin. Parent is set first so textBox.Font is the group box's bold font, which the next
    /// line turns back to regular. UsePasswordChar masks input with '*', and a non-null Result is
    /// shown through ToString as the starting text.
    /// </summary>
    private TextBox AddTextBox(float desktopDpi, GroupBox groupBox, int dataEntryIndex, int leftOrigin)
    {
      TextBox textBox = new TextBox();
      textBox.Parent = groupBox;
      textBox.Font = new Font(textBox.Font, FontStyle.Regular);
      textBox.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
      textBox.Height = Drawing.ScaleToDesktopDpi(EntryHeight, desktopDpi);
      textBox.Left = leftOrigin + Drawing.ScaleToDesktopDpi(Spacing, desktopDpi);
      // Width reaches one Spacing short of the group box's right edge; the Right anchor keeps that
      // gap if the box resizes.
      textBox.Width = groupBox.ClientSize.Width - Drawing.ScaleToDesktopDpi(Spacing, desktopDpi) - textBox.Left;
      textBox.Top = Drawing.ScaleToDesktopDpi(EntryHeight + dataEntryIndex*(EntryHeight + Spacing), desktopDpi);

      if (dataEntries[dataEntryIndex].UsePasswordChar)
        textBox.PasswordChar = '*';

      // Enter in any entry control moves focus forward; see EntryTextBox_KeyDown.
      textBox.KeyDown += EntryTextBox_KeyDown;

      if (dataEntries[dataEntryIndex].Result != null)
        textBox.Text = dataEntries[dataEntryIndex].Result.ToString();

      return textBox;
    }


    /// <summary>
    /// Builds the spin box for DecimalData entries. When DataValues is set, its first two items
    /// become Minimum and Maximum, converted to Int32; they are set before Value so a starting
    /// Result inside that range is accepted.
    /// </summary>
    private NumericUpDown AddNumericUpDown(float desktopDpi, GroupBox groupBox, int dataEntryIndex, int leftOrigin)
    {
      NumericUpDown numericUpDown = new NumericUpDown();
      numericUpDown.Parent = groupBox;
      numericUpDown.Font = new Font(numericUpDown.Font, FontStyle.Regular);
      numericUpDown.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
      numericUpDown.Height = Drawing.ScaleToDesktopDpi(EntryHeight, desktopDpi);
      numericUpDown.Left = leftOrigin + Drawing.ScaleToDesktopDpi(Spacing, desktopDpi);
      numericUpDown.Width = groupBox.ClientSize.Width - Drawing.ScaleToDesktopDpi(Spacing, desktopDpi) - numericUpDown.Left;
      numericUpDown.Top = Drawing.ScaleToDesktopDpi(EntryHeight + dataEntryIndex*(EntryHeight + Spacing), desktopDpi);
      numericUpDown.KeyDown += EntryTextBox_KeyDown;

      if (dataEntries[dataEntryIndex].DataValues != null)
      {
        numericUpDown.Minimum = Convert.ToInt32(dataEntries[dataEntryIndex].DataValues[0]);
        numericUpDown.Maximum = Convert.ToInt32(dataEntries[dataEntryIndex].DataValues[1]);
      }

      if (dataEntries[dataEntryIndex].Result != null)
        numericUpDown.Value = Convert.ToInt32(dataEntries[dataEntryIndex].Result);

      return numericUpDown;
    }


    /// <summary>
    /// Builds the drop-down for ListItemData entries; DropDownList allows only the items from
    /// DataValues. Item 0 is selected first, then a non-null Result is looked up with
    /// Items.IndexOf; a value not in the list gives -1, which leaves nothing selected.
    /// </summary>
    private ComboBox AddComboBox(float desktopDpi, GroupBox groupBox, int dataEntryIndex, int leftOrigin)
    {
      ComboBox comboBox = new ComboBox();
      comboBox.Parent = groupBox;
      comboBox.Font = new Font(comboBox.Font, FontStyle.Regular);
      comboBox.Anchor = AnchorStyles.Left|AnchorStyles.Right|AnchorStyles.Top;
      comboBox.Height = Drawing.ScaleToDesktopDpi(EntryHeight, desktopDpi);
      comboBox.Left = leftOrigin + Drawing.ScaleToDesktopDpi(Spacing, desktopDpi);
      comboBox.Width = groupBox.ClientSize.Width - Drawing.ScaleToDesktopDpi(Spacing, desktopDpi) - comboBox.Left;
      comboBox.Top = Drawing.ScaleToDesktopDpi(EntryHeight + dataEntryIndex*(EntryHeight + Spacing), desktopDpi);
      comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
      comboBox.Items.AddRange(dataEntries[dataEntryIndex].DataValues);
      comboBox.SelectedIndex = 0;
      comboBox.KeyDown += EntryTextBox_KeyDown;

      if (dataEntries[dataEntryIndex].Result != null)
        comboBox.SelectedIndex = comboBox.Items.IndexOf(dataEntries[dataEntryIndex].Result);

      return comboBox;
    }


    /// <summary>
    /// Builds the picker for TimeData entries. UsePasswordChar serves here as a switch: when set,
    /// the picker shows only a time, edited with up-down arrows. A non-null Result must be a
    /// DateTime, as it is cast directly.
    /// </summary>
    private DateTimePicker AddDateTimePicker(float desktopDpi, GroupBox groupBox, int dataEntryIndex, int leftOrigin)
    {
      DateTimePicker dateTimePicker = new DateTimePicker();

      if (dataEntries[dataEntryIndex].UsePasswordChar)
      {
        dateTimePicker.Format = DateTimePickerFormat.Time;
        dateTimePicker.ShowUpDown = true;
      }

      dateTimePicker.Parent = groupBox;
      dateTimePicker.Font = new Font(dateTimePicker.Font, FontStyle.Regular);
      dateTimePicker.Anchor = AnchorStyles.Left|AnchorStyles.Right|AnchorStyles.Top;
      dateTimePicker.Height = Drawing.ScaleToDesktopDpi(EntryHeight, desktopDpi);
      dateTimePicker.Left = leftOrigin + Drawing.ScaleToDesktopDpi(Spacing, desktopDpi);
      dateTimePicker.Width = groupBox.ClientSize.Width - Drawing.ScaleToDesktopDpi(Spacing, desktopDpi) - dateTimePicker.Left;
      dateTimePicker.Top = Drawing.ScaleToDesktopDpi(EntryHeight + dataEntryIndex*(EntryHeight + Spacing), desktopDpi);

      if (dataEntries[dataEntryIndex].Result != null)
        dateTimePicker.Value = (DateTime)dataEntries[dataEntryIndex].Result;

      return dateTimePicker;
    }


    /// <summary>
    /// Builds the check box for BooleanData entries; DataValues[0], when present, becomes its
    /// caption, and a non-null Result must be a bool.
    /// </summary>
    private CheckBox AddCheckBox(float desktopDpi, GroupBox groupBox, int dataEntryIndex, int leftOrigin)
    {
      CheckBox checkBox = new CheckBox();
      checkBox.Parent = groupBox;
      checkBox.Font = new Font(checkBox.Font, FontStyle.Regular);
      checkBox.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
      checkBox.Height = Drawing.ScaleToDesktopDpi(EntryHeight, desktopDpi);
      checkBox.Left = leftOrigin + Drawing.ScaleToDesktopDpi(Spacing, desktopDpi);
      checkBox.Width = groupBox.ClientSize.Width - Drawing.ScaleToDesktopDpi(Spacing, desktopDpi) - checkBox.Left;
      checkBox.Top = Drawing.ScaleToDesktopDpi(EntryHeight + dataEntryIndex*(EntryHeight + Spacing), desktopDpi);

      if (dataEntries[dataEntryIndex].DataValues != null)
        checkBox.Text = dataEntries[dataEntryIndex].DataValues[0].ToString();
      
      if (dataEntries[dataEntryIndex].Result != null)
        checkBox.Checked = (bool)dataEntries[dataEntryIndex].Result;

      return checkBox;
    }


    /// <summary>
    /// Builds a read-only path box with a browse button for FileNameData entries, so the path
    /// changes only through the file dialog. The box leaves 70 units on the right, where the
    /// 50-unit button sits 60 units from the edge. DataValues goes into the box's Tag as the
    /// extension list for the filter, and the button's Tag points to the box, which is how
    /// EntryButton_Click1 finds both.
    /// </summary>
    private TextBox AddFilePicker(float desktopDpi, GroupBox groupBox, int dataEntryIndex, int leftOrigin)
    {
      TextBox textBox = new TextBox();
      textBox.Parent = groupBox;
      textBox.Font = new Font(textBox.Font, FontStyle.Regular);
      textBox.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
      textBox.Height = Drawing.ScaleToDesktopDpi(EntryHeight, desktopDpi);
      textBox.Left = leftOrigin + Drawing.ScaleToDesktopDpi(Spacing, desktopDpi);
      textBox.Width = groupBox.ClientSize.Width - Drawing.ScaleToDesktopDpi(70, desktopDpi) - textBox.Left;
      textBox.Top = Drawing.ScaleToDesktopDpi(EntryHeight + dataEntryIndex*(EntryHeight + Spacing), desktopDpi);
      textBox.ReadOnly = true;

      if (dataEntries[dataEntryIndex].Result != null)
        textBox.Text = dataEntries[dataEntryIndex].Result.ToString();

      textBox.Tag = dataEntries[dataEntryIndex].DataValues;

      Button button = new Button();
      button.Parent = groupBox;
      button.Font = new Font(textBox.Font, FontStyle.Regular);
      button.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      button.Height = Drawing.ScaleToDesktopDpi(ButtonHeight, desktopDpi);
      button.Width = Drawing.ScaleToDesktopDpi(ButtonWidth, desktopDpi);
      button.Left = groupBox.ClientSize.Width - Drawing.ScaleToDesktopDpi(60, desktopDpi);
      button.Top = Drawing.ScaleToDesktopDpi(EntryHeight + dataEntryIndex*(EntryHeight + Spacing), desktopDpi);
      button.Text = @"...";
      button.Tag = textBox;
      button.Click += EntryButton_Click1;

      return textBox;
    }


    /// <summary>
    /// Same layout as AddFilePicker for DirectoryNameData entries, without an extension list; the
    /// button opens a folder dialog through EntryButton_Click2.
    /// </summary>
    private TextBox AddFolderPicker(float desktopDpi, GroupBox groupBox, int dataEntryIndex, int leftOrigin)
    {
      TextBox textBox = new TextBox();
      textBox.Parent = groupBox;
      textBox.Font = new Font(textBox.Font, FontStyle.Regular);
      textBox.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
      textBox.Height = Drawing.ScaleToDesktopDpi(EntryHeight, desktopDpi);
      textBox.Left = leftOrigin + Drawing.ScaleToDesktopDpi(Spacing, desktopDpi);
      textBox.Width = groupBox.ClientSize.Width - Drawing.ScaleToDesktopDpi(70, desktopDpi) - textBox.Left;
      textBox.Top = Drawing.ScaleToDesktopDpi(EntryHeight + dataEntryIndex*(EntryHeight + Spacing), desktopDpi);
      textBox.ReadOnly = true;

      if (dataEntries[dataEntryIndex].Result != null)
        textBox.Text = dataEntries[dataEntryIndex].Result.ToString();

      Button button = new Button();
      button.Parent = groupBox;
      button.Font = new Font(textBox.Font, FontStyle.Regular);
      button.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      button.Height = Drawing.ScaleToDesktopDpi(ButtonHeight, desktopDpi);
      button.Width = Drawing.ScaleToDesktopDpi(ButtonWidth, desktopDpi);
      button.Left = groupBox.ClientSize.Width - Drawing.ScaleToDesktopDpi(60, desktopDpi);
      button.Top = Drawing.ScaleToDesktopDpi(EntryHeight + dataEntryIndex*(EntryHeight + Spacing), desktopDpi);
      button.Text = @"...";
      button.Tag = textBox;
      button.Click += EntryButton_Click2;

      return textBox;
    }


    /// <summary>
    /// Adds a fixed 200-unit label and one input control per entry, row by row, and stores each
    /// control in the entry's DataControl, which OkButton_Click reads back by the same DataFormat.
    /// A DataFormat not listed gets only its label.
    /// </summary>
    private void AddDataEntries(float desktopDpi, GroupBox groupBox)
    {
      for (int i = 0; i < dataEntries.Length; i++)
      {
        Label label = new Label();
        label.Parent = groupBox;
        label.Font = new Font(label.Font, FontStyle.Regular);
        label.Text = dataEntries[i].Label;
        label.AutoSize = false;
        label.TextAlign = ContentAlignment.MiddleLeft;
        label.Height = Drawing.ScaleToDesktopDpi(EntryHeight, desktopDpi);
        label.Width = Drawing.ScaleToDesktopDpi(200, desktopDpi);
        label.Left = Drawing.ScaleToDesktopDpi(Spacing, desktopDpi);
        label.Top = Drawing.ScaleToDesktopDpi(EntryHeight + i*(EntryHeight + Spacing), desktopDpi);

        switch (dataEntries[i].DataFormat)
        {
          case DataFormat.StringData:
          case DataFormat.IntegerData:
          case DataFormat.FloatData:
            // String, integer and float entries share a plain text box; their text is parsed only
            // when OK is pressed.
            dataEntries[i].DataControl = AddTextBox(desktopDpi, groupBox, i, label.Right);
            break;
          case DataFormat.DecimalData:
            dataEntries[i].DataControl = AddNumericUpDown(desktopDpi, groupBox, i, label.Right);
            break;
          case DataFormat.BooleanData:
            dataEntries[i].DataControl = AddCheckBox(desktopDpi, groupBox, i, label.Right);
            break;
          case DataFormat.ListItemData:
            dataEntries[i].DataControl = AddComboBox(desktopDpi, groupBox, i, label.Right);
            break;
          case DataFormat.TimeData:
            dataEntries[i].DataControl = AddDateTimePicker(desktopDpi, groupBox, i, label.Right);
            break;
          case DataFormat.FileNameData:
            dataEntries[i].DataControl = AddFilePicker(desktopDpi, groupBox, i, label.Right);
            break;
          case DataFormat.DirectoryNameData:
            dataEntries[i].DataControl = AddFolderPicker(desktopDpi, groupBox, i, label.Right);
            break;
        }
      }
    }


    /// <summary>
    /// Opens a file dialog at the current path. With an extension list in the box's Tag, each
    /// extension becomes one filter pair and the trailing separator is removed: {"csv", "txt"}
    /// gives "CSV files|*.csv|TXT files|*.txt". Without one, all files are shown. The path is
    /// replaced only when the dialog returns OK.
    /// </summary>
    private void EntryButton_Click1(object sender, EventArgs e)
    {
      using (OpenFileDialog openFileDialog = new OpenFileDialog())
      {
        TextBox textBox = (sender as Button).Tag as TextBox;

        openFileDialog.FileName = textBox.Text;

        if (textBox.Tag != null)
        {
          string filter = string.Empty;

          foreach (string extension in textBox.Tag as string[])
            filter += (extension.ToUpper() + " files|*." + extension + "|");

          openFileDialog.Filter = filter.Remove(filter.Length - 1, 1);
        }
        else
          openFileDialog.Filter = @"All files|*.*";

        if (openFileDialog.ShowDialog() == DialogResult.OK)
          textBox.Text = openFileDialog.FileName;
      }
    }


    /// <summary>
    /// Opens a folder dialog at the current path and writes the chosen folder back only on OK.
    /// </summary>
    private void EntryButton_Click2(object sender, EventArgs e)
    {
      using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
      {
        folderBrowserDialog.SelectedPath = ((sender as Button).Tag as TextBox).Text;

        if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
          ((sender as Button).Tag as TextBox).Text = folderBrowserDialog.SelectedPath;
      }
    }


    /// <summary>
    /// Makes Enter act like Tab. The control's parent is the group box and its parent the form,
    /// which moves focus to the next tab stop, entering nested containers and not wrapping past the
    /// last one.
    /// </summary>
    private void EntryTextBox_KeyDown(object sender, KeyEventArgs e)
    {
      Form form = (sender as Control).Parent.Parent as Form;

      switch (e.KeyCode)
      {
        case Keys.Return:
          form.SelectNextControl((sender as Control), true, true, true, false);
          break;
      }
    }


    /// <summary>
    /// Validates and stores every entry in array order. The first failing check shows a message and
    /// returns without setting DialogResult, so the dialog stays open; the Results of earlier
    /// entries have already been overwritten by then.
    /// </summary>
    private void OkButton_Click(object sender, EventArgs e)
    {
      // The OK button sits directly on the form, so its parent is the dialog.
      Form form = (sender as Button).Parent as Form;

      for (int i = 0; i < dataEntries.Length; i++)
      {
        switch (dataEntries[i].DataFormat)
        {
          case DataFormat.StringData:
            
            TextBox textBox = dataEntries[i].DataControl as TextBox;
            
            if (dataEntries[i].IsRequired)
              if (textBox.Text == string.Empty)
              {
                SupportMessages.ShowErrorMessage(form, string.Format("Field value should not be empty!\r\nField name:\r\n\n\"{0}\"", dataEntries[i].Label));
                return;
              }

            // A masked string entry with no Link may be left empty only after the user confirms
            // it; declining keeps the dialog open.
            if (dataEntries[i].UsePasswordChar)
            {
              if (dataEntries[i].Link == null)
                if (textBox.Text == string.Empty)
                  if (!SupportMessages.ShowConfirmationMessage(form, string.Format("Are you sure want to leave empty field value?\r\nField name:\r\n\n\"{0}\"", dataEntries[i].Label)))
                    return;
            }

            dataEntries[i].Result = textBox.Text;
            break;
          case DataFormat.FloatData:

            textBox = dataEntries[i].DataControl as TextBox;

            if (dataEntries[i].IsRequired)
              if (textBox.Text == string.Empty)
              {
                SupportMessages.ShowErrorMessage(form, string.Format("Field value should not be empty!\r\nField name:\r\n\n\"{0}\"", dataEntries[i].Label));
                return;
              }

            // An empty field that is not required gives no value. Parsing follows the current
            // culture.
            if (textBox.Text == string.Empty)
            {
              dataEntries[i].Result = null;
              break;
            }
            try
            {
              dataEntries[i].Result = Convert.ToDecimal(textBox.Text);
            }
            catch
            {
              SupportMessages.ShowErrorMessage(form, string.Format("Field has invalid value!\r\nField name:\r\n\n\"{0}\"", dataEntries[i].Label));
              return;
            }

            break;
          case DataFormat.IntegerData:

            textBox = dataEntries[i].DataControl as TextBox;

            if (dataEntries[i].IsRequired)
              if (textBox.Text == string.Empty)
              {
                SupportMessages.ShowErrorMessage(form, string.Format("Field value should not be empty!\r\nField name:\r\n\n\"{0}\"", dataEntries[i].Label));
                return;
              }

            // An empty field that is not required gives no value. Values outside Int32, such as
            // "2147483648", overflow and are reported as invalid.
            if (textBox.Text == string.Empty)
            {
              dataEntries[i].Result = null;
              break;
            }
            try
            {
              dataEntries[i].Result = Convert.ToInt32(textBox.Text);
            }
            catch
            {
              SupportMessages.ShowErrorMessage(form, string.Format("Field has invalid value!\r\nField name:\r\n\n\"{0}\"", dataEntries[i].Label));
              return;
            }

            break;

          case DataFormat.ListItemData:
            
            ComboBox comboBox = dataEntries[i].DataControl as ComboBox;
            
            // The index of the chosen item is stored, not the item itself.
            dataEntries[i].Result = comboBox.SelectedIndex;
            break;
          
          case DataFormat.TimeData:
            
            DateTimePicker dateTimePicker = dataEntries[i].DataControl as DateTimePicker;
            
            dataEntries[i].Result = dateTimePicker.Value;
            break;
          
          case DataFormat.DecimalData:
            
            NumericUpDown numericUpDown = dataEntries[i].DataControl as NumericUpDown;

            // NumericUpDown returns a decimal, so Result holds a decimal here.
            dataEntries[i].Result = numericUpDown.Value;
            break;

          case DataFormat.BooleanData:
            
            CheckBox checkBox = dataEntries[i].DataControl as CheckBox;
            
            dataEntries[i].Result = checkBox.Checked;
            break;
          
          case DataFormat.FileNameData:
            
            textBox = dataEntries[i].DataControl as TextBox;
            
            // A required file entry must name a file that exists, not merely be non-empty.
            if (dataEntries[i].IsRequired)
              if (!System.IO.File.Exists(textBox.Text))
              {
                SupportMessages.ShowErrorMessage(form, string.Format("Field value should not be empty!\r\nField name:\r\n\n\"{0}\"", dataEntries[i].Label));
                return;
              }
            
            dataEntries[i].Result = textBox.Text;
            break;

          case DataFormat.DirectoryNameData:
            
            textBox = dataEntries[i].DataControl as TextBox;
            
            if (dataEntries[i].IsRequired)
              if (!System.IO.Directory.Exists(textBox.Text))
              {
                SupportMessages.ShowErrorMessage(form, string.Format("Field value should not be empty!\r\nField name:\r\n\n\"{0}\"", dataEntries[i].Label));
                return;
              }
            
            dataEntries[i].Result = textBox.Text;
            break;
        }

        // Only StringData entries check their Link, and the two Results must match as strings. The
        // linked entry's Result comes from this pass only if it sits earlier in the array;
        // otherwise it still holds its value from before OK was pressed.
        if (dataEntries[i].Link != null)
          switch (dataEntries[i].DataFormat)
          {
            case DataFormat.StringData:
            {
              if (dataEntries[i].Result.ToString() != dataEntries[i].Link.Result.ToString())
              {
                SupportMessages.ShowErrorMessage(form, string.Format("Fields must contain equal values!\r\nField names:\r\n\n\"{0}\"\r\n\"{1}\"", dataEntries[i].Label, dataEntries[i].Link.Label));
                return;
              }
            }
              break;
          }
      }

      // Reached only when every entry passed; setting DialogResult closes the modal dialog and
      // makes Show return true.
      form.DialogResult = DialogResult.OK;
    }

    #endregion
  }
}
