namespace FennoLin.Views.FileShred
{
    using System.Windows.Controls;

    /// <summary>
    ///     Interaction logic for FileShredProgressView.xaml
    /// </summary>
    public partial class FileShredProgressView : UserControl
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="FileShredProgressView" /> class.
        /// </summary>
        public FileShredProgressView()
        {
            // Loads the XAML markup for the shred progress screen; it has no other setup.
            this.InitializeComponent();
        }
    }
}
