namespace FennoLin.Views.FileShred
{
    using System.Windows.Controls;

    /// <summary>
    ///     Interaction logic for FileShredSelectFilesView.xaml
    /// </summary>
    public partial class FileShredSelectFilesView : UserControl
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="FileShredSelectFilesView" /> class.
        /// </summary>
        public FileShredSelectFilesView()
        {
            // Loads the XAML markup for choosing files to shred; it has no other setup.
            this.InitializeComponent();
        }
    }
}
