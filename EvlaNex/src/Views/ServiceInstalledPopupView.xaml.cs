/*
 * Shows a popup that moves itself to the bottom-right desktop corner on load and closes on its
 * button. The async load handler awaits nothing, so it runs synchronously.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvlaNex.Views
{
    /// <summary>
    /// Interaction logic for ServiceInstalledPopupView.xaml
    /// </summary>
    public partial class ServiceInstalledPopupView : Window
    {
        public ServiceInstalledPopupView()
        {
            InitializeComponent();
            this.Loaded += OnLoad;
        }

        private async void OnLoad(object sender, RoutedEventArgs e)
        {
            FennoLin.Utils.WindowExtensions.SetPositionToDesktopBottomRightCorner(this);
        }



        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
