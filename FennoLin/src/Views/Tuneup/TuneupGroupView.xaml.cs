namespace FennoLin.Views.Tuneup
{
    using System.Windows.Controls;

    /// <summary>
    ///     Interaction logic for TuneupGroupView.xaml
    /// </summary>
    public partial class TuneupGroupView : UserControl
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="TuneupGroupView" /> class.
        /// </summary>
        public TuneupGroupView()
        {
            // Loads the XAML markup for one tune-up group; it has no other setup.
            this.InitializeComponent();
        }
    }
}
