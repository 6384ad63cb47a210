/*
 * Keeps per-scan totals of junk file sizes and tracking cookies for data binding, plus all-time
 * totals read from the registry when the object is built. Scan code reports each found item
 * through OnError. A file item is mapped to a category, added to that category's size and to the
 * junk total, announced as property changes, and added to the matching all-time registry value. A
 * spyware item only raises a registry count. ResetStatistics clears the per-scan values before a
 * new scan, and the all-time properties are set only in the constructor.
 */
using System.ComponentModel;
using Autofac;
using Services.Definitions;
using Services.Models;
using Services.Models.Antispyware;
using Services.Utils;

namespace FennoLin.ViewModels
{
    public class ScanResultsViewModel : INotifyPropertyChanged
    {
        #region Fields

        private readonly Services.Interfaces.ILog _logger;

        /// <summary>
        /// Registry value names used both for the reads in the constructor and for the increments
        /// in OnError, so changing one moves both. Windows and Windows Explorer items share the
        /// Windows value.
        /// </summary>
        private readonly string allTimeAppFilesRegistryKey = "AllTimeApplicationFileSizeFound";
        private readonly string allTimeWindowsFilesRegistryKey = "AllTimeWindowsFileSizeFound";
        private readonly string allTimeBrowserFilesRegistryKey = "AllTimeBrowserFileSizeFound";
        private readonly string allTimeTrackingCookiesCountRegistryKey = "AllTimeTrackingCookiesCountFound";
        private readonly string allTimeSpywareCountRegistryKey = "AllTimeSpywareCountFound";

        #endregion

        #region Ctor

        public ScanResultsViewModel()
        {
            // Resolves the logger through the service locator's Autofac container, so that
            // container must already be registered when this view model is created.
            _logger = Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetInstance<Autofac.IContainer>().Resolve<Services.Interfaces.ILog>();

            // The stored all-time values are read once here; OnError writes to the registry but
            // never updates these properties, so they show the values from when this instance was
            // built.
            AllTimeApplicationFileSizeFound = RegistryUtils.GetRegistryKeyValue<ulong>(allTimeAppFilesRegistryKey, true);
            AllTimeWindowsFileSizeFound = RegistryUtils.GetRegistryKeyValue<ulong>(allTimeWindowsFilesRegistryKey, true);
            AllTimeBrowserFileSizeFound = RegistryUtils.GetRegistryKeyValue<ulong>(allTimeBrowserFilesRegistryKey, true);
            AllTimeTrackingCookiesCountFound = RegistryUtils.GetRegistryKeyValue<int>(allTimeTrackingCookiesCountRegistryKey, true);
            AllTimeSpywareCountFound = RegistryUtils.GetRegistryKeyValue<int>(allTimeSpywareCountRegistryKey, true);

            _logger.Error("[ScanResultsViewModel] Constructor called");
        }

        #endregion

        #region Properies

        /// <summary>
        /// Per-scan values are plain auto-properties that raise no change event themselves; code
        /// that sets them directly must call NotifyPropertyChanged. TrackingCookies holds a count,
        /// not a size.
        /// </summary>
        public ulong WindowsFilesSize { get; set; }
        public ulong WindowsExplorerFilesSize { get; set; }
        public ulong BrowserFilesSize { get; set; }
        public ulong ApplicationFileSize { get; set; }
        public ulong JunkFilesSize { get; set; }
        public ulong TrackingCookies { get; set; }

        public ulong AllTimeWindowsFileSizeFound { get; set; }
        public ulong AllTimeBrowserFileSizeFound { get; set; }
        public ulong AllTimeApplicationFileSizeFound { get; set; }
        public int AllTimeTrackingCookiesCountFound { get; set; }
        public int AllTimeSpywareCountFound { get; set; }

        #endregion

        #region Resetting

        /// <summary>
        /// Only the per-scan values are zeroed; the all-time properties and registry values are
        /// left as they are.
        /// </summary>
        public void ResetStatistics()
        {
            WindowsFilesSize = 0;
            WindowsExplorerFilesSize = 0;
            BrowserFilesSize = 0;
            JunkFilesSize = 0;
            ApplicationFileSize = 0;
            TrackingCookies = 0;

            OnPropertyChanged("WindowsFilesSize");
            OnPropertyChanged("WindowsExplorerFilesSize");
            OnPropertyChanged("BrowserFilesSize");
            OnPropertyChanged("JunkFilesSize");
            OnPropertyChanged("ApplicationFileSize");
            OnPropertyChanged("TrackingCookies");
        }

        #endregion

        #region NotifyPropertyChanged

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        /// <summary>
        /// Re-announces the six per-scan properties without changing them, so bound views refresh
        /// after direct assignments.
        /// </summary>
        public void NotifyPropertyChanged()
        {
            OnPropertyChanged("WindowsFilesSize");
            OnPropertyChanged("WindowsExplorerFilesSize");
            OnPropertyChanged("BrowserFilesSize");
            OnPropertyChanged("JunkFilesSize");
            OnPropertyChanged("ApplicationFileSize");
            OnPropertyChanged("TrackingCookies");
        }

        #endregion

        public void OnError(FileFix fileError)
        {
            ErrorTypeCategory errorTypeCategory;
            // An item whose error type has no category is ignored entirely: no per-scan change, no
            // event, no registry write.
            if (!ErrorTypeToScanResultFileSizeCategoryMapping.TryGetCategory(fileError.ErrorType, out errorTypeCategory)) return;
            switch (errorTypeCategory)
            {
                case ErrorTypeCategory.Windows:
                    // Each category adds the size both to its own total and to JunkFilesSize. For
                    // example, a 4096-byte Windows item then a 1024-byte browser item give
                    // WindowsFilesSize 4096, BrowserFilesSize 1024 and JunkFilesSize 5120.
                    WindowsFilesSize += fileError.nFileSize;
                    JunkFilesSize += fileError.nFileSize;
                    OnPropertyChanged("WindowsFilesSize");
                    OnPropertyChanged("JunkFilesSize");
                    RegistryUtils.IncrementAllTimeScanStatValue(allTimeWindowsFilesRegistryKey, fileError.nFileSize);
                    break;
                case ErrorTypeCategory.WindowsExplorer:
                    WindowsExplorerFilesSize += fileError.nFileSize;
                    JunkFilesSize += fileError.nFileSize;
                    OnPropertyChanged("WindowsExplorerFilesSize");
                    OnPropertyChanged("JunkFilesSize");
                    RegistryUtils.IncrementAllTimeScanStatValue(allTimeWindowsFilesRegistryKey, fileError.nFileSize);
                    break;
                case ErrorTypeCategory.Browser:
                    BrowserFilesSize += fileError.nFileSize;
                    JunkFilesSize += fileError.nFileSize;
                    OnPropertyChanged("BrowserFilesSize");
                    OnPropertyChanged("JunkFilesSize");
                    RegistryUtils.IncrementAllTimeScanStatValue(allTimeBrowserFilesRegistryKey, fileError.nFileSize);
                    
                    // Only these cookie error types count as tracking cookies, one per reported
                    // item. Their size has already been added to the browser totals above. Other
                    // browser types add size only.
                    if (fileError.ErrorType == ErrorTypes.CookiesInvalidSID
                                    || fileError.ErrorType == ErrorTypes.CookiesGoogleAnalytics
                                    || fileError.ErrorType == ErrorTypes.CookiesSessionSMaker
                                    || fileError.ErrorType == ErrorTypes.CookiesGAS_1pixel
                                    || fileError.ErrorType == ErrorTypes.CookiesGAS_1pixel_com
                                    || fileError.ErrorType == ErrorTypes.CookiesDoubleClick
                                    || fileError.ErrorType == ErrorTypes.CookiesDoubleClickNet
                                    || fileError.ErrorType == ErrorTypes.CookiesAdmean)
                    {
                        RegistryUtils.IncrementAllTimeScanStatValue(allTimeTrackingCookiesCountRegistryKey, 1);
                        TrackingCookies += 1;
                        OnPropertyChanged("TrackingCookies");
                    }
                    break;
                case ErrorTypeCategory.Application:
                    ApplicationFileSize += fileError.nFileSize;
                    JunkFilesSize += fileError.nFileSize;
                    OnPropertyChanged("ApplicationFileSize");
                    OnPropertyChanged("JunkFilesSize");
                    RegistryUtils.IncrementAllTimeScanStatValue(allTimeAppFilesRegistryKey, fileError.nFileSize);
                    break;
                // Any category without a case here leaves every total and the registry unchanged.
                default:
                    return;
            }
        }

        /// <summary>
        /// Spyware raises only the registry count. No per-scan property or change event is touched,
        /// so AllTimeSpywareCountFound keeps its constructor value.
        /// </summary>
        public void OnError(FileSpyware spyware)
        {
            RegistryUtils.IncrementAllTimeScanStatValue(allTimeSpywareCountRegistryKey, 1);
        }

        protected void OnPropertyChanged(string name)
        {
            // Copying the handler to a local means a subscriber removed between the null check and
            // the call cannot cause a call on null.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(name));
        }
    }
}
