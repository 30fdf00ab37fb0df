/*
 * Pairs a WindowLocation, fixed at construction, with a settable Name that starts as an empty
 * string rather than null.
 */
using System;

namespace GameplayTimeTracker
{
    class WindowLocationItem
    {
        /// <summary>
        /// Readonly, so it cannot be reassigned after construction.
        /// </summary>
        private readonly WindowLocation value;


        public WindowLocationItem(WindowLocation value)
        {
            this.value = value;
            this.Name = string.Empty;
        }


        public WindowLocation Value
        {
            get
            {
                return this.value;
            }
        }


        public String Name
        {
            get;
            set;
        }
    }
}
