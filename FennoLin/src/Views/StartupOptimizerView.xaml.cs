/*
 * Code-behind for the startup optimizer view that reacts when a tab is chosen. It passes the tab's
 * header to the view model, which picks the current app view model, and sets the footer padding of
 * tabPage by whether one was returned.
 */
namespace FennoLin.Views
{
    using System.Windows;
    using System.Windows.Controls;

    using FennoLin.ViewModels;

    /// <summary>
    ///     Interaction logic for StartupOptimizerView.xaml
    /// </summary>
    public partial class StartupOptimizerView
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="StartupOptimizerView" /> class.
        /// </summary>
        public StartupOptimizerView()
        {
            this.InitializeComponent();
        }

        private void TabControlApps_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The Source check skips SelectionChanged events bubbling up from nested selectors
            // inside a tab.
            if (e.Source is TabControl && e.AddedItems.Count == 1 && e.AddedItems[0] is TabItem)
            {
                var tabItemData = (e.AddedItems[0] as TabItem).Header;
                var viewModel = (this.DataContext as StartupOptimizerViewModel).SetCurrentAppStartupOptimizerViewModel(tabItemData);
                if (viewModel == null)
                {
                    tabPage.FooterPadding = new Thickness(0);
                }
                else
                {
                    tabPage.FooterPadding = new Thickness(20, 20, 20, 20);
                }
            }
        }
    }
}
