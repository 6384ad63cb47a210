namespace FennoLin.Views.ScanRepair
{
    using System.Windows.Controls;

    /// <summary>
    ///     Interaction logic for ScanOptionsGroupView.xaml
    /// </summary>
    public partial class ScanOptionsGroupView : UserControl
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="ScanOptionsGroupView" /> class.
        /// </summary>
        public ScanOptionsGroupView()
        {
            // Loads the XAML markup for one group of scan options; it has no other setup.
            this.InitializeComponent();
        }
    }
}
