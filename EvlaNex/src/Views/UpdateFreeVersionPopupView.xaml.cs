/*
 * Shows the free-version update popup. The constructor tags the view model's UrlSource as
 * "notification2" when this is the second update-available popup and as "notification1" otherwise,
 * then binds it. On load the window moves to the bottom-right desktop corner and activates itself.
 */
using FennoLin.Utils;
using FennoLin.ViewModels.AppUpdate;

namespace EvlaNex.Views
{
    /// <summary>
    /// Interaction logic for UpdateFreeVersionPopupView.xaml
    /// </summary>
    public partial class UpdateFreeVersionPopupView
    {
        public UpdateFreeVersionPopupView(AppUpdateFreeVersionPopupViewModel viewModel, Services.Interfaces.IPopupSourceService popupSourceService)
        {
            InitializeComponent();
            if (popupSourceService.IsSecondUpdateAvailablePopup)
            {
                viewModel.UrlSource = "notification2";
            }
            else
            {
                viewModel.UrlSource = "notification1";
            }
            DataContext = viewModel;
        }

        private void Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Close();
        }

        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            WindowExtensions.SetPositionToDesktopBottomRightCorner(this);
            Activate();
        }
    }
}
