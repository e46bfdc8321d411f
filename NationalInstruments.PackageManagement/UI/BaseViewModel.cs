using System.ComponentModel;

namespace NationalInstruments.PackageManagement.UI
{
    /// <summary>
    /// Base of the view models: tells the view when a property changes.
    /// </summary>
    public abstract class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // Raising with no subscribers does nothing. Handlers run on the thread that changed
            // the property.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
