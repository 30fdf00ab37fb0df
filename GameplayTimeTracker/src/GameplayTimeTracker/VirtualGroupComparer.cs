/*
 * Sorts list view items whose tags hold either a named group, compared by localized name, or a
 * virtual group value, compared as a two-digit number string.
 */
using System.Collections;
using System.Windows.Forms;

namespace GameplayTimeTracker
{
    internal class VirtualGroupComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            // Formatting as 00 makes values 0 to 99 sort numerically as text, e.g. 3 becomes 03
            // and sorts before 12.
            var firstText = ((x as ListViewItem).Tag is Group firstGroup) ? ApplicationCore.Instance.Localization.LocalizeString(firstGroup.Name) :
                ((int)((x as ListViewItem).Tag as VirtualGroup?)).ToString("00");

            var secondText = ((y as ListViewItem).Tag is Group secondGroup) ? ApplicationCore.Instance.Localization.LocalizeString(secondGroup.Name) :
                ((int)((y as ListViewItem).Tag as VirtualGroup?)).ToString("00");

            return string.Compare(firstText, secondText);
        }
    }
}
