/*
 * Code-behind for a grid control whose constructor only loads its XAML; it holds no state or
 * handlers.
 */
using LandaLix.Models;
using System.Windows;
using System.Windows.Controls;

namespace LandaLix.Controls
{
    /// <summary>
    /// Interaction logic for WallGridControl.xaml
    /// </summary>
    public partial class WallGridControl : UserControl
    {
        public WallGridControl()
        {
            InitializeComponent();
        }
    }
}
