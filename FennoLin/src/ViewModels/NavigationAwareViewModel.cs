using Prism.Mvvm;

namespace FennoLin.ViewModels
{
    /// <summary>
    /// Base of the screens shown through the Navigator: Init runs each time the screen is shown.
    /// </summary>
    public abstract class NavigationAwareViewModel : BindableBase
    {
        protected virtual void Init()
        {
        }

        internal void OnNavigatedTo()
        {
            Init();
        }
    }
}
