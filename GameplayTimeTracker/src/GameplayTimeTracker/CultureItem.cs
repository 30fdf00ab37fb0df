/*
 * Pairs a CultureInfo, fixed at construction, with a settable Name that starts as an empty string
 * rather than null.
 */
using System;
using System.Globalization;

namespace GameplayTimeTracker
{
    class CultureItem
    {
        /// <summary>
        /// Readonly, so the field cannot be reassigned after the constructor runs.
        /// </summary>
        private readonly CultureInfo value;


        public CultureItem(CultureInfo value)
        {
            this.value = value;
            this.Name = string.Empty;
        }


        public CultureInfo Value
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
