/*
 * Base for bindable objects: NotifyPropertyChanged raises PropertyChanged for the named property,
 * and does nothing without subscribers.
 */
using System.ComponentModel;

namespace LandaLix
{
    public class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
