/*
 * Builds the container, hands the main window its view models, sets the advanced tools area to its
 * home screen, and only then reads the arguments to decide on the pop-up and the scan.
 */
using System;
using System.Windows;
using Autofac;
using FennoLin.Interfaces;
using FennoLin.ViewModels;
using FennoLin.Views;
using FennoLin.Views.ScanRepair;

namespace FennoLin
{
    /// <summary>
    /// Belvarex.exe: builds the container and shows the main window. "/startscan" opens Scan &
    /// Repair and starts the scan, after BeforeScanPopupView when "--popup uninstall" follows.
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            var container = Bootstrapper.Run(builder => builder.RegisterType<InteractionService>().As<IInteractionService>().SingleInstance());

            var mainWindow = new MainWindow(container.Resolve<ScanRepairViewModel>(), container.Resolve<StartupOptimizerViewModel>(), container.Resolve<Navigator>());
            MainWindow = mainWindow;
            // Navigator is a single instance, so this is the same navigator the main window was
            // given.
            container.Resolve<Navigator>().NavigateTo<AdvancedToolsViewModel>();

            var popupIndex = Array.IndexOf(e.Args, "--popup");
            var startScan = Array.IndexOf(e.Args, "/startscan") >= 0;
            // "--popup" needs "uninstall" right after it: for {"/startscan","--popup","uninstall"}
            // popupIndex is 1 and 2 < 3, so the pop-up shows.
            if (startScan && popupIndex >= 0 && popupIndex + 1 < e.Args.Length && e.Args[popupIndex + 1] == "uninstall")
            {
                // ShowDialog blocks, so the main window and the scan wait until the pop-up closes.
                new BeforeScanPopupView().ShowDialog();
            }

            mainWindow.Show();
            if (startScan)
            {
                mainWindow.StartScan();
            }
        }
    }
}
