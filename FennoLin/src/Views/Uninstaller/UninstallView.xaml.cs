namespace FennoLin.Views.Uninstaller
{
    using System.Windows.Controls;

    /// <summary>
    ///     Interaction logic for UninstallView.xaml
    /// </summary>
    public partial class UninstallView : UserControl
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="UninstallView" /> class.
        /// </summary>
        public UninstallView()
        {
            // Loads the XAML markup for the uninstall screen; it has no other setup.
            this.InitializeComponent();
        }
    }
}
