/*
 * Holds one file name pattern string with its database Id and raises a change notification when
 * Pattern changes. CopyFieldsTo copies only the text and writes the target's field directly, so no
 * notification fires and the target's Id is unchanged.
 */
using System.Linq.Expressions;
using Support;

namespace GameplayTimeTracker
{
    public class EmulatorPlatformFileNamePattern : Notifier
    {
        //Defs
        private string pattern;
        //Properties
        public long Id { get; set; }
        public string Pattern { get { return pattern; } set { if (value != pattern) { pattern = value; NotifyPropertyChanged(SupportClasses.GetPropertyName((EmulatorPlatformFileNamePattern c) => c.Pattern)); } } }
        //Methods
        public override string ToString()
        {
            return Pattern;
        }
        public void CopyFieldsTo(EmulatorPlatformFileNamePattern pattern)
        {
            pattern.pattern = this.pattern;
        }
    }
}
