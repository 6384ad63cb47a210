namespace FennoLin.Views.FileShred
{
    using System.Windows.Controls;

    /// <summary>
    ///     Interaction logic for FileShredderView.xaml
    /// </summary>
    public partial class FileShredderView : UserControl
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="FileShredderView" /> class.
        /// </summary>
        public FileShredderView()
        {
            // Loads the XAML markup for the shredder screen; nothing here runs before this call.
            this.InitializeComponent();
        }
    }
}
