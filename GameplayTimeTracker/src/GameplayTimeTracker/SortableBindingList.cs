using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace GameplayTimeTracker
{
    /// <summary>
    /// Binding list that a bound DataGridView can sort by a property of its items (a column
    /// header click, or DataGridView.Sort).
    /// </summary>
    /// <typeparam name="T">Type of the items.</typeparam>
    internal class SortableBindingList<T> : BindingList<T>
    {
        private bool isSorted;
        private PropertyDescriptor sortProperty;
        private ListSortDirection sortDirection;

        protected override bool SupportsSortingCore => true;

        protected override bool IsSortedCore => isSorted;

        protected override PropertyDescriptor SortPropertyCore => sortProperty;

        protected override ListSortDirection SortDirectionCore => sortDirection;

        /// <summary>
        /// Orders the items by the values of the property. The values are compared as their own
        /// type (IComparable), so time spans and dates sort by value, not by their text.
        /// </summary>
        protected override void ApplySortCore(PropertyDescriptor property, ListSortDirection direction)
        {
            var items = (List<T>)Items;
            var comparer = Comparer.Default;
            items.Sort((x, y) =>
            {
                var result = comparer.Compare(property.GetValue(x), property.GetValue(y));
                return direction == ListSortDirection.Ascending ? result : -result;
            });

            sortProperty = property;
            sortDirection = direction;
            isSorted = true;

            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void RemoveSortCore()
        {
            isSorted = false;
            sortProperty = null;
        }
    }
}
