namespace Services.Definitions
{
    /// <summary>
    /// The kinds of junk the scan reports. The Cookies* values are tracking cookies, told apart by
    /// their tracker; every value has a category in ErrorTypeToScanResultFileSizeCategoryMapping.
    /// </summary>
    public enum ErrorTypes
    {
        WindowsTempFiles,
        ThumbnailCache,
        BrowserCache,
        BrowserCookies,
        ApplicationCrashDumps,
        CookiesInvalidSID,
        CookiesGoogleAnalytics,
        CookiesSessionSMaker,
        CookiesGAS_1pixel,
        CookiesGAS_1pixel_com,
        CookiesDoubleClick,
        CookiesDoubleClickNet,
        CookiesAdmean
    }
}
