using System.Windows;
using EvlaNex.ViewModels;
using FennoLin.Utils;

namespace EvlaNex.Views
{
    /// <summary>
    /// Shows what an uninstalled application left behind and lets the user clean it or scan.
    /// </summary>
    public partial class AppUninstalledPopupView : Window
    {
        public AppUninstalledPopupView(AppUinstalledPopupViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
            Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            WindowExtensions.SetPositionToDesktopBottomRightCorner(this);
        }
    }
}
