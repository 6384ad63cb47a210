using System.Windows.Input;
using FennoLin.ViewModels.DuplicateFinder;

namespace FennoLin.ViewModels
{
    /// <summary>
    /// The advanced tools screen: leads to the hosts file manager, the additional tools and the
    /// duplicate finder.
    /// </summary>
    public class AdvancedToolsViewModel : NavigationAwareViewModel
    {
        public AdvancedToolsViewModel()
        {
            OpenHostsFileManagerCommand = this.CreateNavigationCommand<HostsFileManagerViewModel>();
            OpenAdditionalToolsCommand = this.CreateNavigationCommand<AdditionalToolsViewModel>();
            OpenDuplicateFinderCommand = this.CreateNavigationCommand<DuplicateFinderViewModel>();
        }

        public ICommand OpenHostsFileManagerCommand { get; private set; }
        public ICommand OpenAdditionalToolsCommand { get; private set; }
        public ICommand OpenDuplicateFinderCommand { get; private set; }
    }
}
