/*
 * Pairs a solid brush with a selection flag, both raising change notification, so a palette view
 * can show each colour and mark the chosen one.
 */
using System.Windows.Media;

namespace LandaLix.Models
{
    public class WallColorModel : BaseViewModel
    {
        #region properties
        private SolidColorBrush wallBrush;
        public SolidColorBrush WallBrush
        {
            get => wallBrush;
            set
            {
                // Brushes are compared by reference, so a new brush with the same colour still
                // notifies.
                if (wallBrush != value)
                {
                    wallBrush = value;
                    NotifyPropertyChanged("WallBrush");
                }
            }
        }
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
        /// <summary>
        /// IsSelected starts false, because the constructor sets only the brush.
        /// </summary>
        public WallColorModel(SolidColorBrush wallBrush)
        {
            WallBrush = wallBrush;
        }
        #endregion
    }
}
