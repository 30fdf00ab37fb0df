/*
 * Provides WinForms helpers: a registry of open forms matched by caption, a modal data-entry
 * dialog built from an array of DataEntry descriptions, and string helpers that capitalise words,
 * increment a leading number and abbreviate text. ShowDataEntryForm creates one label and one
 * editor per entry, stores each editor in the entry's dataControl, keeps the array in the static
 * _dataEntries and then blocks in ShowDialog. okButton_Click reads the editors back through that
 * shared field, validates them in array order and writes each result. Browse buttons and the
 * Enter-key handler find their controls through the Tag and Parent links set while the dialog is
 * built.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;

namespace Support
{
	public class CustomForms
	{
		/// <summary>
		/// Gap in pixels between controls and between controls and the dialog edges.
		/// </summary>
		const int SPACING = 10;
		/// <summary>
		/// Height of every editor row; also used as the group box inset and as the top offset of
		/// the first row.
		/// </summary>
		const int ENTRY_HEIGHT = 20;
		/// <summary>
		/// Width of the "..." browse buttons; ShowDataEntryForm also adds it to the client height
		/// as bottom padding.
		/// </summary>
		const int BUTTON_WIDTH = 50;

		/// <summary>
		/// Created on the first AddNewForm call; a form stays listed until its FormClosed event
		/// removes it.
		/// </summary>
		static ArrayList _openedForms = null;

		/// <summary>
		/// Matches forms by caption. If an open form has the same Text, closeExisting true closes
		/// it and registers newForm; closeExisting false restores and raises the old form and
		/// returns false without registering newForm. A true result means newForm is listed and
		/// will be removed when it closes.
		/// </summary>
		public static bool AddNewForm(Form newForm, bool closeExisting)
		{
			if (_openedForms == null)
				_openedForms = new ArrayList();

			foreach (Form form in _openedForms)
			{
				if (form.Text == newForm.Text)
				{
					if (closeExisting)
					{
						// Closing can fire form_FormClosed, which removes this form from the list
						// being enumerated, so the loop must stop right after Close.
						form.Close();
						break;
					}
					else
					{
						// A minimised form would stay hidden after BringToFront, so it is restored
						// to Normal first.
						form.WindowState = FormWindowState.Normal;
						form.BringToFront();

						return false;
					}
				}
			}

			_openedForms.Add(newForm);
			// This handler keeps the list in step with the forms that are really open.
			newForm.FormClosed += new FormClosedEventHandler(form_FormClosed);

			return true;
		}

		/// <summary>
		/// The null check covers a close event that arrives before any list exists; Remove does
		/// nothing if the sender is not listed.
		/// </summary>
		static void form_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (_openedForms == null)
				return;

			Form frm = sender as Form;
			_openedForms.Remove(frm);
		}

		/// <summary>
		/// Holds the array from the latest ShowDataEntryForm call so that okButton_Click, a static
		/// event handler, can reach the entries and their editors.
		/// </summary>
		static DataEntry[] _dataEntries;

		/// <summary>
		/// Shows a modal dialog with one row per entry, placed at the parent's client origin plus
		/// the offsets and centred over the parent where it fits. Returns true only when
		/// okButton_Click validated every entry and set DialogResult.OK; each entry's result then
		/// holds the value entered. Any existing result is used to pre-fill its editor.
		/// </summary>
		public static bool ShowDataEntryForm(
			Form parent,
			int offsetX,
			int offsetY,
			string caption1,
			string caption2,
			ref DataEntry[] dataEntries)
		{
			_dataEntries = dataEntries;

			Form frmMain = new Form();
			frmMain.Text = caption1;
			frmMain.MinimizeBox = false;
			frmMain.MaximizeBox = false;
			frmMain.StartPosition = FormStartPosition.Manual;
			frmMain.FormBorderStyle = FormBorderStyle.FixedDialog;

			GroupBox grbMain = new GroupBox();
			grbMain.Parent = frmMain;
			grbMain.Font = new Font(grbMain.Font, FontStyle.Bold);
			grbMain.Text = caption2;
			grbMain.Left = SPACING;
			grbMain.Top = SPACING;

			Button btnOK = new Button();
			btnOK.Parent = frmMain;
			btnOK.Text = "OK";
			btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnOK.Width = 75;
			btnOK.Height = 25;
			// Only OK has a Click handler, and it has no DialogResult of its own, so the dialog
			// closes with OK only after validation passes.
			btnOK.Click += new EventHandler(okButton_Click);

			Button btnCancel = new Button();
			btnCancel.Parent = frmMain;
			btnCancel.Text = "Cancel";
			btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnCancel.Width = 75;
			btnCancel.Height = 25;
			// Esc triggers btnCancel, and the dialog then returns false without touching any
			// result.
			frmMain.CancelButton = btnCancel;

			// Three rows at 30 pixels each plus the 25-pixel button height and 50 pixels of
			// padding give a client height of 90 + 25 + 50 = 165; the width is always 640.
			frmMain.ClientSize = new Size(
					640,
					dataEntries.Length * 30 + 
					btnOK.Height +
					BUTTON_WIDTH);
			
			// The parent's client origin in screen coordinates is needed because the dialog uses a
			// manual start position in screen space.
			Point parentLocation = parent.PointToScreen(parent.ClientRectangle.Location);

			// Centres horizontally over the parent and clamps so the dialog never starts left of
			// origin + offsetX; with a 400-pixel parent and a wider dialog, (400 - width) / 2 is
			// negative and the clamp applies.
			int x = parentLocation.X + offsetX + (parent.Width - frmMain.Width) / 2;
			if (x < parentLocation.X + offsetX)
				x = parentLocation.X + offsetX;
			frmMain.Left = x;

			int y = parentLocation.Y + offsetY + (parent.Height - frmMain.Height) / 2;
			if (y < parentLocation.Y + offsetY)
				y = parentLocation.Y + offsetY;
			frmMain.Top = y;

			// Cancel sits SPACING from the bottom-right corner and OK sits SPACING to its left;
			// both buttons are 75 wide.
			btnCancel.Left = frmMain.ClientSize.Width - SPACING - btnOK.Width;
			btnCancel.Top = frmMain.ClientSize.Height - SPACING - btnOK.Height;

			btnOK.Left = btnCancel.Left - btnOK.Width - SPACING;
			btnOK.Top = btnCancel.Top;

			// The group box keeps a 20-pixel margin overall and ends 20 pixels above the buttons.
			grbMain.Width = frmMain.ClientSize.Width - ENTRY_HEIGHT;
			grbMain.Height = btnOK.Top - ENTRY_HEIGHT;

			for (int i = 0; i < dataEntries.Length; i++)
			{
				Label lblEntry = new Label();
				lblEntry.Parent = grbMain;

				lblEntry.Font = new Font(lblEntry.Font, FontStyle.Regular);
				lblEntry.Text = dataEntries[i].label;

				lblEntry.AutoSize = false;
				lblEntry.TextAlign = ContentAlignment.MiddleLeft;
				lblEntry.Height = ENTRY_HEIGHT;
				lblEntry.Width = 200;

				lblEntry.Left = SPACING;
				// Row i sits at 20 + 30·i inside the group box, matching the 30 pixels per entry
				// used for the client height.
				lblEntry.Top = ENTRY_HEIGHT + i * 30;
				
				switch (dataEntries[i].dataFormat)
				{
					case DataEntry.DataFormat.StringData:
					case DataEntry.DataFormat.IntegerData:
					case DataEntry.DataFormat.FloatData:
					{
						TextBox txtEntry = new TextBox();
						txtEntry.Parent = grbMain;
						
						txtEntry.Font = new Font(txtEntry.Font, FontStyle.Regular);
						txtEntry.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

						txtEntry.Height = ENTRY_HEIGHT;

						txtEntry.Left = lblEntry.Right + SPACING;
						txtEntry.Width = grbMain.ClientSize.Width - SPACING - txtEntry.Left;

						txtEntry.Top = ENTRY_HEIGHT + i * 30;
						
						// Text-based formats share one TextBox; usePasswordChar masks the input
						// with '*'.
						if (dataEntries[i].usePasswordChar)
							txtEntry.PasswordChar = '*';

						txtEntry.KeyDown += new KeyEventHandler(entryTextBox_KeyDown);

						// The existing result is shown as text whatever its type; okButton_Click
						// converts the text again on OK.
						if (dataEntries[i].result != null)
							txtEntry.Text = dataEntries[i].result.ToString();

						dataEntries[i].dataControl = txtEntry;
						break;
					}
					
					case DataEntry.DataFormat.DecimalData:
					{
						NumericUpDown nudEntry = new NumericUpDown();
						nudEntry.Parent = grbMain;
						
						nudEntry.Font = new Font(nudEntry.Font, FontStyle.Regular);
						nudEntry.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

						nudEntry.Height = ENTRY_HEIGHT;

						nudEntry.Left = lblEntry.Right + SPACING;
						nudEntry.Width = grbMain.ClientSize.Width - SPACING - nudEntry.Left;

						nudEntry.Top = ENTRY_HEIGHT + i * 30;
						
						nudEntry.KeyDown += new KeyEventHandler(entryTextBox_KeyDown);

						// dataValues[0] and dataValues[1] set Minimum and Maximum; they are
						// converted to Int32, so fractional bounds are rounded.
						if (dataEntries[i].dataValues != null)
						{
							nudEntry.Minimum =
								Convert.ToInt32(dataEntries[i].dataValues[0]);
							nudEntry.Maximum =
								Convert.ToInt32(dataEntries[i].dataValues[1]);
						}

						if (dataEntries[i].result != null)
							nudEntry.Value =
								Convert.ToInt32(dataEntries[i].result);

						dataEntries[i].dataControl = nudEntry;
						break;
					}

					case DataEntry.DataFormat.ListItemData:
					{
						ComboBox cmbEntry = new ComboBox();
						cmbEntry.Parent = grbMain;
						
						cmbEntry.Font = new Font(cmbEntry.Font, FontStyle.Regular);
						cmbEntry.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

						cmbEntry.Height = ENTRY_HEIGHT;

						cmbEntry.Left = lblEntry.Right + SPACING;
						cmbEntry.Width = grbMain.ClientSize.Width - SPACING - cmbEntry.Left;

						cmbEntry.Top = ENTRY_HEIGHT + i * 30;
						
						// DropDownList allows only items from dataValues; index 0 is selected
						// first so that a list always has a choice.
						cmbEntry.DropDownStyle = ComboBoxStyle.DropDownList;
						cmbEntry.Items.AddRange(dataEntries[i].dataValues);
						cmbEntry.SelectedIndex = 0;

						cmbEntry.KeyDown += new KeyEventHandler(entryTextBox_KeyDown);

						// The preset result is looked up as an item value, and IndexOf returns -1
						// when it is missing, which leaves nothing selected; on OK the selected
						// index, not the item, is stored as result.
						if (dataEntries[i].result != null)
							cmbEntry.SelectedIndex = 
								cmbEntry.Items.IndexOf(dataEntries[i].result);

						dataEntries[i].dataControl = cmbEntry;
						break;
					}

					case DataEntry.DataFormat.TimeData:
					{
						DateTimePicker dtpEntry = new DateTimePicker();
						// For TimeData the usePasswordChar flag switches the picker to a time-only
						// display with an up-down spinner.
						if (dataEntries[i].usePasswordChar)
						{
							dtpEntry.Format = DateTimePickerFormat.Time;
							dtpEntry.ShowUpDown = true;
						}
						dtpEntry.Parent = grbMain;
						
						dtpEntry.Font = new Font(dtpEntry.Font, FontStyle.Regular);
						dtpEntry.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

						dtpEntry.Height = ENTRY_HEIGHT;

						dtpEntry.Left = lblEntry.Right + SPACING;
						dtpEntry.Width = grbMain.ClientSize.Width - SPACING - dtpEntry.Left;

						dtpEntry.Top = ENTRY_HEIGHT + i * 30;

						if (dataEntries[i].result != null)
							dtpEntry.Value = (DateTime)dataEntries[i].result;

						dataEntries[i].dataControl = dtpEntry;
						break;
					}

					case DataEntry.DataFormat.BooleanData:
					{
						CheckBox chkEntry = new CheckBox();
						chkEntry.Parent = grbMain;
						
						chkEntry.Font = new Font(chkEntry.Font, FontStyle.Regular);
						chkEntry.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

						chkEntry.Height = ENTRY_HEIGHT;

						chkEntry.Left = lblEntry.Right + SPACING;
						chkEntry.Width = grbMain.ClientSize.Width - SPACING - chkEntry.Left;

						chkEntry.Top = ENTRY_HEIGHT + i * 30;
						
						// dataValues[0], when present, becomes the checkbox caption.
						if (dataEntries[i].dataValues != null)
							chkEntry.Text = dataEntries[i].dataValues[0].ToString();

						if (dataEntries[i].result != null)
							chkEntry.Checked = (bool)dataEntries[i].result;

						dataEntries[i].dataControl = chkEntry;
						break;
					}

					case DataEntry.DataFormat.FileNameData:
					{
						TextBox txtEntry = new TextBox();
						txtEntry.Parent = grbMain;

						txtEntry.Font = new Font(txtEntry.Font, FontStyle.Regular);
						txtEntry.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

						txtEntry.Height = ENTRY_HEIGHT;

						txtEntry.Left = lblEntry.Right + SPACING;
						// The read-only box is narrowed by the button width plus margins so the
						// "..." button fits at the right edge with a SPACING gap.
						txtEntry.Width = grbMain.ClientSize.Width - ENTRY_HEIGHT - txtEntry.Left - BUTTON_WIDTH;

						txtEntry.Top = ENTRY_HEIGHT + i * 30;
						
						txtEntry.ReadOnly = true;

						if (dataEntries[i].result != null)
							txtEntry.Text = dataEntries[i].result.ToString();

						// dataValues is kept in Tag as the extension list that entryButton_Click1
						// turns into the dialog filter.
						txtEntry.Tag = dataEntries[i].dataValues;
						dataEntries[i].dataControl = txtEntry;

						Button btnEntry = new Button();
						btnEntry.Parent = grbMain;

						btnEntry.Font = new Font(txtEntry.Font, FontStyle.Regular);
						btnEntry.Anchor = AnchorStyles.Top | AnchorStyles.Right;

						btnEntry.Height = ENTRY_HEIGHT;
						btnEntry.Width = BUTTON_WIDTH;

						btnEntry.Left = grbMain.ClientSize.Width - SPACING - BUTTON_WIDTH;
						btnEntry.Top = ENTRY_HEIGHT + i * 30;
						btnEntry.Text = "...";

						// The button's Tag links to its text box so the shared click handler knows
						// which field to fill.
						btnEntry.Tag = txtEntry;
						btnEntry.Click += new EventHandler(entryButton_Click1);

						break;
					}

					case DataEntry.DataFormat.DirectoryNameData:
					{
						TextBox txtEntry = new TextBox();
						txtEntry.Parent = grbMain;

						txtEntry.Font = new Font(txtEntry.Font, FontStyle.Regular);
						txtEntry.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

						txtEntry.Height = ENTRY_HEIGHT;

						txtEntry.Left = lblEntry.Right + SPACING;
						txtEntry.Width = grbMain.ClientSize.Width - ENTRY_HEIGHT - txtEntry.Left - BUTTON_WIDTH;

						txtEntry.Top = ENTRY_HEIGHT + i * 30;
						
						txtEntry.ReadOnly = true;

						if (dataEntries[i].result != null)
							txtEntry.Text = dataEntries[i].result.ToString();

						dataEntries[i].dataControl = txtEntry;

						Button btnEntry = new Button();
						btnEntry.Parent = grbMain;

						btnEntry.Font = new Font(txtEntry.Font, FontStyle.Regular);
						btnEntry.Anchor = AnchorStyles.Top | AnchorStyles.Right;

						btnEntry.Height = ENTRY_HEIGHT;
						btnEntry.Width = BUTTON_WIDTH;

						btnEntry.Left = grbMain.ClientSize.Width - SPACING - BUTTON_WIDTH;
						btnEntry.Top = ENTRY_HEIGHT + i * 30;
						btnEntry.Text = "...";

						btnEntry.Tag = txtEntry;
						btnEntry.Click += new EventHandler(entryButton_Click2);

						break;
					}
				}
			}
			
			// Blocks until the dialog closes; OK is returned only when okButton_Click set it.
			return frmMain.ShowDialog() == DialogResult.OK;
		}

		/// <summary>
		/// Opens a file dialog starting from the current text and writes the chosen path back into
		/// the linked read-only box.
		/// </summary>
		static void entryButton_Click1(object sender, EventArgs e)
		{
			OpenFileDialog dlgFile = new OpenFileDialog();

			TextBox txtEntry = (sender as Button).Tag as TextBox;
			dlgFile.FileName = txtEntry.Text;

			if (txtEntry.Tag != null)
			{
				string extList = "";

				string[] extensions = txtEntry.Tag as string[];
				// Extensions are given without a dot; {"txt", "csv"} builds "Files TXT|*.txt|Files
				// CSV|*.csv|" and the trailing '|' is then removed.
				foreach (string ext in extensions)
					extList += "Files " + ext.ToUpper() + "|*." + ext + "|";
				dlgFile.Filter = extList.Remove(extList.Length - 1, 1);
			}
			else
			{
				dlgFile.Filter = "All files|*.*";
			}

			// On cancel the text box keeps its previous value.
			if (dlgFile.ShowDialog() == DialogResult.OK)
			{
				txtEntry.Text = dlgFile.FileName;
			}
			dlgFile.Dispose();
		}

		/// <summary>
		/// Same flow as entryButton_Click1 but for folders, starting from the path already in the
		/// box.
		/// </summary>
		static void entryButton_Click2(object sender, EventArgs e)
		{
			FolderBrowserDialog dlgFolder = new FolderBrowserDialog();

			dlgFolder.SelectedPath = ((sender as Button).Tag as TextBox).Text;
			
			if (dlgFolder.ShowDialog() == DialogResult.OK)
			{
				((sender as Button).Tag as TextBox).Text = 
					dlgFolder.SelectedPath;
			}
			dlgFolder.Dispose();
		}

		static void entryTextBox_KeyDown(object sender, KeyEventArgs e)
		{
			// Editors are children of the group box, which is a child of the form, so two Parent
			// steps reach the form.
			Form frmContainer = (sender as Control).Parent.Parent as Form;

			switch (e.KeyCode)
			{
				case Keys.Return:
				{
					// Enter moves focus to the next tab stop (forward, tab stops only, nested
					// controls included) without wrapping, so Enter in the last control leaves
					// focus where it is.
					frmContainer.SelectNextControl(
						sender as Control,
						true, 
						true,
						true, 
						false);

					break;
				}
			}
		}

		/// <summary>
		/// Validates entries in array order and stores each result as it goes; the first failure
		/// shows a message and returns, leaving the dialog open and earlier results already
		/// overwritten.
		/// </summary>
		static void okButton_Click(object sender, EventArgs e)
		{
			Form frmContainer = (sender as Button).Parent as Form;
			
			for (int i = 0; i < _dataEntries.Length; i++)
			{
				switch (_dataEntries[i].dataFormat)
				{
					case DataEntry.DataFormat.StringData:
					{
						TextBox txtEntry = _dataEntries[i].dataControl as TextBox;
						if (_dataEntries[i].isRequired && txtEntry.Text == "")
						{
							MessageBox.Show(
								"You must set value of field [" + _dataEntries[i].label + "]!", 
								"Data input error",
								MessageBoxButtons.OK,
								MessageBoxIcon.Hand);
							return;
						}
						// A masked field with no link may be left empty only after the user
						// confirms; fields with a link skip this prompt.
						if (_dataEntries[i].usePasswordChar && 
							_dataEntries[i].link == null && 
							txtEntry.Text == "")
						{
							if (MessageBox.Show(
								"Are you sure want to leave empty field [" + _dataEntries[i].label + "]?",
								"Confirmation",
								MessageBoxButtons.OKCancel,
								MessageBoxIcon.Question) != DialogResult.OK)
								return;
						}
						_dataEntries[i].result = txtEntry.Text;

						break;
					}

					case DataEntry.DataFormat.FloatData:
					{
						TextBox txtEntry = _dataEntries[i].dataControl as TextBox;
						if (_dataEntries[i].isRequired && txtEntry.Text == "")
						{
							MessageBox.Show(
								"You must set value of field [" + _dataEntries[i].label + "]!", 
								"Data input error",
								MessageBoxButtons.OK,
								MessageBoxIcon.Hand);
							return;
						}
						// An optional numeric field left empty stores null rather than zero.
						if (txtEntry.Text == "")
						{
							_dataEntries[i].result = null;
							break;
						}
						try
						{
							// Convert.ToDecimal parses with the current culture; any format or
							// overflow error is caught and reported as an invalid value.
							_dataEntries[i].result = Convert.ToDecimal(txtEntry.Text);
						}
						catch
						{
							MessageBox.Show(
								"Field [" + _dataEntries[i].label + "] has invalid value!",
								"Data input error",
								MessageBoxButtons.OK,
								MessageBoxIcon.Hand);
							return;
						}
						break;
					}

					case DataEntry.DataFormat.IntegerData:
					{
						TextBox txtEntry = _dataEntries[i].dataControl as TextBox;
						if (_dataEntries[i].isRequired && txtEntry.Text == "")
						{
							MessageBox.Show(
								"You must set value of field [" + _dataEntries[i].label + "]!", 
								"Data input error",
								MessageBoxButtons.OK,
								MessageBoxIcon.Hand);
							return;
						}
						if (txtEntry.Text == "")
						{
							_dataEntries[i].result = null;
							break;
						}
						try
						{
							// Same as the FloatData branch, but the value must parse as Int32;
							// "12.5" or values outside the Int32 range fail.
							_dataEntries[i].result = Convert.ToInt32(txtEntry.Text);
						}
						catch
						{
							MessageBox.Show(
								"Field [" + _dataEntries[i].label + "] has invalid value!",
								"Data input error",
								MessageBoxButtons.OK,
								MessageBoxIcon.Hand); 
							return;
						}
						break;
					}

					case DataEntry.DataFormat.ListItemData:
					{
						ComboBox cmbEntry = _dataEntries[i].dataControl as ComboBox;
						// Stores the selected index, or -1 when nothing is selected.
						_dataEntries[i].result =  cmbEntry.SelectedIndex;
						
						break;
					}
			
					case DataEntry.DataFormat.TimeData:
					{
						DateTimePicker dtpEntry = _dataEntries[i].dataControl as DateTimePicker;
						_dataEntries[i].result = dtpEntry.Value;
						
						break;
					}
			
					case DataEntry.DataFormat.DecimalData:
					{
						NumericUpDown nudEntry = _dataEntries[i].dataControl as NumericUpDown;
						_dataEntries[i].result = nudEntry.Value;

						break;
					}

					case DataEntry.DataFormat.BooleanData:
					{
						CheckBox chbEntry = _dataEntries[i].dataControl as CheckBox;
						_dataEntries[i].result = chbEntry.Checked;
						
						break;
					}

					case DataEntry.DataFormat.FileNameData:
					{
						TextBox txtEntry = _dataEntries[i].dataControl as TextBox;
						
						// A required path must name an existing file on disk; an optional one is
						// stored as typed, even if empty.
						if (_dataEntries[i].isRequired && 
							!System.IO.File.Exists(txtEntry.Text))
						{
							MessageBox.Show(
								"You must select file in field [" + _dataEntries[i].label + "]!", 
								"Data input error",
								MessageBoxButtons.OK,
								MessageBoxIcon.Hand);
							return;
						}
						_dataEntries[i].result = txtEntry.Text;

						break;
					}

					case DataEntry.DataFormat.DirectoryNameData:
					{
						TextBox txtEntry = _dataEntries[i].dataControl as TextBox;
						
						if (_dataEntries[i].isRequired && 
							!System.IO.Directory.Exists(txtEntry.Text))
						{
							MessageBox.Show(
								"You must select folder in field [" + _dataEntries[i].label + "]!", 
								"Data input error",
								MessageBoxButtons.OK,
								MessageBoxIcon.Hand);
							return;
						}
						_dataEntries[i].result = txtEntry.Text;

						break;
					}
				}
				
				// The link is compared with the value already stored in the linked entry's result,
				// which holds this dialog's input only if that entry comes earlier in the array;
				// only StringData entries are compared.
				if (_dataEntries[i].link != null)
				{
					switch (_dataEntries[i].dataFormat)
					{
						case DataEntry.DataFormat.StringData:
						{
							if (_dataEntries[i].result.ToString() != 
								_dataEntries[i].link.result.ToString())
							{
								MessageBox.Show("Fields [" +
									_dataEntries[i].label + "] and [" +
									_dataEntries[i].link.label + "] " +
									"must contain equal values!",
									"Data input error",
									MessageBoxButtons.OK,
									MessageBoxIcon.Hand);
								return;
							}
							break;
						}
					}
				}
			} // for

			// Setting DialogResult on the modal form closes it and makes ShowDialog return OK.
			frmContainer.DialogResult = DialogResult.OK;
		}
		
		/// <summary>
		/// Lower-cases the whole word and then upper-cases its first character, so "pETROV" becomes
		/// "Petrov".
		/// </summary>
		private static string SmartCaseWord(string value)
		{
			if (value == "")
				return "";
			else
			{
				value = value.ToLower();
				return value[0].ToString().ToUpper() +
						value.Remove(0, 1);
			}
		}

		/// <summary>
		/// Capitalises each hyphen-separated part after trimming, so "ivan-petrov" becomes
		/// "Ivan-Petrov".
		/// </summary>
		public static string SmartCaseWords(string value)
		{
			// The empty check runs before Trim, so whitespace-only input reaches Split and comes
			// back as "".
			if (value == "")
				return "";

			value = value.Trim();

			string[] subStringList = value.Split('-');
			for (int i = 0; i < subStringList.Length; i++)
				subStringList[i] = SmartCaseWord(subStringList[i]);
			
			return string.Join("-", subStringList);
		}

		/// <summary>
		/// Finds the longest leading run of characters that parses as an Int32, adds one to it and
		/// keeps the rest. For "12ab": "1" parses, "12" parses, "12a" fails, so the result is
		/// "13ab". If no prefix parses, or the first character is whitespace, the input is returned
		/// unchanged.
		/// </summary>
		public static string SmartIncrement(string value)
		{
			if (value == "")
				return "";

			int i = 0;
			string subStr = "";
			bool ready = false;
			for (int j = 1; j <= value.Length; j++)
			{
				// Whitespace stops the scan, so only the number at the very start counts.
				if (char.IsWhiteSpace(value[j - 1]))
					break;
				try
				{
					// The number and the remainder are saved on each successful parse, so the last
					// good prefix wins when a longer one fails.
					i = Convert.ToInt32(value.Substring(0, j));
					subStr = value.Substring(j, value.Length - j);
					ready = true;
				}
				catch
				{
					break;
				}
			}

			if (ready)
			{
				++i;
				return (i.ToString() + subStr);
			}
			else
			{
				return value;
			}
		}

		/// <summary>
		/// Upper-cases the input and keeps only the letters, digits, space, '-', '.' and '/' from
		/// the first case group. The second group drops its characters explicitly, and any other
		/// character is dropped too because the switch has no default.
		/// </summary>
		private static string RemoveInvalidSymbols(string value)
		{
			value = value.ToUpper();

			string res = "";

			foreach (char c in value)
			{
				switch (c)
				{
					case 'А':
					case 'Б':
					case 'В':
					case 'Г':
					case 'Д':
					case 'Е':
					case 'Ж':
					case 'З':
					case 'И':
					case 'Й':
					case 'К':
					case 'Л':
					case 'М':
					case 'Н':
					case 'О':
					case 'П':
					case 'Р':
					case 'С':
					case 'Т':
					case 'У':
					case 'Ф':
					case 'Х':
					case 'Ц':
					case 'Ч':
					case 'Ш':
					case 'Щ':
					case 'Ъ':
					case 'Ы':
					case 'Ь':
					case 'Э':
					case 'Ю':
					case 'Я':
					case 'Ё':
					case 'A':
					case 'B':
					case 'C':
					case 'D':
					case 'E':
					case 'F':
					case 'G':
					case 'H':
					case 'I':
					case 'J':
					case 'K':
					case 'L':
					case 'M':
					case 'N':
					case 'O':
					case 'P':
					case 'Q':
					case 'R':
					case 'S':
					case 'T':
					case 'U':
					case 'V':
					case 'W':
					case 'X':
					case 'Y':
					case 'Z':
					case '0':
					case '1':
					case '2':
					case '3':
					case '4':
					case '5':
					case '6':
					case '7':
					case '8':
					case '9':
					case ' ':
					case '-':
					case '.':
					case '/':
					{
						res += c;
						break;
					}
					case 'Є':
					case 'І':
					case 'Ї':
					case 'Ј':
					case 'Љ':
					case 'Њ':
					case 'Ћ':
					case 'Ќ':
					case 'Ѝ':
					case 'Ў':
					case 'Џ':
					case 'Ђ':
					case 'Ѓ':
					case 'Ѕ':
					case '!':
					case '"':
					case '#':
					case '$':
					case '%':
					case '&':
					case '\'':
					case '(':
					case ')':
					case '*':
					case '+':
					case ',':
					case ':':
					case ';':
					case '<':
					case '=':
					case '>':
					case '?':
					case '@':
					{
						break;
					}
				}
			}

			return res;
		}

		/// <summary>
		/// True only when every character is an upper-case Latin letter, a digit or '-'; an empty
		/// string also returns true. Callers pass upper-cased text, so lower-case letters never
		/// need handling here.
		/// </summary>
		static bool IsLatinString(string value)
		{
			foreach (char c in value)
			{
				switch (c)
				{
					case 'A':
					case 'B':
					case 'C':
					case 'D':
					case 'E':
					case 'F':
					case 'G':
					case 'H':
					case 'I':
					case 'J':
					case 'K':
					case 'L':
					case 'M':
					case 'N':
					case 'O':
					case 'P':
					case 'Q':
					case 'R':
					case 'S':
					case 'T':
					case 'U':
					case 'V':
					case 'W':
					case 'X':
					case 'Y':
					case 'Z':
					case '0':
					case '1':
					case '2':
					case '3':
					case '4':
					case '5':
					case '6':
					case '7':
					case '8':
					case '9':
					case '-':
						break;
					default:
						return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Reads exactly the first four characters, so the input must have at least four;
		/// SmartShorten calls this only for words of five or more.
		/// </summary>
		static string GetStringStructure(string value)
		{
			// 'С' - Согласная
			// 'Г' - Гласная
			string res = "";

			for (int i = 0; i < 4; i++)
			{
				switch (value[i])
				{
					case 'А':
					case 'Е':
					case 'Ё':
					case 'И':
					case 'О':
					case 'У':
					case 'Э':
					case 'Ю':
					case 'Я':
					case 'Ы':
					{
						res += 'Г';
						break;
					}
					default:
					{
						res += 'С';
						break;
					}
				}
			}
			return res;
		}

		/// <summary>
		/// Returns value unchanged if it already fits. Otherwise it filters characters, then
		/// rebuilds word by word: words under 5 characters, words ending in '.' and Latin-only
		/// words are kept, and other words are cut after the last consonant among their first four
		/// letters, followed by '.'. The result is truncated to length and trimmed, so it can be
		/// shorter than length.
		/// </summary>
		public static string SmartShorten(string value, int length)
		{
			if (value.Length <= length)
				return value;

			// Filtering alone may bring the text within the limit, and then no word is
			// abbreviated.
			value = RemoveInvalidSymbols(value);
			if (value.Length <= length)
				return value;

			string[] subStringList = value.Split(
				new char[] {' '}, StringSplitOptions.RemoveEmptyEntries);

			string res = "";

			foreach (string subString in subStringList)
			{
				if (subString.Length < 5)
				{
					res += subString + " ";
				}
				else
				{
					// A word that is already abbreviated is appended with no trailing space.
					if (subString.EndsWith("."))
					{
						res += subString;
					}
					else
					{
						if (IsLatinString(subString))
						{
							res += subString +
									" ";
						}
						else
						{
							string strStructure = GetStringStructure(subString);

							int strCrop = 1;
							// Example: "МОСКОВСКИЙ" has structure "СГСС", so the last consonant is
							// at index 3 and "МОСК." is appended; "ГОРОД" gives "СГСГ" and "ГОР.".
							// No space follows an abbreviation, so the two give "МОСК.ГОР.". If
							// all four letters are vowels, strCrop stays 1.
							for (int i = 3; i >= 0; i--)
							{
								if (strStructure[i] == 'С')
								{
									strCrop = i + 1;
									break;
								}
							}

							res += subString.Substring(0, strCrop) + ".";
						}
					}
				}
			}

			// A cut can fall inside a word; Trim then removes a trailing space left by a kept
			// short word.
			if (res.Length > length)
				res = res.Remove(length);

			return res.Trim();
		}

	}
}
