/*
 * Holds the fixed addresses, file names, user-facing messages and repair descriptions that the
 * rest of the program reads; it has no logic of its own. Every member is fixed except APP_IDLE, a
 * public static flag that any code can change and that every reader in the process shares. Members
 * mix const and static readonly. Const values are copied into each calling assembly at compile
 * time, so changing one means rebuilding those assemblies, while static readonly values are read
 * at run time. Several addresses appear twice, as a single value and again inside an array or a
 * message, so the copies must be edited together.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Services.Definitions
{
    /// <summary>
    /// The class is neither static nor sealed, but every member is static or const, so callers use
    /// it without creating an instance.
    /// </summary>
    public class Constants
    {
        /// <summary>
        /// Holds the same string as the single entry of SUBSCRIPTION_BASE_POST_URLs, so editing one
        /// without the other leaves them disagreeing.
        /// </summary>
        public const string SUBSCRIPTION_URL_BASE_POST = "https://product.example/buy/functions/getSubscription/fennolin.php";
        /// <summary>
        /// The two registration bases differ only in host and share the same folder with a trailing
        /// slash. A script name such as AUTH_SCRIPT can therefore be appended directly, giving
        /// ".../fennolin/auth.php". The array reference is readonly but its elements are not, so
        /// any code can replace an entry at run time.
        /// </summary>
        public static readonly string[] REG_BASE_URLs = new string[]{
            "http://registration.product.example/fennolin/",
            "http://ireland-activation.vendor.example/fennolin/"
        };
        /// <summary>
        /// A one-element array whose entry equals SUBSCRIPTION_URL_BASE_POST; like any array field,
        /// its elements stay writable despite readonly.
        /// </summary>
        public static readonly string[] SUBSCRIPTION_BASE_POST_URLs = new string[]{
            "https://product.example/buy/functions/getSubscription/fennolin.php"
        };
        /// <summary>
        /// Equal to the first entry of REG_BASE_URLs; as a const it is baked into callers at
        /// compile time, while the array is read at run time.
        /// </summary>
        public const string REG_URL_BASE = "http://registration.product.example/fennolin/";
        /// <summary>
        /// These script names carry no folder or leading slash, so they only form a full address
        /// when joined to a base that ends in one, such as REG_URL_BASE.
        /// </summary>
        public const string AUTH_SCRIPT = "auth.php";
        public const string AUTH_HDD_SCRIPT = "authhddplus.php";
        /// <summary>
        /// Each purchase, renewal and offer page below is a full absolute address, unlike the bare
        /// page segments further down, so it can be opened as it stands.
        /// </summary>
        public static readonly string BuyNowUrl = "https://vendor.example/scan-thankyou.php";
        public static readonly string BuyNowUrlFree = "https://vendor.example/scan.php";
        public static readonly string BuyNowUrlFree_New = "https://vendor.example/results.php";
        public static readonly string BuyUninstallerPopup = "https://vendor.example/automate-uninstaller";
        public static readonly string BuyNowUrlFree_Offer = "https://vendor.example/results-offer.php";
        public static readonly string BuyNowNoStatsUrl = "https://vendor.example/activate-fennolin.php";
        public static readonly string RenewSubscriptionWithStatsUrl = "https://vendor.example/renew-subscription.php";
        public static readonly string RenewSubscriptionNoStatsUrl = "https://vendor.example/renew-fennolin.php";
        public static readonly string OneTimeOffer25 = "https://vendor.example/vip-one-time-discount.php";
        public static readonly string OneTimeOffer50 = "https://vendor.example/50-offer.php";
        /// <summary>
        /// Currently the same host and folder as REG_URL_BASE, over HTTPS. The update file name
        /// below is appended to it, giving ".../fennolin/updates.ini".
        /// </summary>
        public const string UPDATE_CHECK_URL_BASE = "https://registration.product.example/fennolin/";
        public const string UPDATE_CHECK_FILE = "updates.ini";

        /// <summary>
        /// Ends with a slash, so appending one of the bare page segments below needs no extra
        /// separator.
        /// </summary>
        public static readonly string FENNOLIN_URL = "https://vendor.example/";
        /// <summary>
        /// LINKEDIN_URL alone among these profile addresses uses plain http rather than https.
        /// </summary>
        public static readonly string FACEBOOK_URL = "https://facebook.com/fennolin";
        public static readonly string TWITTER_URL = "https://twitter.com/fennolin";
        public static readonly string LINKEDIN_URL = "http://www.linkedin.com/company/fennolin";

        public static readonly string TERMS_URL = "https://vendor.example/terms.php";
        public static readonly string PRIVACY_URL = "https://vendor.example/privacy.php";
        public static readonly string UNINSTALL_URL = "https://support.product.example/en/collections/2425490-uninstall-fennolin";
        public static readonly string LICENSE_URL = "https://vendor.example/eula.php";
        /// <summary>
        /// Already carries a query parameter, so anything added must go after it as another
        /// parameter, not as a path segment.
        /// </summary>
        public static readonly string ACTIVATE_URL = "https://vendor.example/activate-fennolin?src=about";
        public static readonly string UPGRADE_URL = "https://vendor.example/update";
        public static readonly string BUY_NOW_LINK = "https://vendor.example/activate.php";
        public static readonly string GET_ULTIMATE_LINK = "https://vendor.example/download-belvarex-ultimate";

        public static readonly string FENNOLIN_SUPPORT_LINK = "https://vendor.example/support.php";
        /// <summary>
        /// A bare file name with the .chm extension of Compiled HTML Help; it holds no folder, so
        /// the directory it is found in comes from wherever it is opened.
        /// </summary>
        public static readonly string FENNOLIN_HELP_FILE = "FennoLin.chm";
        /// <summary>
        /// These page names have no host, leading slash or extension, except FENNOLIN_TRIAL_LINK,
        /// which ends in .php. Each needs a base address and separator before it can be opened.
        /// </summary>
        public static readonly string FENNOLIN_ADDITIONAL_LINK = "download-fennolin-pro-to-an-additional-computer";
        public static readonly string FENNOLIN_NEW_LINK = "transfer-fennolin-pro-to-a-new-computer";
        public static readonly string FENNOLIN_PRO_DOWNLOAD = "fennolin-pro-download";
        public static readonly string FENNOLIN_SUPPORT = "support";
        public static readonly string FENNOLIN_ABOUT = "about";
        public static readonly string FENNOLIN_HELP_GUIDE_LINK = "help-guide";
        public static readonly string FENNOLIN_FAQ_LINK = "faq";
        public static readonly string FENNOLIN_TRIAL_LINK = "free-trial.php";
        /// <summary>
        /// The API host has no trailing slash and the resource paths start with one, so plain
        /// concatenation yields a single slash. For example, FENNOLIN_API + FENNOLIN_API_RESOURCE
        /// gives the host followed by "/optimizer/v1/data".
        /// </summary>
        public static readonly string FENNOLIN_API = "https://api.product.example";
        public static readonly string FENNOLIN_API_RESOURCE = "/optimizer/v1/data";
        public static readonly string FENNOLIN_API_RESOURCE_COOKIE = "/optimizer/v1/cookie";
        public static readonly string FENNOLIN_API_SYS_REPORT = "/fennolin/system-report.php";
        /// <summary>
        /// Unlike the resources above, these update paths start without a slash, so whatever joins
        /// them to a base has to supply the separator.
        /// </summary>
        public static readonly string FENNOLIN_API_CURRENT_VERSION = "updates/v2/version/latest";
        public static readonly string FENNOLIN_API_ADDITIONS = "updates/v2/additions";
        public static readonly string FENNOLIN_API_REMOVALS = "updates/v2/removals";
        public static readonly string FENNOLIN_API_OPTIMIZER_ADDITIONS = "updates/v2/optimizeradditions";
        public static readonly string FENNOLIN_API_OPTIMIZER_REMOVALS = "updates/v2/optimizerremovals";
        /// <summary>
        /// The file and process names differ from the Fennolin names used in the addresses. Code
        /// that looks up or launches these executables depends on these exact strings.
        /// </summary>
        public static readonly string FennoLinAppFileName = "Belvarex.exe";
        /// <summary>
        /// Equals FennoLinAppFileName without ".exe", the form Windows process names take when
        /// processes are looked up by name.
        /// </summary>
        public static readonly string FennoLinAppName = "Belvarex";
        public static readonly string EvlaNexAppFileName = "BelvarexUpdater.exe";
        public static readonly string EvlaNexAppName = "BelvarexUpdater";

        /// <summary>
        /// A plain static field that starts true; any code can set it, and every reader in the
        /// process sees the same value.
        /// </summary>
        public static bool APP_IDLE = true;

        /// <summary>
        /// A sentence for the user rather than an address; the site named in it is written without
        /// a scheme.
        /// </summary>
        public static readonly string FennoLinGoToWebsiteForKey = "Please go to www.product.example to get your activation key";
        /// <summary>
        /// Repeats the UPGRADE_URL address inside the message, so changing one calls for changing
        /// the other.
        /// </summary>
        public static readonly string FennoLinGoToWebsiteForUpgrade = "Please go to https://vendor.example/update";

        /// <summary>
        /// Boolean indicating if the advanced tools report repair functionality is available.
        /// </summary>
        public const bool ADVANCED_TOOLS_REPORT_REPAIR_ENABLED = true;
        #region Advanced Search Reports Repair descriptions
        /// <summary>
        /// Each description is a verbatim string, so its line breaks, including the blank lines
        /// between paragraphs, are kept exactly as in the source file, with that file's line
        /// endings. Most end with an "(Action taken: ...)" line telling the user what the repair
        /// does.
        /// </summary>
        public const string O17 = @"Windows uses several registry values as a help to resolve domain names into IP addresses. Hijacking these values can cause all programs that use the Internet to redirect to other pages to seemingly unknown reasons.

New version of Lop.com use this method, together with a (huge) list of cryptic domains.

(Action taken: Registry value is deleted.)";
        public const string SharedTaskScheduler = @"This item corresponds to files being loaded through the SharedTaskScheduler registry value. The entries in this registry run automatically when you start Windows.

(Action taken: Registry value is deleted.)";

        public const string ShellObjectDelayLoad = @"These files are loaded automatically by Explorer.exe when your computer starts. Because Explorer.exe is the shell for your computer, it will always start, thus always loading the files under this key. These files are therefore loaded early in the startup process before any human intervention occurs.

(Action taken: Registry value is deleted.)";

        /// <summary>
        /// This text covers two mechanisms and gives a separate action line for each. In a verbatim
        /// string every pair of quote characters yields one, so the four quotes around Delete file
        /// on reboot show as two on each side, while the pairs in ExtraItemsInContextMenu show as
        /// one.
        /// </summary>
        public const string AppInit_DLLs = @"Files specified in the AppInit_DLLs registry value are loaded very early in Windows startup and stay in memory until system shutdown. This way of loading a .DLL file is hardly ever used, except by trojans.

The Winlogon notify registry subkeys load DLL files into memory at about the same point in the boot process, keeping them loaded into memory until the session ends. Apart from several Windows components, the programs VX2, ABetterInternet and Look2Me use this registry key. Since both methods ensure the DLL stays loaded in memory the entire time, fixing this won't help if the DLL puts back the registry value or key immediatly. In such cases, the use of the """"Delete file on reboot"""" function is recommended to first delete the file.

(Action taken for AppInit_DLLs: Registry value is cleared, but not deleted.)
(Action taken for Winlogon Notify: Registry key is deleted.)";

        public const string IEUserStyleSheet = @"IE has an option to use a user-defined stylesheet for all pages instead of the default one, to enable handicapped users to better view the pages. An especially vile hijacking method made by Datanotary has surfaced, which overwrites any stylesheet the user has setup and replaces it with one that causes popups, as well as a system slowdown when typing or loading pages with many pictures.

(Action taken: Registry value is deleted.)";

        public const string IETrustedZone = @"The Internet Explorer Trusted Zone is a list of websites trusted by Internet Explorer. Whenever the browser tries to access that specific website, access will always be granted. Some malware place themselves on the Trusted Zones to allow the user to access their websites and sometimes get infected without any warnings.

(Action taken: Registry key is deleted.)";

        public const string ResetWebSettings = @"The web settings used by default in Internet Explorer might have been hijacked if you see this item. Unless the new values have been set by your system administrator and/or computer supervisor, it is recommended that you fix this issue.

(Action taken: INI entry is reverted to original value.)";

        public const string DefaultPrefixHijack = @"The default prefix in Internet Explorer tells the browser what address it should automatically go to. If this is hijacked, you are probably misdirected in Internet Explorer whenever you try to access a legitimate website.

(Action taken: The setting is restored to its original value.)";

        public const string OptionsGroup = @"The options in the """"Advanced tab"""" of MISE options are stored in the Registry, and extra options can be added easily by creating Registry keys. Very rarely, spyware/hijackers add their own options there which are hard to remove. E.g. CommonName adds a section """"CommonName"""" with a few options.

(Action taken: Registry key is deleted, with everything in it.)";

        public const string RegToolsDisabled = @"The registry editing tools have been disabled. This was done either by your system administrator, or by a third-party program to prevent you from accessing your system registry.

(Action taken: Registry value is deleted.)";

        public const string AdminLockDown = @"Disabling of the """"Internet Options"""" menu entry in the """"Tools"""" menu of IE is done by using Windows Policies. Normally used by administrators to restrict their users, it can be used by hijackers to prevent access to the """"Internet Options"""" window.

StartPage Guard also uses policies to restrict homepage changes, done by hijackers.

(Action taken: Registry value is deleted.)";

        public const string INetCpl = @"The INETCPL.CPL is a Control Panel applet that allows your Internet settings to be configued in Control Panel. If this is present, it means that it is possible that a third-party program is trying to prevent you from changing your Internet settings.

(Action taken: The entry is deleted from the CONTROL.INI file.)";

        public const string InfoShellProblem = @"The shell items are executed whenever Windows boots. They may be either required hardware drivers, or malware applications.

(Action taken: Item is replaced with original setting)";

        public const string RegValueCreated = @"A registry value that has been created and is not present in the default Windows install nor needed, possibly resulting in a changed IE search page, start page, search bar page or search assistant.

(Action taken: Registry value is deleted.)";

        public const string RegValueChanged = @"A registry value that has been changed from the default, resulting in a changed IE search page, start page, search bar page or search assistant.

(Action taken: Item is replaced with original setting)";

        /// <summary>
        /// The action line here follows the text directly with no blank line between, unlike its
        /// neighbours.
        /// </summary>
        public const string BrowserHelperObject = @"A BHO (Browser Helper Object) is a specially crafted program that integrates into IE, and has virtually unlimited access rights on your system. Though BHO's can be helpful (like the Google Toolbar), hijackers often use them for malicious purposes such as tracking your online behaviour, displaying popup ads, etc.
(Action taken: Registry key and CLSID key are deleted, BHO DLL file is deleted)";

        public const string IE_Toolbar = @"IE toolbars are part of BHOs (Browser Helper Objects) like the Google IE_Toolbar that are helpful, but can also be annoying and malicious by tracking your behaviour and displaying popup ads.

(Action taken: Registry value is deleted.)";

        public const string ExtraItemsInContextMenu = @"Extra items in the context (right-click) menu can prove helpful or annoying. Some recent hijackers add an item to the context menu. The MSIE PowerTweaks Web Accessory adds several useful items, among which ""Highlight"", ""Zoom In/Out"", ""Links List"", ""Images List"" and ""Web Search"".

(Action taken: Registry key is deleted.)";

        public const string ExtraItemsInTools = @"Extra items in the MSIE """"Tools"""" menu and extra buttons in the main toolbar are usually present as branding (Del Home button) or after system updates (MSN Messenger button) and rarely by hijackers. The MSIE PowerTweaks Web Accessory adds two menu items, being ""Add site to Trusted Zone"" and ""Add site to Restricted Zone"".

(Action taken: Registry value is deleted.)";

        public const string IE_Plugin = @"IE plugins handle file types that are not supported by MSIE. Common IE_Plugins handle Macromedia Flash, Acrobat PDF documents and Windows Media formats, enabling the browser to open these itself instead of launching a separate program. When hijackers or spyware add IE_Plugins for their filetypes, the danger exists that they get reinstalled if everything except the plugin has been removed, and the browser opens such a file.

(Action taken: Registry value is deleted and file is removed.)";
        /// <summary>
        /// A single paragraph with no action line; IEProtocols, the next description, has none
        /// either.
        /// </summary>
        public const string DownloadedProgramFiles = @"The Downloaded Program Files (DownloadedProgramFiles) folder on your Windows base folder holds various types of programs that were downloaded from the Internet. These programs are loaded whenever Internet Explorer is active. Legitimate examples are the Java VM, Microsoft XML Parser and the Google toolbar. Unfortunately, due to the lack of security of IE, malicious sites let IE automatically download porn dialers, bogus plugins, ActiveX Objects etc. to this folder, which haunt you with popups, huge phone bills, random crashes, browser hijackings and whatnot.";
        public const string IEProtocols = @"A protocol is a """"language"""" Windows uses to """"talk"""" to programs, servers or itself. Webservers use the """"http:"""" protocol, FTP servers use the """"ftp:"""" protocol, Windows Explorer uses the """"file:"""" protocol. Introducing a new protocol to Windows or changing an existing one can burrow deep into how Windows handles files.

CommonName and Lop.com both register a new protocol when installed (cn: and ayb:).

The filters are content types accepted by Internet Explorer (and internally by Windows). If a filter exists for a content type, it passes through the file handling that content type first. Several variants of the CWS trojan add a text/html and text/plain filters, allowing them to hook all of the webpage content passed through Internet Explorer.";

        /// <summary>
        /// The example lines contain backslash paths, which a verbatim string keeps literally, so
        /// they need no escaping.
        /// </summary>
        public const string RunEntries = @"This part of the scan checks for several suspicious entries that autoload when Windows starts. Autoloading entries can load a Registry script, VB script or Javascript file, possibly causing the IE start page, search page, search bar and search assistant to revert back to a hijacker""""s page after a system reboot. Also, a DLL file can be loaded that can hook several parts of your system.

Infected examples:

regedit c:\windows\system\sp.tmp /s
KERNEL32.VBS
c:\windows\temp\install.js
rundll32 C:\Program Files\NewDotNet\newdotnet4_5.dll,NewDotNetStartup

(Action taken: Registry value is deleted.)";

        /// <summary>
        /// Its action line is the only one here that says a reboot is required.
        /// </summary>
        public const string Services = @"The """"Services"""" in Windows 10/7/NT 4/2000/XP/2003 are a special type of programs that are essential to the system and are required for proper functioning of the system. Service processes are started before the user logs in and are protected by Windows. They can only be stopped from the services dialog in Administrative Tools window.

Malware that registers itself also as a service is also harder to kill.

(Action taken: service is disabled and stopped. Reboot is required.)";
        #endregion Advanced Search Reports Repair descriptions

        /// <summary>
        /// Uses the net.pipe scheme of WCF named-pipe bindings, which accept local connections
        /// only. A client reaches the service only through this exact string, so both ends must be
        /// built with the same value; as a const it is compiled into every assembly that uses it.
        /// </summary>
        public const string PIPE_NAME = @"net.pipe://localhost/zooka-pipe-97b02356-9684-4389-b38b-51ad165604f1";
        /// <summary>
        /// A bare name with no scheme or slash, unlike PIPE_NAME.
        /// </summary>
        public const string PIPE_NAME_ENDPOINT = "belvarex";
        /// <summary>
        /// A bare executable file name with no folder part.
        /// </summary>
        public static readonly string BUG_REPORT_APP = "SelveBex.exe";
    }
}
