/*
 * Holds a position and a zero-based index for a wall input, and derives a one-based caption from
 * the index. Unlike the other properties, Index notifies on every assignment and always rewrites
 * Caption.
 */
namespace LandaLix.Models
{
    public class WallInputViewModel : BaseViewModel
    {
        #region properties
        private double horizontalPosition = 0.0;
        public double HorizontalPosition
        {
            get => horizontalPosition;
            set
            {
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
                // There is no equality check here, so setting the same index again still notifies
                // and resets Caption.
                index = value;
                NotifyPropertyChanged("Index");
                // Index 0 gives "Input 1" and index 3 gives "Input 4"; any caption set directly is
                // overwritten.
                Caption = string.Format("Input {0}", (Index + 1));
            }
        }
        private string caption = string.Empty;
        public string Caption
        {
            get => caption;
            set
            {
                if (caption != value)
                {
                    caption = value;
                    NotifyPropertyChanged("Caption");
                }
            }
        }
        #endregion
        #region ctor
        /// <summary>
        /// The Index setter never runs, so Caption stays empty until Index is assigned.
        /// </summary>
        public WallInputViewModel() : base()
        {
        }

        public WallInputViewModel(double horizontalPosition, double verticalPosition, int index)
        {
            HorizontalPosition = horizontalPosition;
            VerticalPosition = verticalPosition;
            Index = index;
        }

        /// <summary>
        /// Caption is rebuilt from the copied index rather than copied, so a custom caption on the
        /// source is not carried over.
        /// </summary>
        public WallInputViewModel(WallInputViewModel input)
        {
            HorizontalPosition = input.HorizontalPosition;
            VerticalPosition = input.VerticalPosition;
            Index = input.Index;
        }
        #endregion
    }
}
