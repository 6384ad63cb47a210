using System.Windows;
using System.Windows.Controls;
using FennoLin.Controls;
using FennoLin.ViewModels;
using FennoLin.ViewModels.DuplicateFinder;
using Microsoft.Practices.ServiceLocation;

namespace FennoLin.Views.AdvancedTools
{
    /// <summary>
    /// The duplicate finder: options, scan progress, results (originals and copies) and clean
    /// progress, one tab each.
    /// </summary>
    public partial class DuplicateFinderView : UserControl
    {
        public DuplicateFinderView()
        {
            InitializeComponent();
        }

        private void BackButton_Click(object sender, RoutedEventArgs e)
        {
            ServiceLocator.Current.GetInstance<Navigator>().NavigateTo<AdvancedToolsViewModel>();
        }

        private void Originals_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ReportSelectionChange((ListBox)sender, "originals");
        }

        private void Copies_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ReportSelectionChange((ListBox)sender, "copies");
        }

        /// <summary>
        /// Tells the view model of a selection change the user made. Changes written into the list
        /// by ListSelection (from the view model, e.g. the other list's selection it replaces)
        /// are skipped, which also keeps the two lists from setting each other in a loop.
        /// </summary>
        private void ReportSelectionChange(ListBox listBox, string list)
        {
            var viewModel = DataContext as DuplicateFinderViewModel;
            if (viewModel != null && !ListSelection.IsSyncing(listBox))
            {
                viewModel.FileSelectionChanged.Execute(list);
            }
        }
    }
}
