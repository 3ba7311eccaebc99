/*
 * Holds a horizontal position, a vertical position and an integer index for the wall view, each
 * property notifying bound views only when its value actually changes.
 */
namespace LandaLix.Models
{
    public class WallIndexViewModel : BaseViewModel
    {
        #region properties
        private double horizontalPosition = 0.0;
        public double HorizontalPosition
        {
            get => horizontalPosition;
            set
            {
                // The comparison is exact, so any different double, however small the difference,
                // raises a notification.
                if (horizontalPosition != value)
                {
                    horizontalPosition = value;
                    NotifyPropertyChanged("HorizontalPosition");
                }
            }
        }
        private double verticalPosition = 0.0;
        public double VerticalPosition
        {
            get => verticalPosition;
            set
            {
                if (verticalPosition != value)
                {
                    verticalPosition = value;
                    NotifyPropertyChanged("VerticalPosition");
                }
            }
        }
        private int index = 0;
        public int Index
        {
            get => index;
            set
            {
                if (index != value)
                {
                    index = value;
                    NotifyPropertyChanged("Index");
                }
            }
        }
        #endregion
        #region ctor
        /// <summary>
        /// Leaves both positions at 0.0 and the index at 0.
        /// </summary>
        public WallIndexViewModel() : base()
        {
        }

        /// <summary>
        /// Assigns through the setters, so a value equal to the default, such as index 0, raises no
        /// notification.
        /// </summary>
        public WallIndexViewModel(double horizontalPosition, double verticalPosition, int index)
        {
            HorizontalPosition = horizontalPosition;
            VerticalPosition = verticalPosition;
            Index = index;
        }
        #endregion
    }
}
