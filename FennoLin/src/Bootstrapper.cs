/*
 * Each service and view model it registers is one shared instance. The caller's registrations are
 * added last, then the container is built and wrapped in a locator. ServiceLocator.Current
 * resolves from this container only after Run has set that provider.
 */
using System;
using Autofac;
using FennoLin.ViewModels;
using FennoLin.ViewModels.DuplicateFinder;
using Microsoft.Practices.ServiceLocation;
using Services.AdvancedTools;
using Services.DuplicateFileScan;
using Services.Infrastructure;
using Services.Interfaces;
using Services.Interfaces.AdvancedTools;
using Services.Interfaces.DuplicateFinder;
using Services.JunkScan;

namespace FennoLin
{
    /// <summary>
    /// Builds the program's Autofac container (services, logger, view models) and makes it the
    /// service locator. It names no window type: the start hands in the dialog registrations.
    /// </summary>
    public static class Bootstrapper
    {
        public static IContainer Run(Action<ContainerBuilder> registerDialogs)
        {
            var builder = new ContainerBuilder();
            IContainer container = null;
            // The lambda reads the captured variable when something resolves IContainer, by which
            // time the assignment after Build has filled it in. ExternallyOwned keeps the
            // container from disposing itself.
            builder.Register(c => container).As<IContainer>().ExternallyOwned();

            // The logger is created and configured on the first ILog resolve, then reused.
            builder.Register(c =>
            {
                var logger = new Logger();
                logger.ConfigLogger("Belvarex.log", (int)LogLevel.Info, false, false);
                return logger;
            }).As<ILog>().SingleInstance();
            builder.Register(c => new JunkScanService()).As<IJunkScanService>().SingleInstance();
            builder.Register(c => new HostsFileToolsService()).As<IHostsFileToolsService>().SingleInstance();
            builder.RegisterType<SystemToolsService>().As<ISystemToolsService>().SingleInstance();
            builder.RegisterType<DuplicateFileScanService>().As<IDuplicateFileScanService>().SingleInstance();

            builder.RegisterType<Navigator>().SingleInstance();
            builder.RegisterType<ScanResultsViewModel>().SingleInstance();
            builder.RegisterType<ScanRepairViewModel>().SingleInstance();
            builder.RegisterType<StartupOptimizerViewModel>().SingleInstance();
            builder.RegisterType<AdvancedToolsViewModel>().SingleInstance();
            builder.RegisterType<HostsFileManagerViewModel>().SingleInstance();
            builder.RegisterType<AdditionalToolsViewModel>().SingleInstance();
            builder.RegisterType<DuplicateFinderViewModel>().SingleInstance();
            // This must run before Build, as the builder takes no registrations after that.
            registerDialogs(builder);

            container = builder.Build();
            var locator = new ContainerServiceLocator(container);
            // The provider hands out the same locator on every call.
            ServiceLocator.SetLocatorProvider(() => locator);
            return container;
        }

        /// <summary>
        /// Adapts the container to the locator interface, so ServiceLocator.Current.GetInstance
        /// resolves straight from the container.
        /// </summary>
        private class ContainerServiceLocator : IServiceLocator
        {
            private readonly IContainer _container;

            public ContainerServiceLocator(IContainer container)
            {
                _container = container;
            }

            public TService GetInstance<TService>()
            {
                return _container.Resolve<TService>();
            }
        }
    }
}
