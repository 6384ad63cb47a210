using System;
using System.IO;
using Services.Models.Antispyware;

namespace FennoLin.ViewModels.DuplicateFinder
{
    /// <summary>
    /// One found duplicate as listed in the results, under the group number shown to the user.
    /// </summary>
    public class DuplicateFileVM
    {
        public DuplicateFileVM(FindDataInfo findDataInfo, int groupId)
        {
            FindDataInfo = findDataInfo;
            GroupId = groupId;
        }

        public FindDataInfo FindDataInfo { get; private set; }

        public int GroupId { get; private set; }

        public DateTime CreateDate
        {
            get { return FindDataInfo.CreationTime; }
        }

        public string DirectoryName
        {
            get { return Path.GetDirectoryName(FindDataInfo.FullPath); }
        }
    }
}
