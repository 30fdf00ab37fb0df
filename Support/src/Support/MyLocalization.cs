/*
 * Translates UI text through a MyDictionary. It tries the specific culture name (such as "de-DE")
 * first, then the two-letter language name ("de"). Non-empty text without a match is either masked
 * or returned with its braces turned into brackets. LocalizeControl walks a control tree
 * recursively. LocalizeForm adds components held in form fields, which are found by reflection.
 * Translations are found only after Dictionary has been loaded, and the culture starts as the
 * creating thread's culture.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;

namespace Support {
    class MyLocalization {
        private MyDictionary _dictionary;
        private String _specificCultureName;
        private String _neutralCultureName;
        private bool _useMask = false;
        public MyDictionary Dictionary {
            get {
                return _dictionary;
            }
        }
        public bool UseMask {
            get {
                return _useMask;
            }
            set {
                _useMask = value;
            }
        }

        public MyLocalization() {
            _dictionary = new MyDictionary();
            // The culture is captured once here; later changes to the thread culture take effect
            // only through another call to SetCurrentCulture.
            SetCurrentCulture(Thread.CurrentThread.CurrentCulture);
        }

        public void SetCurrentCulture(CultureInfo Culture) {
            _specificCultureName = Culture.Name;
            _neutralCultureName = Culture.TwoLetterISOLanguageName;
        }

        /// <summary>
        /// Looks up one exact culture name with no neutral-culture fallback and no masking; returns
        /// null when no translation exists.
        /// </summary>
        public String GetLocalizedString(String Text, String CultureName) {
            String rvs = _dictionary.Lookup(Text, CultureName);
            if (rvs != null) {
                return rvs;
            } else {
                return null;
            }
        }

        public String LocalizeString(String Text) {
            String rvs = _dictionary.Lookup(Text, _specificCultureName);
            if (rvs != null) {
                return rvs;
            }

            rvs = _dictionary.Lookup(Text, _neutralCultureName);
            if (rvs != null) {
                return rvs;
            }

            // Unmatched non-empty text falls back by itself. With UseMask, "Score {0}" becomes
            // "***"; otherwise it becomes "Score [0]". Null or empty text is returned unchanged.
            if (!String.IsNullOrEmpty(Text)) {
                if (UseMask) {
                    return "***";
                } else {
                    return Text.Replace('{', '[').Replace('}', ']');
                }
            }

            return Text;
        }

        /// <summary>
        /// The Text of every control is passed through LocalizeString, along with non-empty string
        /// ComboBox items, DataGridView column headers and ListView group headers. Children are
        /// then handled depth-first, so every nested control gets the same treatment.
        /// </summary>
        public void LocalizeControl(Control TargetControl) {
            TargetControl.Text = LocalizeString(TargetControl.Text);
            if (TargetControl is ComboBox) {
                ComboBox cmb = TargetControl as ComboBox;
                for (int i = 0; i < cmb.Items.Count; i++) {
                    if (cmb.Items[i] is String && !String.IsNullOrEmpty((String)cmb.Items[i])) {
                        cmb.Items[i] = LocalizeString(cmb.Items[i].ToString());
                    }
                }
            }
            if (TargetControl is DataGridView) {
                DataGridView grw = TargetControl as DataGridView;
                for (int i = 0; i < grw.Columns.Count; i++) {
                    grw.Columns[i].HeaderText = LocalizeString(grw.Columns[i].HeaderText);
                }
            }
            if (TargetControl is ListView) {
                ListView lst = TargetControl as ListView;
                for (int i = 0; i < lst.Groups.Count; i++) {
                    lst.Groups[i].Header = LocalizeString(lst.Groups[i].Header);
                }
            }
            foreach (Control c in TargetControl.Controls) {
                LocalizeControl(c);
            }
        }

        /// <summary>
        /// These components are not in the form's Controls collection, so they are found through
        /// the form type's instance fields. Fields are matched by exact type, so subclasses of
        /// these types are not handled. A dialog's whole Filter string, such as "Text files|*.txt",
        /// must exist as one dictionary key to be translated.
        /// </summary>
        public void LocalizeForm(Form TargetForm, Type TargetFormType) {
            LocalizeControl(TargetForm);
            foreach (System.Reflection.FieldInfo fi in TargetFormType.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)) {
                if (fi.FieldType.Equals(typeof(System.Windows.Forms.OpenFileDialog))) {
                    OpenFileDialog ofd = (OpenFileDialog)fi.GetValue(TargetForm);
                    ofd.Filter = LocalizeString(ofd.Filter);
                    ofd.Title = LocalizeString(ofd.Title);
                } else if (fi.FieldType.Equals(typeof(System.Windows.Forms.SaveFileDialog))) {
                    SaveFileDialog sfd = (SaveFileDialog)fi.GetValue(TargetForm);
                    sfd.Filter = LocalizeString(sfd.Filter);
                    sfd.Title = LocalizeString(sfd.Title);
                } else if (fi.FieldType.Equals(typeof(System.Windows.Forms.ToolStripMenuItem))) {
                    ToolStripMenuItem tsmi = (ToolStripMenuItem)fi.GetValue(TargetForm);
                    tsmi.Text = LocalizeString(tsmi.Text);
                } else if (fi.FieldType.Equals(typeof(System.Windows.Forms.NotifyIcon))) {
                    NotifyIcon ni = (NotifyIcon)fi.GetValue(TargetForm);
                    ni.Text = LocalizeString(ni.Text);
                } else if (fi.FieldType.Equals(typeof(System.Windows.Forms.StatusStrip))) {
                    StatusStrip ss = (StatusStrip)fi.GetValue(TargetForm);
                    for (int i = 0; i < ss.Items.Count; i++) {
                        ss.Items[i].Text = LocalizeString(ss.Items[i].Text);
                    }
                }
            }
        }
    }
}
