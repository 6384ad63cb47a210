using System.Windows.Input;
using Prism.Commands;
using Prism.Mvvm;
using Services.Definitions;
using Services.Utils;

namespace FennoLin.ViewModels.AppUpdate
{
    /// <summary>
    /// The free version's update pop-up: its update button opens the upgrade page, tagged with the
    /// pop-up that led there.
    /// </summary>
    public class AppUpdateFreeVersionPopupViewModel : BindableBase
    {
        private string _urlSource;

        public AppUpdateFreeVersionPopupViewModel()
        {
            UpdateCommand = new DelegateCommand(() =>
                ProcessUtils.StartDefaultBrowser(Constants.UPGRADE_URL + "?src=" + UrlSource, Constants.FennoLinGoToWebsiteForUpgrade, true));
        }

        public string UrlSource
        {
            get { return _urlSource; }
            set { SetProperty(ref _urlSource, value); }
        }

        public ICommand UpdateCommand { get; private set; }
    }
}
