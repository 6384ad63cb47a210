/*
 * Maps each scan error type to the size total it adds to in the scan results.
 */
using System.Collections.Generic;

namespace Services.Definitions
{
    /// <summary>
    /// Which size total of the scan results each error type counts toward.
    /// </summary>
    public static class ErrorTypeToScanResultFileSizeCategoryMapping
    {
        /// <summary>
        /// Holds 13 entries, one for every ErrorTypes value. All cookie types and the browser cache
        /// go to Browser, and crash dumps go to Application.
        /// </summary>
        private static readonly Dictionary<ErrorTypes, ErrorTypeCategory> _categories = new Dictionary<ErrorTypes, ErrorTypeCategory>
        {
            { ErrorTypes.WindowsTempFiles, ErrorTypeCategory.Windows },
            { ErrorTypes.ThumbnailCache, ErrorTypeCategory.WindowsExplorer },
            { ErrorTypes.BrowserCache, ErrorTypeCategory.Browser },
            { ErrorTypes.BrowserCookies, ErrorTypeCategory.Browser },
            { ErrorTypes.ApplicationCrashDumps, ErrorTypeCategory.Application },
            { ErrorTypes.CookiesInvalidSID, ErrorTypeCategory.Browser },
            { ErrorTypes.CookiesGoogleAnalytics, ErrorTypeCategory.Browser },
            { ErrorTypes.CookiesSessionSMaker, ErrorTypeCategory.Browser },
            { ErrorTypes.CookiesGAS_1pixel, ErrorTypeCategory.Browser },
            { ErrorTypes.CookiesGAS_1pixel_com, ErrorTypeCategory.Browser },
            { ErrorTypes.CookiesDoubleClick, ErrorTypeCategory.Browser },
            { ErrorTypes.CookiesDoubleClickNet, ErrorTypeCategory.Browser },
            { ErrorTypes.CookiesAdmean, ErrorTypeCategory.Browser }
        };

        /// <summary>
        /// Returns false, with category left at its default, for a value outside the table, such as
        /// an int cast to ErrorTypes.
        /// </summary>
        public static bool TryGetCategory(ErrorTypes errorType, out ErrorTypeCategory category)
        {
            return _categories.TryGetValue(errorType, out category);
        }
    }
}
