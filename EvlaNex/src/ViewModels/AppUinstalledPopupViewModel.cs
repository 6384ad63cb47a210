/*
 * Drives the popup shown after an app is uninstalled. The constructor loads a base64-encoded JSON
 * record of leftover files and registry entries from a "leftovers" file in the install folder,
 * deletes that file, and reads the registration status and popup setting from the registry. The
 * Complete command then takes one of two paths. It either deletes the leftovers and starts the
 * main app with a summary of what was removed, or, when nothing was left, starts a scan. Both
 * paths end by shutting the application down.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Input;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Mvvm;
using Services;
using Services.Definitions;
using Services.Infrastructure;
using Services.Interfaces;
using Services.Interfaces.Antispyware;
using Services.Interfaces.Uninstaller;
using Services.Models;
using Services.Reporsitories.Interfaces;
using Services.Utils;
using SharpRaven.Data;
using FennoLin.Utils;

namespace EvlaNex.ViewModels
{
    public class AppUinstalledPopupViewModel : BindableBase
    {
        /// <summary>
        /// Parsed record of the removed app; stays null if the leftovers file could not be read or
        /// parsed.
        /// </summary>
        private UninstalledAppVM uninstalledApp;

        private bool shouldShowPopup;
        private bool showDetails;
        private bool hasLeftovers;
        private bool isActive;

        private ILog _logger;
        private IFileSpywareFixer _fileSpywareFixer;

        private IApplicationSettings _applicationSetting;
        private IUninstallerService _uninstallerService;

        private ICleanHistroyRepository _cleanHistroyRepository;

        public AppUinstalledPopupViewModel(IUninstallerService uninstallerService, ILog logger, IFileSpywareFixer fileSpywareFixer, IApplicationSettings applicationSetting, ICleanHistroyRepository cleanHistroyRepository)
        {
            _uninstallerService = uninstallerService;

            _logger = logger;
            _applicationSetting = applicationSetting;
            _fileSpywareFixer = fileSpywareFixer;
            _cleanHistroyRepository = cleanHistroyRepository;

            try
            {
                // The record arrives as base64 text of UTF-8 JSON; a missing file, bad base64 or
                // bad JSON throws into the catch below, which shuts the application down.
                string tempFilePath = Path.Combine(RegistryUtils.GetFennoLinInstallPath(), "leftovers");
                var data = Convert.FromBase64String(File.ReadAllText(tempFilePath));
                var decodedJsonString = Encoding.UTF8.GetString(data);

                UninstalledApp = JsonConvert.DeserializeObject<UninstalledAppVM>(decodedJsonString);
                // A null record or null FilesLeft throws here and also ends in shutdown, while a
                // null RegKeysLeft makes the lifted comparison false; zero files and no registry
                // list give false, so Complete starts a scan.
                HasLeftovers = UninstalledApp.FilesLeft.Count > 0 || UninstalledApp.RegKeysLeft?.Count > 0;
                // Deleted only after a successful parse, so a record that fails to load stays on
                // disk.
                File.Delete(tempFilePath);
            }

            catch (Exception)
            {
                // bad format
                Application.Current.Shutdown();
            }

            //Check Status
            var subscriptionUtils = new SubscriptionUtils();
            // Shutdown returns to the caller, so the rest of the constructor still runs after a
            // failed load; only the Active response sets IsActive.
            IsActive = subscriptionUtils.getRegistrationStatus(String.Empty, false) == RegistrationResponseTypes.Active;

            CompleteCommand = new DelegateCommand(Complete);
            ToggleShowDetails = new DelegateCommand(ShowHideDetails);

            ToggleUninstallService = new DelegateCommand(ExecuteToggleUninstallService);
            OpenLinkCommand = new DelegateCommand(ExecuteOpenLinkCommand);

            // The stored setting is the inverse of ShouldShowPopup, and
            // ExecuteToggleUninstallService writes it back the same way.
            ShouldShowPopup = !RegistryUtils.GetRegistrySettingValue("IsUninsatllAppPopupEnabled", true, true);
        }


        public UninstalledAppVM UninstalledApp
        {
            get { return uninstalledApp; }
            set { SetProperty(ref uninstalledApp, value); }
        }
        public bool ShouldShowPopup
        {
            get { return shouldShowPopup; }
            set { SetProperty(ref shouldShowPopup, value); }
        }

        public bool ShowDetails
        {
            get { return showDetails; }
            set { SetProperty(ref showDetails, value); }
        }

        public bool HasLeftovers
        {
            get { return hasLeftovers; }
            set { SetProperty(ref hasLeftovers, value); }
        }

        public bool IsActive
        {
            get { return isActive; }
            set { SetProperty(ref isActive, value); }
        }

        public ICommand ToggleUninstallService { get; private set; }
        public ICommand CompleteCommand { get; private set; }

        public ICommand ToggleShowDetails { get; private set; }

        public ICommand OpenLinkCommand { get; private set; }

        private void StartScan()
        {
            // Hands off to the main app with scan arguments; a Win32Exception from a failed start
            // is ignored and the popup shuts down either way.
            ProcessStartInfo startInfo = new ProcessStartInfo(FileUtils.GetPathOfFileInSameDirectory(Constants.FennoLinAppFileName), "/startscan --popup uninstall");

            try
            {
                Process.Start(startInfo);
            }
            catch (System.ComponentModel.Win32Exception) { }
            catch (Exception)
            {
                throw;
            }

            Application.Current.Shutdown();
        }

        private void StartClean()
        {
            // The main window closes before the deletions begin, so the popup is gone while the
            // cleanup runs.
            Application.Current.MainWindow.Close();

            var fileErrorRepairUtils = new FileErrorRepairUtils(_logger, null, _cleanHistroyRepository);
            int leftoversCount = 0;
            // Each deleted file counts once; a failure is reported as a warning with the method
            // and file name attached, is not counted, and does not stop the loop.
            foreach (var fileError in UninstalledApp.FilesLeft)
            {
                try
                {
                    fileErrorRepairUtils.genericDeleteFile(fileError, false, ShredType.Normal);

                    leftoversCount++;
                }
                catch (Exception ex)
                {
                    ex.Data.Add("METHOD", "UninstallApps");
                    ex.Data.Add("FILE", fileError.FileName);
                    CrashReporter.Report(ex, ErrorLevel.Warning);
                }
            }

            var registryRepair = new RegistryRepairUtils(_logger);
            // A missing registry list is treated as empty.
            foreach (var regKey in UninstalledApp.RegKeysLeft ?? new List<string>())
            {
                try
                {
                    // An entry holding the separator means a registry value, key first and value
                    // name second. Entries that do not split into exactly two parts are skipped
                    // and not counted.
                    if (regKey.Contains("|&*%|"))
                    {
                        // Because of RemoveEmptyEntries, an entry such as "Key|&*%|" yields one
                        // part and is skipped, while "Key|&*%|Name" deletes value Name under Key.
                        var keyAndValue = regKey.Split(new[] { "|&*%|" }, StringSplitOptions.RemoveEmptyEntries);
                        if (keyAndValue != null && keyAndValue.Length == 2)
                        {
                            var key = keyAndValue[0];
                            var name = keyAndValue[1];

                            registryRepair.DeleteRegistryValue(key, name);
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else
                    {
                        registryRepair.DeleteRegistryKey(regKey);

                    }

                    // Counted only when the delete call returned; three files of which one fails
                    // plus two registry keys give a count of four.
                    leftoversCount++;
                }
                catch (Exception ex)
                {
                    ex.Data.Add("METHOD", "UninstallApps");
                    ex.Data.Add("FILE", regKey);
                    CrashReporter.Report(ex, ErrorLevel.Warning);
                }
            }

            // Quotes the name and escapes inner quotes so it stays one argument: My "App" becomes
            // "My \"App\"", and a null name becomes an empty quoted string.
            var quotedAppName = "\"" + (UninstalledApp.Name ?? string.Empty).Replace("\"", "\\\"") + "\"";
            ProcessStartInfo startInfo = new ProcessStartInfo(FileUtils.GetPathOfFileInSameDirectory(Constants.EvlaNexAppFileName), $"--appuninstalledcleaned --uninstsalledapp {quotedAppName} --uninstsalledappleftovers {leftoversCount}");

            try
            {
                Process.Start(startInfo);
            }
            catch (System.ComponentModel.Win32Exception) { }
            catch (Exception ex)
            {
                ex.Data.Add("METHOD", "UninstallApps > StartClean");
                CrashReporter.Report(ex, ErrorLevel.Error);

            }
            // Shuts down whether or not the main app started.
            Application.Current.Shutdown();
        }

        /// <summary>
        /// HasLeftovers reflects files and registry entries, so only an app that left neither goes
        /// to the scan instead of the clean.
        /// </summary>
        private void Complete()
        {
            if (HasLeftovers)
            {
                StartClean();
            }
            else
            {
                StartScan();
            }
        }

        private void ShowHideDetails()
        {
            ShowDetails = !ShowDetails;
        }

        private void ExecuteToggleUninstallService()
        {
            // Writes the inverse of the current ShouldShowPopup, matching how the constructor
            // reads the setting back.
            RegistryUtils.SetRegistrySettingValue("IsUninsatllAppPopupEnabled", !ShouldShowPopup);
        }

        private void ExecuteOpenLinkCommand()
        {
            try
            {
                var tempUrl = Constants.BuyUninstallerPopup;
                // Any exception from opening the browser is swallowed, so the popup stays as it
                // was.
                ProcessUtils.StartDefaultBrowser(tempUrl, $"Please go to {tempUrl}", true);
            }
            catch (Exception)
            {
            }
        }
    }
}
