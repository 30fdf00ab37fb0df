/*
 * Holds one dictionary entry: its translations keyed by culture name, plus an optional comment
 * that MyDictionary writes above the entry in resource files. Lookup returns the stored text, or
 * null if that culture is absent.
 */
using System;
using System.Collections;

namespace Support {
    class MyDictionaryItem {
        private readonly Hashtable values;

        public MyDictionaryItem() {
            values = new Hashtable();
        }

        public string Comment { get; set; }

        public Hashtable Values {
            get {
                return values;
            }
        }

        public String Lookup(String CultureName) {
            if (Values.ContainsKey(CultureName)) {
                return Values[CultureName].ToString();
            } else {
                return null;
            }
        }
    }
}
