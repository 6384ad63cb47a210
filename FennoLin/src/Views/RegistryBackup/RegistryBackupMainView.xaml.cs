namespace FennoLin.Views.RegistryBackup
{
    using System.Windows.Controls;

    /// <summary>
    ///     Interaction logic for RegistryBackupMainView.xaml
    /// </summary>
    public partial class RegistryBackupMainView : UserControl
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="RegistryBackupMainView" /> class.
        /// </summary>
        public RegistryBackupMainView()
        {
            // Loads the XAML markup for the registry backup screen; it has no other setup.
            this.InitializeComponent();
        }
    }
}
