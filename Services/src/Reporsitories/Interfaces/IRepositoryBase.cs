/*
 * Contract for reading a repository's integer version and replacing it, reporting success as a
 * bool.
 */
using System.Data.SQLite;

namespace Services.Reporsitories.Interfaces
{
    public interface IRepositoryBase
    {
        int GetVersion();
        bool UpdateVersion(int newVersion);
    }
}
