using System.ComponentModel;
using System.Windows.Controls;

namespace UIUtility.Controls
{
    /// <summary>
    /// A view that is its own DataContext, so its bindings reach its own properties, which
    /// announce their changes.
    /// </summary>
    public class UserControlBase : UserControl, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public UserControlBase()
        {
            DataContext = this;
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
