namespace FennoLin.Views.Tuneup
{
    using System.Windows.Controls;

    /// <summary>
    ///     Interaction logic for TuneupView.xaml
    /// </summary>
    public partial class TuneupView : UserControl
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="TuneupView" /> class.
        /// </summary>
        public TuneupView()
        {
            // Loads the XAML markup for the tune-up screen; no other setup.
            this.InitializeComponent();
        }
    }
}
