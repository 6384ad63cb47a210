namespace FennoLin.Views.FileShred
{
    using System.Windows.Controls;

    /// <summary>
    ///     Interaction logic for FileShredResultsView.xaml
    /// </summary>
    public partial class FileShredResultsView : UserControl
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="FileShredResultsView" /> class.
        /// </summary>
        public FileShredResultsView()
        {
            // Loads the XAML markup for the shred results screen; it has no other setup.
            this.InitializeComponent();
        }
    }
}
