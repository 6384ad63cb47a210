namespace FennoLin.Views.ScanRepair
{
    /// <summary>
    ///     Interaction logic for BeforeScanPopupView.xaml
    /// </summary>
    public partial class BeforeScanPopupView
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="BeforeScanPopupView" /> class.
        /// </summary>
        public BeforeScanPopupView()
        {
            // Loads the XAML markup for the popup shown before scanning.
            this.InitializeComponent();
        }
    }
}
