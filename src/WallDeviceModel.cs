using System;
using System.Windows;
using System.Windows.Input;

namespace LandaLix
{
    /// <summary>
    /// Representation of a wall device.
    /// Contains mac and ip address as well as a selection unique id
    /// </summary>
    public class WallDeviceModel : BaseViewModel
    {
        string ipAddress;
        string macAddress;
        bool isSelected;

        public string IpAddress
        {
            get
            {
                return ipAddress;
            }
            // Addresses are fixed at construction, so bindings only ever see the values passed to
            // the constructor.
            private set
            {
                // Raising the change only when the value differs avoids redundant binding
                // refreshes; the same pattern guards all three properties.
                if (ipAddress != value)
                {
                    ipAddress = value;
                    NotifyPropertyChanged(nameof(IpAddress));
                }
            }
        }

        public string MacAddress
        {
            get
            {
                return macAddress;
            }
            private set
            {
                if (macAddress != value)
                {
                    macAddress = value;
                    NotifyPropertyChanged(nameof(MacAddress));
                }
            }
        }

        /// <summary>
        /// Has a public setter so two-way bindings can change selection as well as SetSelected.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                if (isSelected != value)
                {
                    isSelected = value;
                    NotifyPropertyChanged(nameof(IsSelected));
                }
            }
        }

        /// <summary>
        /// Callback to handle mouse click on wall device
        /// </summary>
        public Action<WallDeviceModel> SelectionHandler { get; private set; }

        public WallDeviceModel(string ipAddress, string macAddress, Action<WallDeviceModel> selectionHandler)
        {
            IpAddress = ipAddress;
            MacAddress = macAddress;
            SelectionHandler = selectionHandler;
        }

        /// <summary>
        /// Set whether or not wall device is selected
        /// </summary>
        /// <param name="isSelected"></param>
        public void SetSelected(bool isSelected)
        {
            IsSelected = isSelected;
        }

        /// <summary>
        /// Handle left mouse click on wall device
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The model does not change its own selection; the handler decides, for example
            // clearing other devices before calling SetSelected(true) on this one. A null handler
            // makes the click do nothing.
            SelectionHandler?.Invoke(this);
        }
    }

}
