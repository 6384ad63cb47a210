/*
 * Lists the kinds of item that a scan or clean history entry can hold.
 */
namespace Services.Reporsitories
{
    public enum ScanCleanHistoryItemType
    {
        /// <summary>
        /// Values are set explicitly, so stored integers keep their meaning even if members are
        /// reordered.
        /// </summary>
        File = 0,
        Registry = 1,
        TrackingCookies = 2
    }
}
