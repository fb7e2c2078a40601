/*
 * A named, selectable item. Every assignment to IsSelected raises PropertyChanged through
 * ModelBase, even when the new value equals the old one.
 */
namespace Utility.Model
{
    public class IDModel : ModelBase
    {
        private bool _selected = false;

        public string Name
        {
            get;
            set;
        }

        public bool IsSelected
        {
            get
            {
                return _selected;
            }
            set
            {
                _selected = value;
                OnPropertyChanged("IsSelected");
            }
        }
    }
}
