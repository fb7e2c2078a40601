using System.ComponentModel;
using System.Windows;

namespace UIUtility.Controls
{
    /// <summary>
    /// A window whose properties announce their changes to its bindings.
    /// </summary>
    public class WindowBase : Window, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
