/*
 * A named layout on the wall; the name is fixed at construction and IsSelected notifies only when
 * it actually changes.
 */
namespace LandaLix.Models
{
    public class LayoutModel : BaseViewModel
    {
        #region properties
        public string Name { get; private set; }
        private bool isSelected;
        public bool IsSelected
        {
            get => isSelected;
            set
            {
                if (isSelected != value)
                {
                    isSelected = value;
                    NotifyPropertyChanged("IsSelected");
                }
            }
        }
        #endregion
        #region ctor
        public LayoutModel(string name)
        {
            Name = name;
        }
        #endregion
    }
}
