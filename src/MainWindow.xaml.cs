namespace LandaLix
{
    using System.Windows;

    public partial class MainWindow : Window
    {
        public MainWindow(IConfigurator configurator)
        {
            InitializeComponent();

            // Set after InitializeComponent, so the window passed in already has WallsTabControl.
            this.DataContext = new MainWindowViewModel(configurator, this);
        }
    }
}
