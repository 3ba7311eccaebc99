/*
 * Builds the observable palette of wall colours that a view binds to, and fills it with a fixed
 * default set when it is constructed.
 */
using System.Collections.ObjectModel;
using System.Windows.Media;

namespace LandaLix.Models
{
    public class WallColorsManager : BaseViewModel
    {
        #region properties
        private ObservableCollection<WallColorModel> wallColors = null;
        public ObservableCollection<WallColorModel> WallColors
        {
            get => wallColors;
            set
            {
                if (wallColors != value)
                {
                    wallColors = value;
                    NotifyPropertyChanged("WallColors");
                }
            }
        }
        #endregion
        #region ctor
        public WallColorsManager()
        {
            WallColors = new ObservableCollection<WallColorModel>();
            // The collection must exist before CreateDefaultSet adds to it.
            CreateDefaultSet();
        }
        #endregion
        #region methods
        /// <summary>
        /// Appends ten colours, none selected, in a fixed order, so positions in WallColors are
        /// stable after construction. It does not clear first, so a second call leaves twenty
        /// entries with the set repeated.
        /// </summary>
        public void CreateDefaultSet()
        {
            // Each colour gets its own brush instance, so changing one entry's brush does not
            // affect the others.
            WallColors.Add(new WallColorModel(new SolidColorBrush(Color.FromRgb(0x53, 0x53, 0x53))));
            WallColors.Add(new WallColorModel(new SolidColorBrush(Color.FromRgb(0xFF, 0x00, 0x00))));
            WallColors.Add(new WallColorModel(new SolidColorBrush(Color.FromRgb(0xAF, 0x00, 0x00))));
            WallColors.Add(new WallColorModel(new SolidColorBrush(Color.FromRgb(0xFF, 0xAF, 0x00))));
            WallColors.Add(new WallColorModel(new SolidColorBrush(Color.FromRgb(0xAF, 0xAF, 0x00))));
            WallColors.Add(new WallColorModel(new SolidColorBrush(Color.FromRgb(0x00, 0xAF, 0x00))));
            WallColors.Add(new WallColorModel(new SolidColorBrush(Color.FromRgb(0x00, 0xAF, 0xAF))));
            WallColors.Add(new WallColorModel(new SolidColorBrush(Color.FromRgb(0x00, 0x00, 0xAF))));
            WallColors.Add(new WallColorModel(new SolidColorBrush(Color.FromRgb(0xAF, 0x00, 0xAF))));
            WallColors.Add(new WallColorModel(new SolidColorBrush(Color.FromRgb(0xAF, 0x00, 0xFF))));
        }
        #endregion
    }
}
