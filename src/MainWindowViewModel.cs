/*
 * Main window state: builds the menu, the list of configured connections and the wall, layout and
 * color managers from the configurator, and routes menu clicks by item id. Choosing a wall reloads
 * its layouts in LayoutsManager; choosing a layout or color applies it to the chosen wall. Nothing
 * else runs until the window's Loaded event, when the user must log in or the window closes.
 * Connecting adds one wall per checked connection and then refreshes which menu items are active.
 */
using LandaLix.Models;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace LandaLix
{
    public class MainWindowViewModel : BaseViewModel
    {
        #region consts
        /// <summary>
        /// These ids are shared by AddItem, MenuItemClick and SetItemActivity, so clicks and
        /// activity updates reach the right item.
        /// </summary>
        private static readonly string connectId = "connect";
        private static readonly string disconnectId = "disconnect";
        private static readonly string deleteLayoutId = "delete_layout";
        private static readonly string connectionFailedMsg = "Can't connect to {0}!";
        #endregion
        #region properties
        private MainWindow window;
        public IConfigurator Configurator { get; private set; }
        public UsersManagerModel UsersManager { get; private set; }
        public MainMenuModel MainMenu { get; private set; }
        public ObservableCollection<ConnectionDataViewModel> Connections { get; private set; }
        public WallCollectionViewModel Walls { get; private set; }
        public LayoutsManagerViewModel LayoutsManager { get; private set; }
        public WallColorsManager WallColors { get; private set; }
        private WallDataViewModel selectedWall;
        public WallDataViewModel SelectedWall
        {
            get => selectedWall;
            set
            {
                if (selectedWall != value)
                {
                    selectedWall = value;
                    NotifyPropertyChanged("SelectedWall");
                    // A null wall, such as a cleared selection, empties the layout list instead of
                    // loading one.
                    if (selectedWall != null)
                    {
                        LayoutsManager.LoadLayouts(selectedWall);
                    }
                    else
                    {
                        LayoutsManager.Clear();
                    }
                }
            }
        }
        /// <summary>
        /// The layout chosen in the list is recalled on the selected wall.
        /// </summary>
        public string SelectedLayoutName
        {
            get => LayoutsManager.SelectedLayout?.Name;
            set
            {
                // A null name or no selected wall is ignored; otherwise the layout is marked in
                // the list and then recalled on the wall, which re-reads its windows on success.
                if (value != null && SelectedWall != null)
                {
                    LayoutsManager.SelectLayout(value);
                    SelectedWall.LoadLayout(value);
                }
            }
        }
        public WallColorModel SelectedColor
        {
            get => SelectedWall?.WallColor;
            set
            {
                if (value != null && SelectedWall != null)
                {
                    SelectedWall.WallColor = value;
                    // Palette entries are compared by reference, so only the entry passed in is
                    // marked selected.
                    foreach (var color in WallColors.WallColors)
                    {
                        color.IsSelected = color == value;
                    }
                }
            }
        }
        #endregion
        #region ctor
        public MainWindowViewModel(IConfigurator configurator, MainWindow window)
        {
            Configurator = configurator;
            this.window = window;
            UsersManager = new UsersManagerModel(configurator, window);
            MainMenu = new MainMenuModel();
            MainMenu.AddItem(connectId, "Connect", "Connect the checked walls", "connect.png", false, MenuItemClick);
            MainMenu.AddItem(disconnectId, "Disconnect", "Disconnect the selected wall", "disconnect.png", true, MenuItemClick);
            MainMenu.AddItem(deleteLayoutId, "Delete layout", "Delete the selected layout", "delete.png", true, MenuItemClick);
            // configurator.Config must already be loaded, since its Connections list is read here;
            // each entry is wrapped in its own view model.
            Connections = new ObservableCollection<ConnectionDataViewModel>(
                configurator.Config.Connections.Select(item => new ConnectionDataViewModel(item)));
            Walls = new WallCollectionViewModel(configurator);
            // Lets the wall collection refresh the menu when a connection closes.
            Walls.ConnectionClosed = UpdateMenu;
            LayoutsManager = new LayoutsManagerViewModel();
            WallColors = new WallColorsManager();
            window.Loaded += OnWindowLoaded;
        }
        #endregion
        #region methods
        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            if (!UsersManager.TryToAuthorize())
            {
                window.Close();
                return;
            }
            // Saves only after a successful login; a failed or cancelled login closes the window
            // without saving.
            Configurator.SaveConfiguration();
            // The title becomes the old title, a dash and the user name, such as "T - name".
            window.Title = string.Format("{0} - {1}", window.Title, UsersManager.CurrentUserName);
        }
        private void MenuItemClick(string id)
        {
            if (id == connectId)
            {
                Connect();
            }
            else if (id == disconnectId && SelectedWall != null)
            {
                // Disconnect and delete layout do nothing without a selected wall; disconnect
                // removes the selected wall from the collection.
                Walls.RemoveWall(SelectedWall);
            }
            else if (id == deleteLayoutId && SelectedWall != null && LayoutsManager.SelectedLayout != null)
            {
                // The wall is asked to delete first, then the entry leaves the layout list.
                SelectedWall.DeleteLayout(LayoutsManager.SelectedLayout.Name);
                LayoutsManager.DeleteSelected();
            }
        }
        private void Connect()
        {
            foreach (var connection in Connections.Where(item => item.IsSelected))
            {
                // A connection already open, found by network address or by COM port name
                // depending on its way, is skipped rather than opened twice.
                var active = connection.Way == ConnectionWay.Net
                    ? Walls.FindWallConnectionByNetAddress(connection.Address)
                    : Walls.FindWallConnectionByComName(connection.Address);
                if (active != null)
                {
                    continue;
                }
                // The new wall's view is sized to the tab area's current rendered size.
                var wall = Walls.AddWallConnection(connection.Name, window.WallsTabControl.ActualWidth,
                    window.WallsTabControl.ActualHeight, connection.ConnectionData);
                if (wall == null)
                {
                    MessageBox.Show(string.Format(connectionFailedMsg, connection.Name), "Error", MessageBoxButton.OK,
                        MessageBoxImage.Hand);
                    continue;
                }
                // Each new wall starts with the first palette color and becomes the selected wall,
                // so after the loop the last one connected is selected.
                wall.WallColor = WallColors.WallColors.First();
                Walls.UpdateConnections();
                SelectedWall = wall;
            }
            // Runs once after the loop, even if nothing was connected.
            UpdateMenu();
        }
        private void UpdateMenu()
        {
            // Disconnect needs at least one connection; delete layout also needs admin mode. The
            // connect item is never changed here.
            MainMenu.SetItemActivity(disconnectId, Walls.HasConnections());
            MainMenu.SetItemActivity(deleteLayoutId, Walls.HasConnections() && UsersManager.IsAdminMode);
        }
        #endregion
    }
}
