/*
 * Code-behind for the scan-and-repair view that turns clicks on a step control into view-model
 * commands. The first step starts a scan and the second selects the errors tab, each only when its
 * tab flag is enabled and the command can execute.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using FennoLin.ViewModels;

namespace FennoLin.Views
{
    public partial class ScanRepairView : UserControl
    {
        public ScanRepairView()
        {
            InitializeComponent();
        }

        [SuppressMessage("ReSharper", "RedundantAssignment")]
        private void StepControl_ItemClick(object sender, int itemIndex)
        {
            // Index 0 is the first step; checking both the tab flag and CanExecute keeps a
            // disabled step from starting a scan.
            if (itemIndex == 0)
            {
                var dataContext = DataContext as ScanRepairViewModel;
                if (dataContext.IsStepsTabEnabled && dataContext.StartScanningCommand.CanExecute(null))
                {
                    dataContext.StartScanningCommand.Execute(null);
                }
            }

           
            // A click on the second (detect) step selects the errors tab once the detect step is
            // enabled.
            if (itemIndex == 1)
            {
                var dataContext = DataContext as ScanRepairViewModel;
                if (dataContext.IsDetectTabEnabled && dataContext.SelectMainUIErrorTab.CanExecute(null))
                {
                    dataContext.SelectMainUIErrorTab.Execute(null);
                }
            }
        }
    }
}
