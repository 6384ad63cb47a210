using System.Threading;
using System.Windows.Input;
using Prism.Commands;
using Prism.Mvvm;
using Services.Interfaces;

namespace FennoLin.ViewModels
{
    /// <summary>
    /// Scan & Repair: the scan step runs the junk scan into the results, and once results are in
    /// the detect step shows them on the errors tab.
    /// </summary>
    public class ScanRepairViewModel : BindableBase
    {
        private readonly IJunkScanService _junkScanService;
        private bool _isStepsTabEnabled = true;
        private bool _isDetectTabEnabled;
        private int _selectedTabIndex;

        public ScanRepairViewModel(IJunkScanService junkScanService, ScanResultsViewModel scanResults)
        {
            _junkScanService = junkScanService;
            ScanResults = scanResults;

            StartScanningCommand = new DelegateCommand(StartScanning, () => IsStepsTabEnabled).ObservesProperty(() => IsStepsTabEnabled);
            SelectMainUIErrorTab = new DelegateCommand(() => SelectedTabIndex = 1, () => IsDetectTabEnabled).ObservesProperty(() => IsDetectTabEnabled);
        }

        public ScanResultsViewModel ScanResults { get; private set; }

        /// <summary>
        /// False while a scan runs.
        /// </summary>
        public bool IsStepsTabEnabled
        {
            get { return _isStepsTabEnabled; }
            set { SetProperty(ref _isStepsTabEnabled, value); }
        }

        /// <summary>
        /// True once a scan has finished and its results are in.
        /// </summary>
        public bool IsDetectTabEnabled
        {
            get { return _isDetectTabEnabled; }
            set { SetProperty(ref _isDetectTabEnabled, value); }
        }

        /// <summary>
        /// 0 is the scan options tab, 1 the errors tab.
        /// </summary>
        public int SelectedTabIndex
        {
            get { return _selectedTabIndex; }
            set { SetProperty(ref _selectedTabIndex, value); }
        }

        public ICommand StartScanningCommand { get; private set; }

        public ICommand SelectMainUIErrorTab { get; private set; }

        private async void StartScanning()
        {
            IsStepsTabEnabled = false;
            IsDetectTabEnabled = false;
            ScanResults.ResetStatistics();

            await _junkScanService.Scan(ScanResults.OnError, CancellationToken.None);

            IsDetectTabEnabled = true;
            IsStepsTabEnabled = true;
        }
    }
}
