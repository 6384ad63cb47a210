using System.Windows.Input;
using Autofac;
using Microsoft.Practices.ServiceLocation;
using Prism.Commands;
using Prism.Mvvm;

namespace FennoLin.ViewModels
{
    /// <summary>
    /// Holds the screen shown in the main window's advanced tools area and switches it.
    /// </summary>
    public class Navigator : BindableBase
    {
        private readonly ILifetimeScope _scope;
        private object _currentViewModel;

        public Navigator(ILifetimeScope scope)
        {
            _scope = scope;
        }

        public object CurrentViewModel
        {
            get { return _currentViewModel; }
            private set { SetProperty(ref _currentViewModel, value); }
        }

        /// <summary>
        /// Shows the screen of TViewModel, running its Init when it is a navigation-aware screen.
        /// </summary>
        public void NavigateTo<TViewModel>()
        {
            var viewModel = _scope.Resolve<TViewModel>();
            (viewModel as NavigationAwareViewModel)?.OnNavigatedTo();
            CurrentViewModel = viewModel;
        }
    }

    public static class NavigationExtensions
    {
        /// <summary>
        /// A command that shows TViewModel's screen; the navigator is looked up when it runs.
        /// </summary>
        public static ICommand CreateNavigationCommand<TViewModel>(this NavigationAwareViewModel source)
        {
            return new DelegateCommand(() => ServiceLocator.Current.GetInstance<Navigator>().NavigateTo<TViewModel>());
        }
    }
}
