/*
 * Pairs an integer, fixed at construction, with a settable Name that starts as an empty string.
 */
using System;

namespace GameplayTimeTracker
{
    public class NumberItem : object
    {
        private readonly int value;


        public NumberItem(int value)
        {
            this.value = value;
            // Name begins empty rather than null.
            this.Name = string.Empty;
        }


        public int Value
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
