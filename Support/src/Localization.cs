/*
 * Translates user-interface text through an XML dictionary that maps each source string to
 * per-culture translations. MyLocalization loads a MyDictionary and stores a specific and a
 * neutral culture name, and LocalizeString tries them in that order before falling back to the
 * original text. LocalizeControl walks a control tree depth first, and LocalizeForm then uses
 * reflection to reach dialogs, menu items, tray icons and status strips that are not child
 * controls. DataEntry is a separate settings record for one data-entry control.
 */
using System;
using System.Collections;

namespace Support
{
	/// <summary>
	/// Localization container
	/// </summary>
	public class MyLocalization
	{
		private MyDictionary _dictionary;
		/// <summary>
		/// Full culture name such as "de-DE", tried first by LocalizeString.
		/// </summary>
		private string _specificCultureName;
		/// <summary>
		/// Two-letter language such as "de", tried when the full name has no translation.
		/// </summary>
		private string _neutralCultureName;

		private bool _useMask = false;

		/// <summary>
		/// Constructor
		/// </summary>
		public MyLocalization(string DictionaryFileName)
		{
			_dictionary = new MyDictionary();
			// The load result is not checked: if the file fails to load, the dictionary stays
			// empty or keeps only the entries read before the failure, and every miss falls back
			// to the source text.
			_dictionary.LoadFromFile(DictionaryFileName);
			// Starts with the current thread's culture; call SetCurrentCulture before localizing
			// to use another.
			SetCurrentCulture(System.Threading.Thread.CurrentThread.CurrentCulture);
		}

		public MyDictionary Dictionary
		{
			get { return _dictionary; }
		}

		public bool UseMask
		{
			get
			{
				return _useMask;
			}
			set
			{
				_useMask = value;
			}
		}

		/// <summary>
		/// Sets current culture
		/// </summary>
		public void SetCurrentCulture(System.Globalization.CultureInfo Culture)
		{
			_specificCultureName = Culture.Name;
			_neutralCultureName = Culture.TwoLetterISOLanguageName;
		}

		/// <summary>
		/// Give localized string (look up localized string in dictionary)
		/// </summary>
		public string GetLocalizedString(string Text, string CultureName)
		{
			string result = _dictionary.Lookup(Text, CultureName);
			// Unlike LocalizeString, this tries only the exact culture name and returns null on
			// any miss.
			if (result != null) { return result; } else { return null; };
		}

		/// <summary>
		/// Give localized string (look up localized string in dictionary)
		/// </summary>
		public string LocalizeString(string Text)
		{
			// Example for culture "de-DE": the entry's "de-DE" translation wins, else its "de"
			// one, else the fallback below.
			string result = _dictionary.Lookup(Text, _specificCultureName);
			if (result != null) { return result; }

			result = _dictionary.Lookup(Text, _neutralCultureName);
			if (result != null) { return result; }

			if ((Text != null) && (Text != ""))
            {
                // An untranslated non-empty string becomes "***" when UseMask is set; otherwise
                // braces turn into brackets, so "Save {0}" comes back as "Save [0]".
                if (UseMask)
                {
                    return "***";
                }
                else
                {
                    return Text.Replace('{', '[').Replace('}', ']');
                }
            }
            else
            {
                // An empty string is returned unchanged.
                return Text;
            }

        }

		/// <summary>
		/// Translate ANY Control
		/// </summary>
		public void LocalizeControl(System.Windows.Forms.Control TargetControl)
		{
			// The control's own text is translated first, then its type-specific parts, then every
			// child.
			TargetControl.Text = LocalizeString(TargetControl.Text);

			if (TargetControl is System.Windows.Forms.ComboBox)
            {
				System.Windows.Forms.ComboBox ComboBoxItem = (System.Windows.Forms.ComboBox)TargetControl;
				// Only non-empty string items are translated; items of other types keep their
				// objects.
				for (int i=0; i<ComboBoxItem.Items.Count; i++)
					if ((ComboBoxItem.Items[i] is string) && ((string)ComboBoxItem.Items[i] != "")) ComboBoxItem.Items[i] = LocalizeString(ComboBoxItem.Items[i].ToString());
			}

			if (TargetControl is System.Windows.Forms.DataGridView)
			{
				System.Windows.Forms.DataGridView DataGridViewItem = (System.Windows.Forms.DataGridView)TargetControl;
				// Column header texts are looked up as whole strings.
				for (int i=0; i<DataGridViewItem.Columns.Count; i++)
					DataGridViewItem.Columns[i].HeaderText = LocalizeString(DataGridViewItem.Columns[i].HeaderText);
			}

			if (TargetControl is System.Windows.Forms.ListView)
			{
				System.Windows.Forms.ListView ListViewItem = (System.Windows.Forms.ListView)TargetControl;
				for (int i=0; i<ListViewItem.Groups.Count; i++)
					ListViewItem.Groups[i].Header = LocalizeString(ListViewItem.Groups[i].Header);
			}

			// Recursion reaches nested containers at any depth; components outside Controls are
			// left to LocalizeForm.
			foreach (System.Windows.Forms.Control control in TargetControl.Controls)
			{
				LocalizeControl(control);
			}
		
		}

		/// <summary>
		/// Localizes the whole form
		/// </summary>
		public void LocalizeForm( System.Windows.Forms.Form TargetForm, System.Type TargetFormType )
		{
			LocalizeControl( TargetForm );

			// Fields come from TargetFormType, so that type must declare the form's component
			// fields; FieldType.Equals matches exact types only, so a field of a derived dialog or
			// menu-item type is skipped.
			System.Reflection.FieldInfo []fi = TargetFormType.GetFields ( System.Reflection.BindingFlags.Instance | 
																		System.Reflection.BindingFlags.NonPublic | 
																		System.Reflection.BindingFlags.Public );
			foreach ( System.Reflection.FieldInfo f in fi )
			{
				if ( f.FieldType.Equals ( typeof(System.Windows.Forms.OpenFileDialog) ) )
				{
					System.Windows.Forms.OpenFileDialog ofd = (System.Windows.Forms.OpenFileDialog)f.GetValue(TargetForm);
					// The whole filter string, e.g. "Text files|*.txt", must appear as one
					// dictionary key to be translated.
					ofd.Filter = LocalizeString(ofd.Filter);
					ofd.Title = LocalizeString(ofd.Title);
					continue;
				}

				if ( f.FieldType.Equals ( typeof(System.Windows.Forms.SaveFileDialog) ) )
				{
					System.Windows.Forms.SaveFileDialog ofd = (System.Windows.Forms.SaveFileDialog)f.GetValue(TargetForm);
					ofd.Filter = LocalizeString(ofd.Filter);
					ofd.Title = LocalizeString(ofd.Title);
					continue;
				}

				if ( f.FieldType.Equals ( typeof(System.Windows.Forms.ToolStripMenuItem) ) )
				{
					// Menu items are not in any Controls collection, so this field scan is how
					// they get translated.
					System.Windows.Forms.ToolStripMenuItem TSMenuItem = (System.Windows.Forms.ToolStripMenuItem)f.GetValue(TargetForm);
					TSMenuItem.Text = LocalizeString(TSMenuItem.Text);
					continue;
				}

				if ( f.FieldType.Equals ( typeof(System.Windows.Forms.NotifyIcon) ) )
				{
					System.Windows.Forms.NotifyIcon NotifyIconItem = (System.Windows.Forms.NotifyIcon)f.GetValue(TargetForm);
					NotifyIconItem.Text = LocalizeString(NotifyIconItem.Text);
					continue;
				}

				if ( f.FieldType.Equals ( typeof(System.Windows.Forms.StatusStrip) ) )
				{
					System.Windows.Forms.StatusStrip statusStrip = (System.Windows.Forms.StatusStrip)f.GetValue(TargetForm);
					for ( int i=0; i<statusStrip.Items.Count; i++ )
						statusStrip.Items[i].Text = LocalizeString(statusStrip.Items[i].Text);

					continue;
				}
			}
		}
	}

	//--------------------------------------------
	// LOCALIZATION DICTIONARY
	//--------------------------------------------

	/// <summary>
	/// The main dictionary class. Creates and saves dictionary.
	/// </summary>
	public class MyDictionary
	{
		/// <summary>
		/// Maps each source text to the MyDictionaryItem holding its translations.
		/// </summary>
		private Hashtable _items;

		public Hashtable Items
		{
			get { return _items; }
		}

		/// <summary>
		/// "en" is always listed first; every other culture name found in any entry follows once,
		/// in the Hashtable's enumeration order.
		/// </summary>
		public System.Collections.Generic.List<string> Cultures
		{
			get
			{
				System.Collections.Generic.List<string> result = new System.Collections.Generic.List<string>();

				result.Add("en");

				foreach (MyDictionaryItem item in Items.Values)
				{
					foreach (string key in item.Values.Keys)
					{
						if (!result.Contains(key))
						{
							result.Add(key);
						}
					}
				}

				return result;
			}
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public MyDictionary()
		{
			_items = new Hashtable();
		}

		/// <summary>
		/// Loads dictionary from XML - file
		/// </summary>
		public bool LoadFromFile(string DictionaryFileName)
		{
			// Clearing first makes a reload replace, not merge, the previous entries.
			_items.Clear();
			try
			{
				System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
				// With no resolver, external resources such as DTDs referenced by the file are not
				// fetched.
				doc.XmlResolver = null;
				doc.Load(DictionaryFileName);
				// Expected shape: a dictionary element holding entry elements, each with a key and
				// any number of translation elements holding culture and value; other element
				// names are ignored.
				foreach (System.Xml.XmlNode root in doc.ChildNodes)
				{
					if (root.Name == "dictionary")
					{
						foreach (System.Xml.XmlNode entry in root.ChildNodes)
						{
							if (entry.Name == "entry")
							{
								MyDictionaryItem item = new MyDictionaryItem();
								string key = null;
								foreach (System.Xml.XmlNode tx_item in entry.ChildNodes)
								{
									if (tx_item.Name == "key")
									{
										key = tx_item.InnerText;
									}
									else if (tx_item.Name == "translation")
									{
										string culture = null;
										string value = null;
										foreach (System.Xml.XmlNode trans_item in tx_item.ChildNodes)
										{
											if (trans_item.Name == "culture")
											{
												culture = trans_item.InnerText;
											}
											else if (trans_item.Name == "value")
											{
												value = trans_item.InnerText;
											}
										}
										// A translation missing either part is dropped; a repeated
										// culture within one entry makes Hashtable.Add throw,
										// ending the load with false.
										if (culture != null && value != null) 
										{
											item.Values.Add(culture, value);
										}
									}
								}
								// An entry without a key is discarded; a repeated key throws like
								// a repeated culture, keeping the entries already added.
								if (key != null) 
								{
									_items.Add(key, item);
								}
							}
						}
					}
				}
				return true;
			}
			catch
			{
				return false;
			}
		}
		
		/// <summary>
		/// Saves dictionary to XML - file
		/// </summary>
		 
		public bool SaveToFile(string DictionaryFileName)
		{ 
			try
			{
				System.Collections.ArrayList list = new System.Collections.ArrayList();
				// Keys and cultures are sorted so repeated saves of the same content write the
				// same file.
				list.AddRange(_items.Keys);
				list.Sort();

				System.Xml.XmlDocument doc = new System.Xml.XmlDocument();

				System.Xml.XmlDeclaration dec = doc.CreateXmlDeclaration("1.0", "utf-8", null);
				doc.AppendChild(dec);

				System.Xml.XmlElement root = doc.CreateElement("dictionary");
				doc.AppendChild(root);

				foreach (string key in list)
				{
					System.Xml.XmlElement xml_entry = doc.CreateElement("entry");
					root.AppendChild(xml_entry);

					System.Xml.XmlElement xml_key = doc.CreateElement("key");
					xml_key.InnerText = key;
					xml_entry.AppendChild(xml_key);

					MyDictionaryItem item = (MyDictionaryItem)_items[key];
					System.Collections.ArrayList items = new System.Collections.ArrayList();
					items.AddRange(item.Values.Keys);
					items.Sort();

					foreach (string culture in items)
					{
						System.Xml.XmlElement xml_translation = doc.CreateElement("translation");
						xml_entry.AppendChild(xml_translation);

						System.Xml.XmlElement xml_culture = doc.CreateElement("culture");
						xml_culture.InnerText = culture;
						xml_translation.AppendChild(xml_culture);

						System.Xml.XmlElement xml_value = doc.CreateElement("value");
						xml_value.InnerText = item.Values[culture].ToString();
						xml_translation.AppendChild(xml_value);
					}
				}
				doc.Save(DictionaryFileName);
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Give localized string (look up localized string in dictionary)
		/// </summary>
		public string Lookup(string Text, string CultureName)
		{
			// Returns null both for an unknown key and for a known key lacking that culture.
			if (_items.ContainsKey(Text))
			{
				return ((MyDictionaryItem)_items[Text]).Lookup(CultureName);
			}
			else return null;
		}

		/// <summary>
		/// Is it known phrase...
		/// </summary>
		public bool Exists(string Text)
		{
			return _items.ContainsKey(Text);
		}

	} // Dictionary

	/// <summary>
	/// Dictionary item container
	/// </summary>
	public class MyDictionaryItem
	{
		/// <summary>
		/// Maps culture name to translated text; LoadFromFile fills it directly.
		/// </summary>
		public Hashtable Values;

		/// <summary>
		/// Constructor
		/// </summary>
		public MyDictionaryItem()
		{
			Values = new Hashtable();
		}

		/// <summary>
		/// Translate ONE item
		/// </summary>
		public string Lookup(string CultureName)
		{
			if (Values.ContainsKey(CultureName))
			{
				return Values[CultureName].ToString();
			}
			else return null;
		}

	} // DictionaryItem

    //--------------------------------------------
    // dialog data entry controls
    //--------------------------------------------
    
    /// <summary>
	/// Data entry link
	/// </summary>
    public class DataEntry
    {
        public System.Windows.Forms.Control dataControl;
        public string label = "";
        /// <summary>
        /// Entries default to plain string data until a caller picks another format.
        /// </summary>
        public DataEntry.DataFormat dataFormat = DataEntry.DataFormat.StringData;

        public enum DataFormat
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

        public object[] dataValues = null;
        public bool isRequired = false;
        public DataEntry link = null;
        public bool usePasswordChar = false;

        public object result = null;
    }
}
