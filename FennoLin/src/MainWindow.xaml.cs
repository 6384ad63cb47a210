using System.Windows;
using FennoLin.ViewModels;

namespace FennoLin
{
    /// <summary>
    /// The main window: one tab per screen; the advanced tools tab shows the navigator's screen.
    /// </summary>
    public partial class MainWindow : Window
    {
        private readonly ScanRepairViewModel _scanRepairViewModel;

        public MainWindow(ScanRepairViewModel scanRepairViewModel, StartupOptimizerViewModel startupOptimizerViewModel, Navigator navigator)
        {
            InitializeComponent();
            _scanRepairViewModel = scanRepairViewModel;
            ScanRepairPage.DataContext = scanRepairViewModel;
            StartupOptimizerPage.DataContext = startupOptimizerViewModel;
            AdvancedToolsPage.DataContext = navigator;
        }

        /// <summary>
        /// Opens Scan & Repair and starts its scan.
        /// </summary>
        public void StartScan()
        {
            ScanRepairTab.IsSelected = true;
            if (_scanRepairViewModel.StartScanningCommand.CanExecute(null))
            {
                _scanRepairViewModel.StartScanningCommand.Execute(null);
            }
        }
    }
}
