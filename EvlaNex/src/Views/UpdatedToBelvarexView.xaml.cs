/*
 * Shows a popup that, through its Window_Loaded handler, places itself at the bottom-right desktop
 * corner and closes when its button is clicked.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvlaNex.Views
{
    /// <summary>
    /// Interaction logic for UpdatedToBelvarexView.xaml
    /// </summary>
    public partial class UpdatedToBelvarexView : Window
    {
        public UpdatedToBelvarexView()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            FennoLin.Utils.WindowExtensions.SetPositionToDesktopBottomRightCorner(this);
        }
    }
}
