/*
 * Holds a translation table that is loaded from and saved to an XML file, in which each key string
 * maps to a MyDictionaryItem whose Values table maps culture names to text. LoadFromFile replaces
 * the current contents by reading dictionary/entry elements that hold a key and translation
 * children with culture and value. SaveToFile writes the same layout back with keys and cultures
 * sorted. Lookup finds the text for a key and culture and returns null when either is absent. Both
 * file methods report failure by returning false rather than throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace Support
{
	#region class MyDictionary

	public class MyDictionary
	{
		#region Fields

		private Hashtable _items;

		#endregion

		public Hashtable Items
		{
			get { return _items; }
		}

		/// <summary>
		/// Builds a new list on each call, with "en" first, then every other culture name once, in
		/// the order Hashtable enumeration meets it. That order is not fixed, so the entries after
		/// "en" may come in any order.
		/// </summary>
		public List<string> Cultures
		{
			get
			{
				List<string> result = new List<string>();
				result.Add("en");

				foreach (MyDictionaryItem item in Items.Values)
				{
					foreach (string key in item.Values.Keys)
					{
						if (!result.Contains(key)) result.Add(key);
					}
				}

				return result;
			}
		}

		#region Constructors

		public MyDictionary()
		{
			_items = new Hashtable();
		}

		#endregion

		#region Public Methods

		public bool LoadFromFile(string DictionaryFileName)
		{
			// The table is cleared before parsing, so a failed load leaves it empty or holding
			// only the entries read before the error.
			_items.Clear();
			try
			{
				XmlDocument doc = new XmlDocument();
				// A null resolver stops the document from fetching external DTDs or entities while
				// loading.
				doc.XmlResolver = null;
				doc.Load(DictionaryFileName);

				foreach (XmlNode rootnode in doc.ChildNodes)
				{
					if (rootnode.Name == "dictionary")
					{
						foreach (XmlNode entrynode in rootnode.ChildNodes)
						{
							if (entrynode.Name == "entry")
							{
								MyDictionaryItem newitem = new MyDictionaryItem();
								string key = null;

								foreach (XmlNode node in entrynode.ChildNodes)
								{
									if (node.Name == "key")
										key = node.ChildNodes[0].Value;
									else if (node.Name == "translation")
									{
										string cli = null;
										string text = null;
										foreach (XmlNode node1 in node.ChildNodes)
										{
											if (node1.Name == "culture")
												cli = node1.ChildNodes[0].Value;
											else if (node1.Name == "value")
												text = node1.ChildNodes[0].Value;
										}

										// A translation lacking a culture or a value is skipped,
										// and a culture repeated within one entry makes Add throw,
										// failing the load.
										if (cli != null && text != null)
											newitem.Values.Add(cli, text);
									}
								}

								// An entry without a key is dropped, and a duplicate key makes Add
								// throw, so the load returns false.
								if (key != null) this._items.Add(key, newitem);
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

		public bool SaveToFile(string DictionaryFileName)
		{
			try
			{
				ArrayList sortedkeys = new ArrayList();
				sortedkeys.AddRange(_items.Keys);
				// Sorting the keys with the default comparer gives the same element order on every
				// save, whatever the Hashtable order.
				sortedkeys.Sort();

				XmlDocument doc = new XmlDocument();
				XmlDeclaration decl = doc.CreateXmlDeclaration("1.0", "utf-8", null);
				doc.AppendChild(decl);
				XmlElement root = doc.CreateElement("dictionary");
				doc.AppendChild(root);

				XmlElement entrynode, keynode, translationnode, culturenode, valuenode;
				MyDictionaryItem item;
				// One list is reused for every entry and cleared before each use.
				ArrayList sortedvaluekeys = new ArrayList();

				foreach (string key in sortedkeys)
				{
					entrynode = doc.CreateElement("entry");
					root.AppendChild(entrynode);

					keynode = doc.CreateElement("key");
					keynode.InnerText = key;
					entrynode.AppendChild(keynode);

					item = (MyDictionaryItem)_items[key];
					sortedvaluekeys.Clear();
					sortedvaluekeys.AddRange(item.Values.Keys);
					sortedvaluekeys.Sort();

					foreach (string cultureinfokey in sortedvaluekeys)
					{
						translationnode = doc.CreateElement("translation");
						entrynode.AppendChild(translationnode);

						culturenode = doc.CreateElement("culture");
						culturenode.InnerText = cultureinfokey;
						translationnode.AppendChild(culturenode);

						valuenode = doc.CreateElement("value");
						valuenode.InnerText = item.Values[cultureinfokey].ToString();
						translationnode.AppendChild(valuenode);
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

		public string Lookup(string Text, string CultureName)
		{
			// Returns null both for an unknown key and for a known key that lacks the culture, and
			// never falls back to another culture.
			if (_items.ContainsKey(Text))
				return (_items[Text] as MyDictionaryItem).Lookup(CultureName);
			else
				return null;
		}

		public bool Exists(string Text)
		{
			return _items.ContainsKey(Text);
		}

		#endregion
	}

	#endregion

	#region class MyDictionaryItem

	public class MyDictionaryItem
	{
		#region Fields

		/// <summary>
		/// Maps culture name to translated text, and is public so the loader fills it directly.
		/// </summary>
		public Hashtable Values;

		#endregion

		#region Constructors

		public MyDictionaryItem()
		{
			Values = new Hashtable();
		}

		#endregion

		#region Public Methods

		public string Lookup(string CultureName)
		{
			if (Values.ContainsKey(CultureName))
				return Values[CultureName].ToString();
			else
				return null;
		}

		#endregion
	}

	#endregion
}
