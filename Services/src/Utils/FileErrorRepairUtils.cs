using System;
using System.IO;
using Services.Definitions;
using Services.Interfaces;
using Services.Models;
using Services.Reporsitories;
using Services.Reporsitories.Interfaces;

namespace Services.Utils
{
    /// <summary>
    /// Deletes found files and records each one in the clean history.
    /// </summary>
    public class FileErrorRepairUtils
    {
        private readonly ILog _logger;
        private readonly IScanHistoryRepository _scanHistoryRepository;
        private readonly ICleanHistroyRepository _cleanHistroyRepository;

        /// <summary>
        /// The scan history is only kept; it may be null.
        /// </summary>
        public FileErrorRepairUtils(ILog logger, IScanHistoryRepository scanHistoryRepository, ICleanHistroyRepository cleanHistroyRepository)
        {
            _logger = logger;
            _scanHistoryRepository = scanHistoryRepository;
            _cleanHistroyRepository = cleanHistroyRepository;
        }

        /// <summary>
        /// Deletes the item's file (ShredType.Normal, the only kind, is a plain delete) and records
        /// it as a File item with its size before the delete. A file that is already gone throws
        /// FileNotFoundException when failIfMissing is true; otherwise it is logged and skipped,
        /// and nothing is recorded. Other errors reach the caller.
        /// </summary>
        public void genericDeleteFile(FileErrorItem item, bool failIfMissing, ShredType shredType)
        {
            var file = new FileInfo(item.FileName);
            if (!file.Exists)
            {
                if (failIfMissing)
                {
                    throw new FileNotFoundException("No file to delete", item.FileName);
                }
                _logger.Info("[FileErrorRepairUtils] Already gone: " + item.FileName);
                return;
            }

            var size = file.Length;
            file.Delete();
            _cleanHistroyRepository.InsertCleanItem(new ScanCleanHistoryItem
            {
                ItemType = ScanCleanHistoryItemType.File,
                Name = item.FileName,
                Size = size,
                Date = DateTime.Now
            });
            _logger.Info("[FileErrorRepairUtils] Deleted " + item.FileName + " (" + size + " bytes)");
        }
    }
}
