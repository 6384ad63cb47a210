/*
 * Code-behind for the scan results view: it takes over mouse-wheel scrolling for a ScrollViewer
 * and collapses each ExpandableGroupBox as it loads.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FennoLin.Controls;

namespace FennoLin.Views.ScanRepair
{
    /// <summary>
    ///     Interaction logic for ScanResultsView.xaml
    /// </summary>
    public partial class ScanResultsView : UserControl
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="ScanResultsView" /> class.
        /// </summary>
        public ScanResultsView()
        {
            this.InitializeComponent();
        }

        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            ScrollViewer scrollviewer = (ScrollViewer) sender;
            // Wheel forward gives a positive Delta, e.g. 120, so the offset drops by 120 and the
            // content scrolls toward the top.
            scrollviewer.ScrollToVerticalOffset(scrollviewer.VerticalOffset - e.Delta);
            // Marking the event handled keeps the wheel from reaching inner controls.
            e.Handled = true;
        }

        private void ExpandableGroupBox_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as ExpandableGroupBox).IsExpanded = false;
        }
    }
}
