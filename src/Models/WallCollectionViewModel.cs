/*
 * Keeps every wall connection in Items and, in ActiveItems, a filtered snapshot of those whose
 * IsActive is true; the view binds to the snapshot. A connection is added either by building a new
 * wall from connection data or by adopting an existing view model. Adoption reuses any entry that
 * has the same network address or port name. ActiveItems changes only when UpdateConnections
 * rebuilds it, which RemoveWall does before raising ConnectionClosed.
 */
using LandaLix.Dialogs;
using LandaLix.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace LandaLix.Models
{
    public class WallCollectionViewModel : BaseViewModel
    {
        #region content
        public IConfigurator Configurator { get; private set; }
        public List<WallDataViewModel> Items { get; set; }
        private ObservableCollection<WallDataViewModel> activeItems = null;
        public ObservableCollection<WallDataViewModel> ActiveItems
        {
            get => activeItems;
            set
            {
                if (activeItems != value)
                {
                    activeItems = value;
                    NotifyPropertyChanged("ActiveItems");
                }
            }
        }
        /// <summary>
        /// Raised after a wall is removed and the active list is rebuilt; when null, nobody is
        /// told.
        /// </summary>
        public Action ConnectionClosed { get; set; }
        #endregion
        #region ctor
        public WallCollectionViewModel(IConfigurator configurator)
        {
            Configurator = configurator;
            Items = new List<WallDataViewModel>();
            ActiveItems = new ObservableCollection<WallDataViewModel>();
        }
        #endregion
        #region methods
        /// <summary>
        /// Empties Items only; ActiveItems keeps its entries until UpdateConnections runs.
        /// </summary>
        public void Clear() { Items.Clear(); }
        public WallDataViewModel AddWallConnection(string name, double viewWidth, double viewHeight, 
            ConnectionDataModel connectionData)
        {
            var wallData = new WallDataModel(Configurator, name, connectionData);
            // The data model and its view model must both report ready; otherwise nothing is
            // stored and null is returned.
            if (wallData.IsReady)
            {
                var wallViewModel = new WallDataViewModel(wallData, viewWidth, viewHeight);
                if (wallViewModel.IsReady)
                {
                    Items.Add(wallViewModel);
                    return Items.Last();
                }
            }
            return null;
        }
        public WallDataViewModel AddWallConnection(WallDataViewModel connection)
        {
            WallDataViewModel oldConnection = null;
            // For any connection way other than Net or Com no lookup runs, so the connection is
            // always appended.
            switch (connection.WallData.WallConnectionData.Way)
            {
                case ConnectionWay.Net:
                    oldConnection = FindWallConnectionByNetAddressEx((connection.WallData.WallConnectionData as
                        NetConnectionDataModel).NetAddress);
                    break;
                case ConnectionWay.Com:
                    oldConnection = FindWallConnectionByComNameEx((connection.WallData.WallConnectionData as
                        ComConnectionDataModel).PortName);
                    break;
            }
            // An existing entry with the same address or port wins, and the passed object is not
            // stored.
            if (oldConnection != null)
            {
                return oldConnection;
            }
            Items.Add(connection);
            return Items.Last();
        }
        public void RemoveWall(WallDataViewModel wall)
        {
            // The wall stays in Items; the rebuild drops it from ActiveItems only if its IsActive
            // is false after disposal.
            wall.Dispose();
            UpdateConnections();
            ConnectionClosed?.Invoke();
        }
        public void UpdateConnections()
        {
            // A new collection instance is assigned each time, so bindings learn of the change
            // through the ActiveItems property rather than through collection change events.
            ActiveItems = new ObservableCollection<WallDataViewModel>(Items.Where(item => item.IsActive));
        }
        public bool HasConnections()
        {
            return ActiveItems.Count > 0;
        }
        public WallDataViewModel FindWallConnectionByNetAddress(string netAddress)
        {
            // The lookups without Ex search only ActiveItems, while the Ex versions search all of
            // Items. Walls of the other connection type give null and never match a non-null
            // argument.
            return ActiveItems.Where(item => (item.WallData.WallConnectionData as NetConnectionDataModel)
                ?.NetAddress == netAddress).FirstOrDefault();
        }
        public WallDataViewModel FindWallConnectionByComName(string portName)
        {
            return ActiveItems.Where(item => (item.WallData.WallConnectionData as ComConnectionDataModel)
                ?.PortName == portName).FirstOrDefault();
        }
        public WallDataViewModel FindWallConnectionByNetAddressEx(string netAddress)
        {
            return Items.Where(item => (item.WallData.WallConnectionData as NetConnectionDataModel)
                ?.NetAddress == netAddress).FirstOrDefault();
        }
        public WallDataViewModel FindWallConnectionByComNameEx(string portName)
        {
            return Items.Where(item => (item.WallData.WallConnectionData as ComConnectionDataModel)
                ?.PortName == portName).FirstOrDefault();
        }
        #endregion
    }
}
