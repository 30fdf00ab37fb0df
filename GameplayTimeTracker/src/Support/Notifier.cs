/*
 * Base class that raises PropertyChanged for a named property so that derived classes can tell
 * bindings a value changed.
 */
using System.ComponentModel;

namespace Support
{
    public class Notifier : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
