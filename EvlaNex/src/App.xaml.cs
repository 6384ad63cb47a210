using System;
using System.IO;
using System.Windows;
using EvlaNex.ViewModels;
using EvlaNex.Views;
using FennoLin.ViewModels.AppUpdate;
using Services.Infrastructure;
using Services.Reporsitories;
using Services.Utils;

namespace EvlaNex
{
    /// <summary>
    /// BelvarexUpdater.exe: shows the one window its first argument names and exits when it
    /// closes. With no such argument (e.g. "--appuninstalledcleaned") it exits at once.
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            var window = CreateWindow(e.Args);
            if (window == null)
            {
                Shutdown();
                return;
            }

            MainWindow = window;
            window.Show();
        }

        private static Window CreateWindow(string[] args)
        {
            switch (args.Length > 0 ? args[0] : string.Empty)
            {
                case "--freeweeklyscan":
                    return new FreeWeeklyScanPopupView();
                case "--onetimeoffer":
                    return new OneTimeOfferPopupView();
                case "--serviceinstalled":
                    return new ServiceInstalledPopupView();
                case "--smartscanresult":
                    return new SmartScanResultView();
                case "--subscriptionexpired":
                    return new SubscriptionExpiredPopupView();
                case "--updatedtobelvarex":
                    return new UpdatedToBelvarexView();
                case "--updateavailable":
                case "--secondupdateavailable":
                    return new UpdateFreeVersionPopupView(new AppUpdateFreeVersionPopupViewModel(), new PopupSourceService(args));
                case "--appuninstalled":
                    return CreateAppUninstalledWindow();
                default:
                    return null;
            }
        }

        /// <summary>
        /// Null when the view model found the leftovers file missing or bad (it has then asked the
        /// application to shut down). It deletes the file only once it has read it, so a file still
        /// there means it failed as well.
        /// </summary>
        private static Window CreateAppUninstalledWindow()
        {
            var logger = new Logger();
            logger.ConfigLogger("BelvarexUpdater.log", (int)LogLevel.Info, false, false);
            CrashReporter.Log = logger;

            var repository = new CleanHistroyRepository { ScanId = Guid.NewGuid().ToString() };
            var viewModel = new AppUinstalledPopupViewModel(null, logger, null, null, repository);
            if (viewModel.UninstalledApp == null || File.Exists(Path.Combine(RegistryUtils.GetFennoLinInstallPath(), "leftovers")))
            {
                return null;
            }
            return new AppUninstalledPopupView(viewModel);
        }
    }
}
