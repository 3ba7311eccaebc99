/*
 * Represents one main-menu entry: its id, caption, tooltip, icon and inactive flag, each raising
 * change notification for bindings. The constructor loads the icon from the application's packed
 * resources. The mouse handler passes a click on to the supplied delegate with the item's id.
 */
using System;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace LandaLix.Models
{
    public class MenuItemModel : BaseViewModel
    {
        #region properties
        public string Id { get; set; }
        private string caption = null;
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
        private string tooltip = string.Empty;
        public string Tooltip
        {
            get => tooltip;
            set
            {
                if (tooltip != value)
                {
                    tooltip = value;
                    NotifyPropertyChanged("Tooltip");
                }
            }
        }
        private BitmapImage picture = null;
        public BitmapImage Picture
        {
            get => picture;
            set
            {
                if (picture != value)
                {
                    picture = value;
                    NotifyPropertyChanged("Picture");
                }
            }
        }
        public MenuItemClickDelegate MenuItemClickHandler;
        private bool isInactive;
        public bool IsInactive
        {
            get => isInactive;
            set
            {
                if (isInactive != value)
                {
                    isInactive = value;
                    NotifyPropertyChanged("IsInactive");
                }
            }
        }
        #endregion
        #region ctor
        public MenuItemModel(string id, string caption, string tooltip, string pictureName, bool isInactive,
            MenuItemClickDelegate menuItemClickHandler = null)
        {
            Id = id;
            Caption = caption;
            Tooltip = tooltip;
            // The backing field is set directly, so the change notification is raised by hand once
            // the image is fully initialised.
            picture = new BitmapImage();
            // UriSource and CacheOption must be set between BeginInit and EndInit. OnLoad reads
            // the whole image into memory when EndInit runs.
            picture.BeginInit();
            // pictureName is appended unchanged to the Resources/Pictures folder, so it must carry
            // the file extension and any subfolder.
            picture.UriSource = new Uri("pack://application:,,,/Resources/Pictures/" + pictureName,
                UriKind.RelativeOrAbsolute);
            picture.CacheOption = BitmapCacheOption.OnLoad;
            picture.EndInit();
            NotifyPropertyChanged("Picture");
            IsInactive = isInactive;
            MenuItemClickHandler = menuItemClickHandler;
        }
        #endregion
        #region buildin handlers
        public void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A null delegate makes the click a no-op.
            MenuItemClickHandler?.Invoke(Id);
        }
        #endregion
    }
}
