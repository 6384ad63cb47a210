// Stand-in for CommonServiceLocator 1.3 (Microsoft.Practices.ServiceLocation), which no package
// registry serves here (2.0.5 renamed the namespace). Holds only the members this project calls.
namespace Microsoft.Practices.ServiceLocation
{
    public interface IServiceLocator
    {
        TService GetInstance<TService>();
    }

    public delegate IServiceLocator ServiceLocatorProvider();

    /// <summary>
    /// The process-wide locator: the start sets its provider, and Current asks it.
    /// </summary>
    public static class ServiceLocator
    {
        private static ServiceLocatorProvider currentProvider;

        public static IServiceLocator Current
        {
            get { return currentProvider(); }
        }

        public static void SetLocatorProvider(ServiceLocatorProvider newProvider)
        {
            currentProvider = newProvider;
        }
    }
}
