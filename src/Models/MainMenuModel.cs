/*
 * Holds the menu's items in an observable collection that a view can bind to, and offers helpers
 * to append items and to switch an item's enabled state by its id.
 */
using System.Collections.ObjectModel;
using System.Linq;

namespace LandaLix.Models
{
    public class MainMenuModel : BaseViewModel
    {
        #region properties
        private ObservableCollection<MenuItemModel> items = null;
        public ObservableCollection<MenuItemModel> Items
        {
            get => items;
            set
            {
                if (items != value)
                {
                    items = value;
                    NotifyPropertyChanged("Items");
                }
            }
        }
        #endregion
        #region ctor
        public MainMenuModel() : base()
        {
            Items = new ObservableCollection<MenuItemModel>();
        }
        #endregion
        #region methods
        public void AddItem(string id, string caption, string tooltip, string pictureName, bool isInactive,
            MenuItemClickDelegate menuItemClickHandler = null)
        {
            Items.Add(new MenuItemModel(id, caption, tooltip, pictureName, isInactive, menuItemClickHandler));
        }
        public void SetItemActivity(string id, bool activity)
        {
            // Only the first item with a matching id is changed, and an unknown id is ignored. The
            // flag is stored inverted: SetItemActivity("x", true) sets IsInactive to false.
            var menuItem = Items.Where(item => item.Id == id).FirstOrDefault();
            if (menuItem != null)
            {
                menuItem.IsInactive = !activity;
            }
        }
        #endregion
    }
}
