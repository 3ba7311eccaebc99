/*
 * Hosts the main window, binds it to a view model built from the injected configurator, and passes
 * left mouse clicks on menu items and wall devices to the models bound to the clicked elements.
 */
namespace LandaLix
{
    using LandaLix.Models;
    using System.Windows;
    using System.Windows.Input;

    public partial class MainWindow : Window
    {
        public MainWindow(IConfigurator configurator)
        {
            InitializeComponent();

            this.DataContext = new MainWindowViewModel(configurator, this);
        }

        /// <summary>
        /// The sender must be a FrameworkElement whose DataContext is a MenuItemModel; otherwise
        /// the cast throws InvalidCastException.
        /// </summary>
        private void MenuItem_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ((MenuItemModel)((FrameworkElement)sender).DataContext).OnMouseLeftButtonDown(sender, e);
        }

        /// <summary>
        /// The same rule applies here, with a WallDeviceModel as the DataContext.
        /// </summary>
        private void Device_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ((WallDeviceModel)((FrameworkElement)sender).DataContext).OnMouseLeftButtonDown(sender, e);
        }
    }
}
