using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;


namespace Support
{
  /// <summary>
  /// Creates custom forms for using in common situations
  /// </summary>
  internal class CustomForms
  {

    /// <summary>
    /// Default spacing between forms flements (in pixels)
    /// </summary>
    private const int SPACING = 10;

    /// <summary>
    /// Default height of entries (in pixels)
    /// </summary>
    private const int ENTRY_HEIGHT = 20;

    /// <summary>
    /// Width of button (in pixels)
    /// </summary>
    private const int BUTTON_WIDTH = 50;

    /// <summary>
    /// Data entries
    /// </summary>
    private static DataEntry[] _dataEntries;


    /// <summary>
    /// Shows modal form with specified data entries in it
    /// </summary>
    /// <param name="parent">Parent form</param>
    /// <param name="offsetX">Horizontal offset for window</param>
    /// <param name="offsetY">Vertical offset for window</param>
    /// <param name="caption1">Form caption</param>
    /// <param name="caption2">Entries title caption</param>
    /// <param name="dataEntries">Data entries to show</param>
    /// <returns>TRUE if OK pressed; otherwise returns FALSE</returns>
    public static bool ShowDataEntryForm(Form parent, int offsetX, int offsetY, string caption1, string caption2, ref DataEntry[] dataEntries)
    { // data form creation
      // Kept in a static field because the OK handler reads it, so only one such form can be open
      // at a time.
      _dataEntries = dataEntries; // save data entries
      Form form = new Form();             // create form for data input
      form.Text = caption1;               // set caption of the form
      form.MinimizeBox = false;           // disable minimize button
      form.MaximizeBox = false;           // disable maximize button
      form.StartPosition = FormStartPosition.Manual; // disable default window positioning
      form.FormBorderStyle = FormBorderStyle.FixedDialog; // disable resizing 
      // create group box for labels and editable controls
      GroupBox groupBox = new GroupBox();
      groupBox.Parent = form; // set parent (will be added to the form's controls collection automatically)
      groupBox.Font = new Font(groupBox.Font, FontStyle.Bold);
      groupBox.Text = caption2;
      groupBox.Left = SPACING;
      groupBox.Top = SPACING;
      // create OK button
      Button okButton = new Button();
      okButton.Parent = form;             // set parent (will be added to the form's controls collection automatically)
      okButton.Text = "OK";               // set text for the button
      okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right; // anchor button at the right-down corner of form
      okButton.Width = 75;                // set width
      okButton.Height = 25;               // set height    
      okButton.Click += new EventHandler(okButton_Click); // register event handler
      // create Cancel button
      Button cancelButton = new Button();
      cancelButton.Parent = form;         // set parent (will be added to the form's controls collection automatically)
      cancelButton.Text = "Cancel";       // set text for the button
      cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right; // anchor button at the right-down corner of form
      cancelButton.Width = 75;            // set width
      cancelButton.Height = 25;           // set height    
      form.CancelButton = cancelButton;   // specifies this button as cancel button for the form
      // set form size
      form.ClientSize = new Size(640, dataEntries.Length * 30 + okButton.Height + BUTTON_WIDTH); // set window size
      // set form location - copy owner window position
      Point p = parent.PointToScreen(parent.ClientRectangle.Location);
      // Centres the form on the parent; when the form is wider than the parent the negative offset
      // is clamped so the form starts at the parent's client origin plus the offset.
      int extraPixels = (parent.Width - form.Width) / 2;
      int x = p.X + offsetX + extraPixels;
      if (x < p.X + offsetX)                // control outside window
        x = p.X + offsetX;
      form.Left = x;                        // set horizontal position of form
      extraPixels = (parent.Height - form.Height) / 2;
      int y = p.Y + offsetY + extraPixels;
      if (y < p.Y + offsetY)                // control outside window
        y = p.Y + offsetY; 
      form.Top = y;                         // set vertical position of form
      // set position/size of controls
      cancelButton.Left = form.ClientSize.Width - SPACING - okButton.Width;  // right-align buttons
      cancelButton.Top = form.ClientSize.Height - SPACING - okButton.Height; // bottom-align buttons
      okButton.Left = cancelButton.Left - okButton.Width - SPACING; // position OK button 
      okButton.Top = cancelButton.Top;      // set vertical position of OK button 
      // Leaves 10 pixels on each side, matching the group box left offset of SPACING.
      groupBox.Width = form.ClientSize.Width - ENTRY_HEIGHT; // set width of group box
      groupBox.Height = okButton.Top - ENTRY_HEIGHT;         // set height of group box
      // create and show entries
      for (int i = 0; i < dataEntries.Length; i++)
      { // create label
        Label label = new Label();             // create new label
        label.Parent = groupBox;               // set parent (will be added to the form's controls collection automatically)
        label.Font = new Font(label.Font, FontStyle.Regular);
        label.Text = dataEntries[i].label;     // set caption 
        label.AutoSize = false;                // disable autosize
        label.TextAlign = ContentAlignment.MiddleLeft; // left/center alignment
        label.Height = ENTRY_HEIGHT;           // set height
        label.Width = 200;                     // set width
        label.Left = SPACING;                  // set horizontal position
        // Row i sits at 20 + 30 * i inside the group box, matching the row height used for the
        // form size.
        label.Top = ENTRY_HEIGHT + i * 30;     // set vertical position
        // create and show input field
        switch (dataEntries[i].dataFormat)
        { // string text entry
          // These three formats share one text box; the type check happens only on OK.
          case DataEntry.DataFormat.StringData:
          // integer number entry
          case DataEntry.DataFormat.IntegerData:
          // floaint point number entry
          case DataEntry.DataFormat.FloatData:
            TextBox textBox = new TextBox();
            textBox.Parent = groupBox;         // set parent (will be added to the form's controls collection automatically)
            textBox.Font = new Font(textBox.Font, FontStyle.Regular);
            textBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right; // right-stretch text box
            textBox.Height = ENTRY_HEIGHT;     // set height
            textBox.Left = label.Right + SPACING; // position horizontally
            // Width is computed after Left so the box ends SPACING pixels from the group box's
            // right edge.
            textBox.Width = groupBox.ClientSize.Width - SPACING - textBox.Left; // ... and right-align
            textBox.Top = ENTRY_HEIGHT + i * 30; // position vertically
            if (dataEntries[i].usePasswordChar) // display input as password chars
              textBox.PasswordChar = '*';
            textBox.KeyDown += new KeyEventHandler(entryTextBox_KeyDown); // register handler
            // set default value if specified
            if (dataEntries[i].result != null) // default result specified
              textBox.Text = dataEntries[i].result.ToString(); 
            dataEntries[i].dataControl = textBox; // save created control for handling in next steps
            break;
          // decimal number entry
          case DataEntry.DataFormat.DecimalData:
            NumericUpDown numeric = new NumericUpDown();
            numeric.Parent = groupBox;       // set parent (will be added to the form's controls collection automatically)
            numeric.Font = new Font(numeric.Font, FontStyle.Regular);
            numeric.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right; // right-stretch numeric box
            numeric.Height = ENTRY_HEIGHT;   // set height
            numeric.Left = label.Right + SPACING; // position horizontally
            numeric.Width = groupBox.ClientSize.Width - SPACING - numeric.Left; // ... and right-align
            numeric.Top = ENTRY_HEIGHT + i * 30; // position vertically
            numeric.KeyDown += new KeyEventHandler(entryTextBox_KeyDown); // register handler
            // set min/max if specified
            if (dataEntries[i].dataValues != null)
            { // set min/max values
              // Minimum must be set before Maximum and both before Value, or an out-of-range value
              // throws; values are truncated to whole numbers.
              numeric.Minimum = Convert.ToInt32(dataEntries[i].dataValues[0]);
              numeric.Maximum = Convert.ToInt32(dataEntries[i].dataValues[1]);
            }
            // set default value if specified
            if (dataEntries[i].result != null) // default result specified
              numeric.Value = Convert.ToInt32(dataEntries[i].result);
            dataEntries[i].dataControl = numeric; // save created control for handling in next steps
            break;
          // list item selector
          case DataEntry.DataFormat.ListItemData:
            ComboBox combo = new ComboBox();   // create combo box
            combo.Parent = groupBox;           // set parent (will be added to the form's controls collection automatically)
            combo.Font = new Font(combo.Font, FontStyle.Regular);
            combo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right; // right-stretch combo box
            combo.Height = ENTRY_HEIGHT;       // set height
            combo.Left = label.Right + SPACING; // position horizontally
            combo.Width = groupBox.ClientSize.Width - SPACING - combo.Left; // ... and right-align
            combo.Top = ENTRY_HEIGHT + i * 30; // position vertically
            combo.DropDownStyle = ComboBoxStyle.DropDownList; // set drop-down list style
            combo.Items.AddRange(dataEntries[i].dataValues); // set data values
            // Setting index 0 throws when dataValues is empty; a default not found in the items
            // makes IndexOf return -1, which clears the selection.
            combo.SelectedIndex = 0;           // select first item by default
            combo.KeyDown += new KeyEventHandler(entryTextBox_KeyDown); // register handler
            // set default value if specified
            if (dataEntries[i].result != null) // default result specified
              combo.SelectedIndex = combo.Items.IndexOf(dataEntries[i].result); 
            dataEntries[i].dataControl = combo; // save created control for handling in next steps
            break;
          // date-time selector
          case DataEntry.DataFormat.TimeData:
            DateTimePicker picker = new DateTimePicker();
            // For TimeData the password flag is reused to switch the picker to a time-only
            // spinner.
            if (dataEntries[i].usePasswordChar)
            { // set time format
              picker.Format = DateTimePickerFormat.Time;
              picker.ShowUpDown = true;
            }
            picker.Parent = groupBox;          // set parent (will be added to the form's controls collection automatically)
            picker.Font = new Font(picker.Font, FontStyle.Regular);
            picker.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right; // right-stretch combo box
            picker.Height = ENTRY_HEIGHT;      // set height
            picker.Left = label.Right + SPACING; // position horizontally
            picker.Width = groupBox.ClientSize.Width - SPACING - picker.Left; // ... and right-align
            picker.Top = ENTRY_HEIGHT + i * 30; // position vertically
            // set default value if specified
            if (dataEntries[i].result != null) // default result specified
              picker.Value = (DateTime)dataEntries[i].result;
            dataEntries[i].dataControl = picker; // save created control for handling in next steps
            break;
          // boolean data
          case DataEntry.DataFormat.BooleanData:
            CheckBox checkBox = new CheckBox();
            checkBox.Parent = groupBox;        // set parent (will be added to the form's controls collection automatically)
            checkBox.Font = new Font(checkBox.Font, FontStyle.Regular);
            checkBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right; // right-stretch check box
            checkBox.Height = ENTRY_HEIGHT;    // set height
            checkBox.Left = label.Right + SPACING; // position horizontally
            checkBox.Width = groupBox.ClientSize.Width - SPACING - checkBox.Left; // ... and right-align
            checkBox.Top = ENTRY_HEIGHT + i * 30; // position vertically
            // set label caption if specified explicitly
            if (dataEntries[i].dataValues != null)
              checkBox.Text = dataEntries[i].dataValues[0].ToString();
            // set default value if specified
            if (dataEntries[i].result != null) // default result specified
              checkBox.Checked = (bool)dataEntries[i].result;
            dataEntries[i].dataControl = checkBox; // save created control for handling in next steps
            break;
          // file name entry
          case DataEntry.DataFormat.FileNameData:
            TextBox textBoxF = new TextBox();
            textBoxF.Parent = groupBox;         // set parent (will be added to the form's controls collection automatically)
            textBoxF.Font = new Font(textBoxF.Font, FontStyle.Regular);
            textBoxF.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right; // right-stretch text box
            textBoxF.Height = ENTRY_HEIGHT;     // set height
            textBoxF.Left = label.Right + SPACING; // position horizontally
            // Leaves room for the browse button of BUTTON_WIDTH to its right.
            textBoxF.Width = groupBox.ClientSize.Width - ENTRY_HEIGHT - textBoxF.Left - BUTTON_WIDTH; // ... and right-align
            textBoxF.Top = ENTRY_HEIGHT + i * 30; // position vertically
            textBoxF.ReadOnly = true;          // text box is readonly due to file name is grown by browsing only
            // set default value if specified
            if (dataEntries[i].result != null) // default result specified
              textBoxF.Text = dataEntries[i].result.ToString();
            // The browse handler reads this as a string array of extensions to build the dialog
            // filter.
            textBoxF.Tag = dataEntries[i].dataValues; // save data values (file extensions)
            dataEntries[i].dataControl = textBoxF; // save created control for handling in next steps
            // show button for browsing file
            Button button = new Button();
            button.Parent = groupBox;
            button.Font = new Font(textBoxF.Font, FontStyle.Regular);
            button.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            button.Height = ENTRY_HEIGHT;
            button.Width = BUTTON_WIDTH;
            // Same right margin as other controls so the button ends where they do.
            button.Left = groupBox.ClientSize.Width - SPACING - BUTTON_WIDTH;
            button.Top = ENTRY_HEIGHT + i * 30;
            button.Text = "...";
            button.Tag = textBoxF;             // save text box for next handling
            button.Click += new EventHandler(entryButton_Click1);
            break;
          // directory entry
          case DataEntry.DataFormat.DirectoryNameData:
            TextBox textBoxD = new TextBox();
            textBoxD.Parent = groupBox;         // set parent (will be added to the form's controls collection automatically)
            textBoxD.Font = new Font(textBoxD.Font, FontStyle.Regular);
            textBoxD.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right; // right-stretch text box
            textBoxD.Height = ENTRY_HEIGHT;     // set height
            textBoxD.Left = label.Right + SPACING; // position horizontally
            textBoxD.Width = groupBox.ClientSize.Width - ENTRY_HEIGHT - textBoxD.Left - BUTTON_WIDTH; // ... and right-align
            textBoxD.Top = ENTRY_HEIGHT + i * 30; // position vertically
            textBoxD.ReadOnly = true;          // text box is readonly due to directory name is grown by browsing only
            // set default value if specified
            if (dataEntries[i].result != null) // default result specified
              textBoxD.Text = dataEntries[i].result.ToString();
            dataEntries[i].dataControl = textBoxD; // save created control for handling in next steps
            // show button for browsing file
            Button buttonD = new Button();
            buttonD.Parent = groupBox;
            buttonD.Font = new Font(textBoxD.Font, FontStyle.Regular);
            buttonD.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonD.Height = ENTRY_HEIGHT;
            buttonD.Width = BUTTON_WIDTH;
            buttonD.Left = groupBox.ClientSize.Width - SPACING - BUTTON_WIDTH;
            buttonD.Top = ENTRY_HEIGHT + i * 30;
            buttonD.Text = "...";
            buttonD.Tag = textBoxD;            // save text box for next handling
            buttonD.Click += new EventHandler(entryButton_Click2);
            break;
        }
      }
      // show modal form
      return (form.ShowDialog() == DialogResult.OK);
    }


    /// <summary>
    /// Set file name for file entry
    /// </summary>
    /// <param name="sender">Pressed button</param>
    /// <param name="e">Event arguments</param>
    private static void entryButton_Click1(object sender, EventArgs e)
    { // create open file dialog
      OpenFileDialog dlgOpenFile = new OpenFileDialog();
      // The button's Tag holds the text box it fills.
      TextBox textBox = (sender as Button).Tag as TextBox; // get text box
      dlgOpenFile.FileName = textBox.Text;  // set default file name
      // set file filters by checking TextBox.Tag string
      if (textBox.Tag != null)
      { // data is array of extensions (in lower case)
        string filter = "";                // filter string
        foreach (string s in textBox.Tag as string[])
          filter += "Files " + s.ToUpper() + "|*." + s + "|"; // append new filter
        // An empty array leaves the filter empty, so Remove at -1 throws.
        dlgOpenFile.Filter = filter.Remove(filter.Length - 1, 1); // remove last | symbol 
      }
      else
        dlgOpenFile.Filter = "All files|*.*";
      // show modal dialog
      if (dlgOpenFile.ShowDialog() == DialogResult.OK)
        textBox.Text = dlgOpenFile.FileName; // set new file name
      // clean up
      dlgOpenFile.Dispose();
    }


    /// <summary>
    /// Set directory name for directory entry
    /// </summary>
    /// <param name="sender">Pressed button</param>
    /// <param name="e">Event arguments</param>
    private static void entryButton_Click2(object sender, EventArgs e)
    { // create open directory dialog
      FolderBrowserDialog dlgFolder = new FolderBrowserDialog();
      dlgFolder.SelectedPath = ((sender as Button).Tag as TextBox).Text; // set default path
      // show modal dialog
      if (dlgFolder.ShowDialog() == DialogResult.OK)
        ((sender as Button).Tag as TextBox).Text = dlgFolder.SelectedPath; // set new path
      // clean up
      dlgFolder.Dispose();
    }


    /// <summary>
    /// Select control index
    /// </summary>
    /// <param name="sender">Editbox</param>
    /// <param name="e">Event data</param>
    private static void entryTextBox_KeyDown(object sender, KeyEventArgs e)
    { // treat Enter key and switch to controls
      // The control sits in the group box, which sits in the form, so two Parent steps reach the
      // form.
      Form form = (sender as Control).Parent.Parent as Form;
      switch (e.KeyCode)
      { // select next control
        case Keys.Enter: 
          // Enter moves focus to the next tab stop, wrapping around, rather than closing the
          // dialog.
          form.SelectNextControl(sender as Control, true, true, true, false);
          break;
      }
    }


    /// <summary>
    /// Handle OK click
    /// </summary>
    /// <param name="sender">OK button</param>
    /// <param name="e">Event arguments</param>
    private static void okButton_Click(object sender, EventArgs e)
    { // get parent form
      // The form is closed only by setting DialogResult at the end; any early return keeps it open
      // with results already saved for earlier entries.
      Form form = (sender as Button).Parent as Form;
      // save all values
      for (int i = 0; i < _dataEntries.Length; i++)
      { // show and check input
        switch (_dataEntries[i].dataFormat)
        {
          case DataEntry.DataFormat.StringData:
            TextBox textBox = _dataEntries[i].dataControl as TextBox;
            // check required field
            if (_dataEntries[i].isRequired && textBox.Text == "")
            {
              MessageBox.Show("You must set value of field [" + _dataEntries[i].label + "]!", "Data input error", MessageBoxButtons.OK, MessageBoxIcon.Error);
              return;
            }
            // check for password dialog
            if (_dataEntries[i].usePasswordChar && 
                _dataEntries[i].link == null && textBox.Text == "" &&
                MessageBox.Show("Are you sure want to leave empty field [" + _dataEntries[i].label + "]?", "Confirmation", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
              return;
            // save value
            _dataEntries[i].result = textBox.Text;
            break;
          case DataEntry.DataFormat.FloatData:
            textBox = _dataEntries[i].dataControl as TextBox;
            // check required field
            if (_dataEntries[i].isRequired && textBox.Text == "")
            {
              MessageBox.Show("You must set value of field [" + _dataEntries[i].label + "]!", "Data input error", MessageBoxButtons.OK, MessageBoxIcon.Error);
              return;
            }
            // an empty optional field gives no value
            if (textBox.Text == "")
            {
              _dataEntries[i].result = null;
              break;
            }
            // check type
            try
            {
              // Float input is stored as decimal and parsed with the current culture.
              _dataEntries[i].result = Convert.ToDecimal(textBox.Text);
            }
            catch
            {
              MessageBox.Show("Field [" + _dataEntries[i].label + "] has invalid value!", "Data input error", MessageBoxButtons.OK, MessageBoxIcon.Error);
              return;
            }
            break;
          case DataEntry.DataFormat.IntegerData:
            textBox = _dataEntries[i].dataControl as TextBox;
            // check required field
            if (_dataEntries[i].isRequired && textBox.Text == "")
            {
              MessageBox.Show("You must set value of field [" + _dataEntries[i].label + "]!", "Data input error", MessageBoxButtons.OK, MessageBoxIcon.Error);
              return;
            }
            // an empty optional field gives no value
            if (textBox.Text == "")
            {
              _dataEntries[i].result = null;
              break;
            }
            // check type
            try
            {
              _dataEntries[i].result = Convert.ToInt32(textBox.Text);
            }
            catch
            {
              MessageBox.Show("Field [" + _dataEntries[i].label + "] has invalid value!", "Data input error", MessageBoxButtons.OK, MessageBoxIcon.Error);
              return;
            }
            break;
          case DataEntry.DataFormat.ListItemData:
            ComboBox combo = _dataEntries[i].dataControl as ComboBox;
            // List results are the selected index, not the item, and -1 when nothing is selected.
            _dataEntries[i].result = combo.SelectedIndex;
            break;
          case DataEntry.DataFormat.TimeData:
            DateTimePicker picker = _dataEntries[i].dataControl as DateTimePicker;
            _dataEntries[i].result = picker.Value;
            break;
          case DataEntry.DataFormat.DecimalData:
            NumericUpDown numeric = _dataEntries[i].dataControl as NumericUpDown;
            _dataEntries[i].result = numeric.Value;
            break;
          case DataEntry.DataFormat.BooleanData:
            CheckBox checkBox = _dataEntries[i].dataControl as CheckBox;
            _dataEntries[i].result = checkBox.Checked;
            break;
          case DataEntry.DataFormat.FileNameData:
            textBox = _dataEntries[i].dataControl as TextBox;
            // check required field
            if (_dataEntries[i].isRequired && !File.Exists(textBox.Text))
            {
              MessageBox.Show("You must select file in field [" + _dataEntries[i].label + "]!", "Data input error", MessageBoxButtons.OK, MessageBoxIcon.Error);
              return;
            }
            _dataEntries[i].result = textBox.Text;
            break;
          case DataEntry.DataFormat.DirectoryNameData:
            textBox = _dataEntries[i].dataControl as TextBox;
            // check required field
            if (_dataEntries[i].isRequired && !Directory.Exists(textBox.Text))
            {
              MessageBox.Show("You must select folder in field [" + _dataEntries[i].label + "]!", "Data input error", MessageBoxButtons.OK, MessageBoxIcon.Error);
              return;
            }
            _dataEntries[i].result = textBox.Text;
            break;
        }
        // check linked values
        if (_dataEntries[i].link != null) // entry is linked
        { // check string data
          switch (_dataEntries[i].dataFormat)
          {
            case DataEntry.DataFormat.StringData:
              // The linked entry must already have a result, so it has to precede this one or have
              // a default.
              if (_dataEntries[i].result.ToString() != _dataEntries[i].link.result.ToString())
              { // not equal - show message
                MessageBox.Show("Fields [" + _dataEntries[i].label + "] and [" + _dataEntries[i].link.label + "] must contain equal values!", "Data input error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
              }
              break;
          }
        }
      }
      // set result value
      form.DialogResult = DialogResult.OK;
    }


    /// <summary>
    /// Smart case only one word
    /// </summary>
    /// <param name="value">string</param>
    /// <returns>string</returns>
    private static string SmartCaseWord(string value)
    { // check remaining string length
      // Throws on null; only the empty string returns early.
      if (value == "")
        return "";
      // make lower case
      value = value.ToLower();
      // make upper case on first char
      return value[0].ToString().ToUpper() + value.Remove(0, 1);
    }


    /// <summary>
    /// Smart case string
    /// </summary>
    /// <param name="value">string</param>
    /// <returns>string</returns>
    public static string SmartCaseWords(string value)
    { // check remaining string length
      if (value == "")
        return "";
      // trim string
      value = value.Trim();
      // process before '-'
      string[] words = value.Split('-');
      for (int i = 0; i < words.Length; i++)
        words[i] = SmartCaseWord(words[i]);
      return string.Join("-", words);
    }


    /// <summary>
    /// Smart increment
    /// </summary>
    /// <param name="value">string</param>
    /// <returns>string</returns>
    public static string SmartIncrement(string value)
    { // check empty value
      if (value == "")
        return "";
      // extract digits from end of string
      int numb = 0;
      string words = "";
      bool extracted = false;
      // Grows a prefix one character at a time while it still parses as an int, keeping the
      // longest; "12ab" gives 12 and "ab", returning "13ab".
      for (int i = 1; i <= value.Length; i++)
      { // extract digits
        if (char.IsWhiteSpace(value[i - 1]))
          break;
        try
        { // check for up
          // A leading sign or space also parses, so "-5x" gives -4x; a prefix beyond int range
          // stops the scan.
          numb = Convert.ToInt32(value.Substring(0, i));
          // extract words if no error
          words = value.Substring(i, value.Length - i);
          extracted = true;
        }
        catch { break; }
      }
      // increment
      if (extracted)
        return ++numb + words;
      // Returned unchanged when the value does not start with a number.
      return value;
    }


    /// <summary>
    /// Remove invalid symbols for pass2516 or similar format
    /// </summary>
    /// <param name="value">string</param>
    /// <returns>string</returns>
    private static string RemoveInvalidSymbols(string value)
    { // convert to upper case
      // Upper-casing first lets the table list only capital Latin and Cyrillic letters.
      value = value.ToUpper();
      // rebuild
      string result = "";
      foreach (char ch in value)
      {
        switch ((int)ch)
        { // check special chars
          case 1025: // Ё
          case 1040: // А
          case 1041: // Б
          case 1042: // В
          case 1043: // Г
          case 1044: // Д
          case 1045: // Е
          case 1046: // Ж
          case 1047: // З
          case 1048: // И
          case 1049: // Й
          case 1050: // К
          case 1051: // Л
          case 1052: // М
          case 1053: // Н
          case 1054: // О
          case 1055: // П
          case 1056: // Р
          case 1057: // С
          case 1058: // Т
          case 1059: // У
          case 1060: // Ф
          case 1061: // Х
          case 1062: // Ц
          case 1063: // Ч
          case 1064: // Ш
          case 1065: // Щ
          case 1066: // Ъ
          case 1067: // Ы
          case 1068: // Ь
          case 1069: // Э
          case 1070: // Ю
          case 1071: // Я
          case 32: // space
          case 45: // -
          case 46: // .
          case 47: // /
          case 48: // 0
          case 49: // 1
          case 50: // 2
          case 51: // 3
          case 52: // 4
          case 53: // 5
          case 54: // 6
          case 55: // 7
          case 56: // 8
          case 57: // 9
          case 65: // A
          case 66: // B
          case 67: // C
          case 68: // D
          case 69: // E
          case 70: // F
          case 71: // G
          case 72: // H
          case 73: // I
          case 74: // J
          case 75: // K
          case 76: // L
          case 77: // M
          case 78: // N
          case 79: // O
          case 80: // P
          case 81: // Q
          case 82: // R
          case 83: // S
          case 84: // T
          case 85: // U
          case 86: // V
          case 87: // W
          case 88: // X
          case 89: // Y
          case 90: // Z
            // Keeps capital Cyrillic and Latin letters, digits, space, hyphen, dot and slash;
            // every other character is dropped.
            result += ch;
            break;
          // skip unused chars
          default: break;
        }
      }
      return result;
    }


    /// <summary>
    /// Check for pure Latin string
    /// </summary>
    /// <param name="value">string</param>
    /// <returns>true if pure latin string</returns>
    private static bool IsLatinString(string value)
    { // check special chars
      // Expects upper-case input; an empty string counts as Latin.
      foreach (char ch in value)
      {
        switch ((int)ch)
        { // check special chars
          case 45: // -
          case 48: // 0
          case 49: // 1
          case 50: // 2
          case 51: // 3
          case 52: // 4
          case 53: // 5
          case 54: // 6
          case 55: // 7
          case 56: // 8
          case 57: // 9
          case 65: // A
          case 66: // B
          case 67: // C
          case 68: // D
          case 69: // E
          case 70: // F
          case 71: // G
          case 72: // H
          case 73: // I
          case 74: // J
          case 75: // K
          case 76: // L
          case 77: // M
          case 78: // N
          case 79: // O
          case 80: // P
          case 81: // Q
          case 82: // R
          case 83: // S
          case 84: // T
          case 85: // U
          case 86: // V
          case 87: // W
          case 88: // X
          case 89: // Y
          case 90: // Z
            break;
          // return if not latin
          default: return false;
        }
      }
      return true;
    }


    /// <summary>
    /// Return structure of the first four symbols as С (consonant) and Г (vowel)
    /// </summary>
    /// <param name="value">string</param>
    /// <returns>four chars of С and Г</returns>
    private static string GetStringStructure(string value)
    { // check first four chars
      string result = "";
      // Reads exactly four characters, so the word must be at least four long; callers pass only
      // words of five or more.
      for (int i = 0; i < 4; i++)
      { // check vowels
        // Only capital Cyrillic vowels count; anything else, including Latin letters and digits,
        // is a consonant.
        switch ((int)value[i])
        {
          case 1025: // Ё
          case 1040: // А
          case 1045: // Е
          case 1048: // И
          case 1054: // О
          case 1059: // У
          case 1067: // Ы
          case 1069: // Э
          case 1070: // Ю
          case 1071: // Я
            result += 'Г';
            break;
          // consonant
          default: result += 'С'; break;
        }
      }
      return result;
    }


    /// <summary>
    /// Smart shortening string
    /// </summary>
    /// <param name="value">string</param>
    /// <param name="length">new string length</param>
    /// <returns></returns>
    public static string SmartShorten(string value, int length)
    { // check early exit
      // Throws on null; a value that already fits is returned untouched, without symbol removal or
      // upper-casing.
      if (value.Length <= length)
        return value;
      // trim and remove unallowed symbols
      value = RemoveInvalidSymbols(value);
      if (value.Length <= length)
        return value;
      // parse words
      string[] words = value.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
      string result = "";
      string structure;
      int last;
      foreach (string word in words)
        if (word.Length < 5) // check for short word
          result += word + " ";
        else
        {
          // A word already ending with a dot gets no space appended, so it joins the next word.
          if (word.EndsWith("."))
            result += word;
          else
            if (IsLatinString(word))
              result += word + " ";
            else
            { // check for 4-syllable
              structure = GetStringStructure(word);
              // search last C
              last = 1;
              // Cuts after the last consonant in the first four letters; "СГСГ" keeps 3 letters,
              // all vowels keep 1.
              for (int i = 3; i >= 0; i--)
                if (structure[i] == 'С')
                {
                  last = i + 1;
                  break;
                }
              result += word.Substring(0, last) + ".";
            }
        }
      // return first 'length' symbols
      if (result.Length > length)
        result = result.Remove(length);
      // Trimming runs after the cut, so the result can be shorter than the length.
      return result.Trim();
    }


  }


}
