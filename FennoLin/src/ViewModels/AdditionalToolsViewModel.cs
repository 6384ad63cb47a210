using System.Linq;
using System.Windows.Input;
using Prism.Commands;
using FennoLin.Interfaces;
using Services.Interfaces.AdvancedTools;

namespace FennoLin.ViewModels
{
    /// <summary>
    /// View model for the system tools additional tools
    /// </summary>
    public class AdditionalToolsViewModel : NavigationAwareViewModel
    {
        private readonly ISystemToolsService _systemToolsService;
        private readonly IInteractionService _interactionService;
        private string _fileToRemoveFromBoot;
        private string _ieHomePage;
        private string _serviceNameToDelete;

        /// <summary>
        /// Gets or sets the file to remove from the next boot
        /// </summary>
        public string FileToRemoveFromBoot
        {
            get { return _fileToRemoveFromBoot; }
            set
            {
                if (_fileToRemoveFromBoot != value)
                {
                    _fileToRemoveFromBoot = value;
                    OnPropertyChanged(() => FileToRemoveFromBoot);
                }
            }
        }

        /// <summary>
        /// Gets or sets the home page to set for Internet Explorer
        /// </summary>
        public string IEHomePage
        {
            get { return _ieHomePage; }
            set
            {
                if (_ieHomePage != value)
                {
                    _ieHomePage = value;
                    OnPropertyChanged(() => IEHomePage);
                }
            }
        }

        /// <summary>
        /// Gets or sets the service name to delete
        /// </summary>
        public string ServiceNameToDelete
        {
            get { return _serviceNameToDelete; }
            set
            {
                if (_serviceNameToDelete != value)
                {
                    _serviceNameToDelete = value;
                    OnPropertyChanged(() => ServiceNameToDelete);
                }
            }
        }

        /// <summary>
        /// Gets the navigate back command
        /// </summary>
        public ICommand NavigateBackCommand { get; private set; }

        /// <summary>
        /// Gets the select file to remove on next boot command
        /// </summary>
        public ICommand SelectFileToRemoveOnNextBootCommand { get; private set; }

        /// <summary>
        /// Gets the remove file on next reboot command
        /// </summary>
        public ICommand RemoveFileOnNextRebootCommand { get; private set; }

        /// <summary>
        /// Gets the set IE home page command
        /// </summary>
        public ICommand SetIEHomePageCommand { get; private set; }

        /// <summary>
        /// Gets the delete service command
        /// </summary>
        public ICommand DeleteServiceCommand { get; private set; }

        /// <summary>
        /// Initialize a new instance of the AdditionalToolsViewModel class
        /// </summary>
        public AdditionalToolsViewModel(ISystemToolsService systemToolsService, IInteractionService interactionService)
        {
            _systemToolsService = systemToolsService;
            _interactionService = interactionService;

            NavigateBackCommand = this.CreateNavigationCommand<AdvancedToolsViewModel>();
            SelectFileToRemoveOnNextBootCommand = new DelegateCommand(SelectFileToRemoveOnNextBoot);
            // The command is enabled only for a non-blank path. ObservesProperty re-queries it
            // whenever FileToRemoveFromBoot changes, so clearing the path after scheduling
            // disables it.
            RemoveFileOnNextRebootCommand = new DelegateCommand(RemoveFileOnNextReboot, () => !string.IsNullOrWhiteSpace(FileToRemoveFromBoot)).ObservesProperty(() => FileToRemoveFromBoot);
            // With no can-execute predicate this command is always enabled, so a blank or null
            // home page is passed to the service as is.
            SetIEHomePageCommand = new DelegateCommand(SetIEHomePage).ObservesProperty(() => IEHomePage);
            DeleteServiceCommand = new DelegateCommand(DeleteService, () => !string.IsNullOrWhiteSpace(ServiceNameToDelete)).ObservesProperty(() => ServiceNameToDelete);

            // Seeds the box with the current home page, so running the command without edits
            // writes back the same value.
            IEHomePage = _systemToolsService.GetIEHomePage();
        }

        /// <summary>
        /// Select the file to remove on next boot
        /// </summary>
        private async void SelectFileToRemoveOnNextBoot()
        {
            // Exceptions thrown here reach no caller because the method is async void.
            var files = await _interactionService.GetUserSelectedFilesAsync(false);

            // Don't support multiple file removal right now
            if (files.Count() > 0)
            {
                // An empty selection leaves the previous path in place.
                FileToRemoveFromBoot = files.First();
            }
        }

        /// <summary>
        /// Remove the specified file on next boot
        /// </summary>
        private void RemoveFileOnNextReboot()
        {
            _systemToolsService.RemoveFileOnNextBoot(FileToRemoveFromBoot);
            // The alert is not awaited, so the path is cleared before the user dismisses it. It
            // shows only if the service call returned without throwing.
            _interactionService.ShowAlertAsync("File was scheduled to be removed on the next boot", "Information");
            FileToRemoveFromBoot = null;
        }

        /// <summary>
        /// Delete the specified service
        /// </summary>
        private void DeleteService()
        {
            // No confirmation is asked. The name is cleared only if the call returns, and that
            // disables the command until a new name is entered. A name with no such service is
            // kept, and an alert tells the user why.
            try
            {
                _systemToolsService.DeleteService(ServiceNameToDelete);
                ServiceNameToDelete = null;
            }
            catch (System.ArgumentException ex)
            {
                _interactionService.ShowAlertAsync(ex.Message, "Error");
            }
        }

        /// <summary>
        /// Set the Internet Explorer home page to the specified value
        /// </summary>
        private void SetIEHomePage()
        {
            _systemToolsService.SetIEHomePage(IEHomePage);
            _interactionService.ShowAlertAsync("Internet Explorer home page set", "Information");
        }
    }
}
