/*
 * Shows a popup window that moves itself to the bottom-right corner of the desktop once loaded and
 * closes when its button is clicked.
 */
using System.Windows;
using System.Windows.Controls;
using FennoLin.Utils;
namespace EvlaNex.Views
{
    /// <summary>
    /// Interaction logic for OneTimeOfferPopupView.xaml
    /// </summary>
    public partial class OneTimeOfferPopupView : Window
    {
        public OneTimeOfferPopupView()
        {
            InitializeComponent();
            this.Loaded += OneTimeOfferPopupView_Loaded;

        }



        private void OneTimeOfferPopupView_Loaded(object sender, RoutedEventArgs e)
        {
             WindowExtensions.SetPositionToDesktopBottomRightCorner(this);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
