/*
 * Orders applications by product name with String.Compare, which compares by the current culture
 * and sorts a null name before any other.
 */
using System;
using System.Collections.Generic;

namespace GameplayTimeTracker
{
    internal class ApplicationComparer : IComparer<Application>
    {
        #region Methods

        public int Compare(Application obj1, Application obj2)
        {
            return String.Compare(obj1.Properties.ProductName, obj2.Properties.ProductName);
        }

        #endregion Methods
    }
}
