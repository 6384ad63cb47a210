// Stand-in for SharpRaven's SharpRaven.Data.ErrorLevel; the crash-report server can't be had, so
// only the level the project passes with a report is kept.
namespace SharpRaven.Data
{
    public enum ErrorLevel
    {
        Warning,
        Error
    }
}
