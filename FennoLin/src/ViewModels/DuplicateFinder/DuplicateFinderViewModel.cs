/*
 * A WPF view model that drives a duplicate-file finder. It builds the list of drives and folders
 * to scan, then calls the injected scan service. It gathers the duplicates the service reports
 * through its progress event and groups them into originals to keep and copies to remove. The user
 * can move files between the two lists before the clean step deletes the remove list. The scan and
 * clean commands share one cancellation source and switch the four tab flags, so a scan must
 * finish before its results are grouped and shown. The done or cancel commands reset the state
 * back to the options tab.
 */
using Microsoft.Win32;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Forms;
using FennoLin.Views;
using System.Windows;
using System.IO;
using System.Threading;
using System.Collections.ObjectModel;
using Services.Models.Antispyware;
using Services.Interfaces.DuplicateFinder;
using Services.DuplicateFileScan;
using System.Windows.Threading;
using System.Collections.Specialized;
using Services.Utilss;
using Services;
using Services.Definitions;

namespace FennoLin.ViewModels.DuplicateFinder
{
    /// <summary>
    /// Every command is created lazily the first time its property getter runs, so code that raises
    /// can-execute changes must null-check the backing field first.
    /// </summary>
    public class DuplicateFinderViewModel : BindableBase
    {
        #region Fields

        /// <summary>
        /// Supplies Scan and Clean and raises the two progress events that this class handles for
        /// the lifetime of the view model.
        /// </summary>
        private IDuplicateFileScanService _duplicateFileScanService;
        /// <summary>
        /// Shared by scan and clean; each start replaces it, so a Cancel call affects whichever of
        /// the two operations was started last.
        /// </summary>
        private CancellationTokenSource _ctsScan;
        /// <summary>
        /// Filled by DuplicateFileScanProgressUpdated while a scan runs and read only after the
        /// scan task completes, when it is grouped into the result lists.
        /// </summary>
        private List<FindDataInfo> duplicateFindData = new List<FindDataInfo>();
        #endregion

        #region Constructors

        /// <summary>
        /// Sets the default options, builds the drive list and wires the collection and service
        /// event handlers before any command can run.
        /// </summary>
        public DuplicateFinderViewModel(IDuplicateFileScanService duplicateFileScanService)
        {
            IsOptionsTabSelected = true;

            // get all drives...
            Drives = new ObservableCollection<DriveDuplicateVM>(PCUtils.GetDrivesForShredding().Select(d => new DriveDuplicateVM()
            {
                DisplayName = d.DisplayName,
                IsSelected = true,
                IsEnabled = true,
                IsRoot = true
            }).ToList());

            // Default filters: ignore files under 1 MB and over 100 MB and match by hash; these
            // values are copied into DuplicateScanOptions when a scan starts.
            ApplyMinIgnore = true;
            ApplyMaxIgnore = true;
            MinIgnoreMBs = 1;
            MaxIgnoreMBs = 100;
            MatchHash = true;
            IgnoreName = true;
            KeepOldestFiles = true;

            // Index 0 means keep newest; the SelectedFileOption setter relies on that position.
            KeepFileOptions = new List<string>() { "newest", "oldest" };
            // Assigning here runs the setter, which sets KeepOldestFiles back to false, so the
            // default set just above ends up keeping the newest file in each group.
            SelectedFileOption = KeepFileOptions[0];

            SelectedDuplicateFiles = new ObservableCollection<object>();
            // Selection changes alter whether the move commands may run, since their can-execute
            // checks depend on the selection counts.
            SelectedDuplicateFiles.CollectionChanged += (s, e) =>
            {
                if (_moveSelectedCommand != null)
                    _moveSelectedCommand.RaiseCanExecuteChanged();

                if (_moveFilesInFolderCommand != null)
                    _moveFilesInFolderCommand.RaiseCanExecuteChanged();
            };

            SelectedDuplicateFilesToRemove = new ObservableCollection<object>();
            SelectedDuplicateFilesToRemove.CollectionChanged += (s, e) =>
            {
                if (_moveSelectedCommand != null)
                    _moveSelectedCommand.RaiseCanExecuteChanged();

                if (_moveFilesInFolderCommand != null)
                    _moveFilesInFolderCommand.RaiseCanExecuteChanged();
            };

            _duplicateFiles = new ObservableCollection<DuplicateFileVM>();
            _duplicateFilesToRemove = new ObservableCollection<DuplicateFileVM>();
            // Adding to or removing from the remove list re-evaluates the clean command, which
            // needs at least one file to delete.
            _duplicateFilesToRemove.CollectionChanged += DuplicateFilesToRemove_CollectionChanged;

            _duplicateFileScanService = duplicateFileScanService;
            // Both handlers update bound properties and run for every event the service raises
            // while a scan or clean is in progress.
            _duplicateFileScanService.DuplicateFileScanProgressUpdated += DuplicateFileScanProgressUpdated;
            _duplicateFileScanService.DuplicateFileCleanProgressUpdated += DuplicateFileCleanProgressUpdated;

        }

        #endregion

        #region Public Properties
        /// <summary>
        /// Available options for selected files to keep
        /// </summary>
        public List<string> KeepFileOptions { get; set; }

        private string selectedFileOption;
        /// <summary>
        /// Selecte files option
        /// </summary>
        public string SelectedFileOption
        {
            get { return selectedFileOption; }
            set
            {
                SetProperty(ref selectedFileOption, value);

                // Any value other than the first option, for example "oldest", sets
                // KeepOldestFiles to true.
                if (value == KeepFileOptions[0])
                    KeepOldestFiles = false;
                else KeepOldestFiles = true;
            }
        }

        private int _duplicatesCount;
        public int DuplicatesCount
        {
            get { return _duplicatesCount; }
            set { SetProperty(ref _duplicatesCount, value); }
        }
        private bool _isOptionsTabSelected;
        /// <summary>
        /// Active selected tab
        /// </summary>
        public bool IsOptionsTabSelected
        {
            get
            {
                return _isOptionsTabSelected;
            }
            set
            {
                SetProperty(ref _isOptionsTabSelected, value);
            }
        }

        private bool _isProgressTabSelected;
        /// <summary>
        /// Active selected tab
        /// </summary>
        public bool IsProgressTabSelected
        {
            get
            {
                return _isProgressTabSelected;
            }
            set
            {
                SetProperty(ref _isProgressTabSelected, value);
            }
        }

        private bool _isResultTabSelected;
        /// <summary>
        /// Active selected tab
        /// </summary>
        public bool IsResultTabSelected
        {
            get
            {
                return _isResultTabSelected;
            }
            set
            {
                SetProperty(ref _isResultTabSelected, value);
            }
        }

        private bool _isCleanProgressTabSelected;
        /// <summary>
        /// Active selected tab
        /// </summary>
        public bool IsCleanProgressTabSelected
        {
            get
            {
                return _isCleanProgressTabSelected;
            }
            set
            {
                SetProperty(ref _isCleanProgressTabSelected, value);
            }
        }

        private ObservableCollection<DriveDuplicateVM> _drives;
        /// <summary>
        /// Avaliable drives for scanning...
        /// </summary>
        public ObservableCollection<DriveDuplicateVM> Drives
        {
            get
            {
                return _drives;
            }
            private set
            {
                SetProperty(ref _drives, value);
            }
        }

        private bool _ignoreName;
        public bool IgnoreName
        {
            get
            {
                return _ignoreName;
            }
            set
            {
                SetProperty(ref _ignoreName, value);

                if (_startDuplicateScanCommand != null)
                    _startDuplicateScanCommand.RaiseCanExecuteChanged();
            }
        }

        private bool _keepOldestFiles;
        public bool KeepOldestFiles
        {
            get
            {
                return _keepOldestFiles;
            }
            set
            {
                SetProperty(ref _keepOldestFiles, value);
            }
        }

        private bool _matchSize;
        public bool MatchSize
        {
            get
            {
                return _matchSize;
            }
            set
            {
                SetProperty(ref _matchSize, value);
                // The scan command can run only when hash or size matching is on, so each toggle
                // re-evaluates it.
                if (_startDuplicateScanCommand != null)
                    _startDuplicateScanCommand.RaiseCanExecuteChanged();
            }
        }

        private bool _matchHash;
        public bool MatchHash
        {
            get
            {
                return _matchHash;
            }
            set
            {
                SetProperty(ref _matchHash, value);

                if (_startDuplicateScanCommand != null)
                    _startDuplicateScanCommand.RaiseCanExecuteChanged();
            }
        }

        private bool _applyMinIgnore;
        public bool ApplyMinIgnore
        {
            get
            {
                return _applyMinIgnore;
            }
            set
            {
                SetProperty(ref _applyMinIgnore, value);
            }
        }

        private int _minIgnoreMBs;
        public int MinIgnoreMBs
        {
            get
            {
                return _minIgnoreMBs;
            }
            set
            {
                SetProperty(ref _minIgnoreMBs, value);
            }
        }

        private bool _applyMaxIgnore;
        public bool ApplyMaxIgnore
        {
            get
            {
                return _applyMaxIgnore;
            }
            set
            {
                SetProperty(ref _applyMaxIgnore, value);
            }
        }

        private int _maxIgnoreMBs;
        public int MaxIgnoreMBs
        {
            get
            {
                return _maxIgnoreMBs;
            }
            set
            {
                SetProperty(ref _maxIgnoreMBs, value);
            }
        }

        private bool _inProgress;
        /// <summary>
        /// Indicates if the scan process is ongoing...
        /// </summary>
        public bool InProgress
        {
            get
            {
                return _inProgress;
            }
            set
            {
                SetProperty(ref _inProgress, value);
            }
        }

        private bool _isAnalysing;
        public bool IsAnalysing
        {
            get
            {
                return _isAnalysing;
            }
            set
            {
                SetProperty(ref _isAnalysing, value);
            }
        }

        private bool _isScanning;
        public bool IsScanning
        {
            get
            {
                return _isScanning;
            }
            set
            {
                SetProperty(ref _isScanning, value);
            }
        }

        private double _progress;
        public double Progress
        {
            get
            {
                return _progress;
            }
            set
            {
                SetProperty(ref _progress, value);
            }
        }

        private int _scannedFiles;
        /// <summary>
        /// Scanned files count
        /// </summary>
        public int ScannedFiles
        {
            get
            {
                return _scannedFiles;
            }
            set
            {
                SetProperty(ref _scannedFiles, value);
            }
        }

        private int _processedFiles;
        /// <summary>
        /// Processed files count
        /// </summary>
        public int ProcessedFiles
        {
            get
            {
                return _processedFiles;
            }
            set
            {
                SetProperty(ref _processedFiles, value);
            }
        }

        private ObservableCollection<DuplicateFileVM> _duplicateFiles;
        public ObservableCollection<DuplicateFileVM> DuplicateFiles
        {
            get { return _duplicateFiles; }
            set { SetProperty(ref _duplicateFiles, value); }
        }

        private ObservableCollection<object> _selectedDuplicateFiles;
        public ObservableCollection<object> SelectedDuplicateFiles
        {
            get { return _selectedDuplicateFiles; }
            set { SetProperty(ref _selectedDuplicateFiles, value); }
        }

        private ObservableCollection<DuplicateFileVM> _duplicateFilesToRemove;
        public ObservableCollection<DuplicateFileVM> DuplicateFilesToRemove
        {
            get { return _duplicateFilesToRemove; }
            set { SetProperty(ref _duplicateFilesToRemove, value); }
        }

        private ObservableCollection<object> _selectedDuplicateFilesToRemove;
        public ObservableCollection<object> SelectedDuplicateFilesToRemove
        {
            get { return _selectedDuplicateFilesToRemove; }
            set { SetProperty(ref _selectedDuplicateFilesToRemove, value); }
        }

        private string _currentProgressItem;
        /// <summary>
        /// Current item being processed ...
        /// </summary>
        public string CurrentProgressItem
        {
            get
            {
                return _currentProgressItem;
            }
            set
            {
                SetProperty(ref _currentProgressItem, value);
            }
        }

        private string _currentProgressSubItem;
        /// <summary>
        /// Current sub item being processed ...
        /// </summary>
        public string CurrentProgressSubItem
        {
            get
            {
                return _currentProgressSubItem;
            }
            set
            {
                SetProperty(ref _currentProgressSubItem, value);
            }
        }

        private string _currentProgressSubItemFileName;
        /// <summary>
        /// Current sub item file name being processed ...
        /// </summary>
        public string CurrentProgressSubItemFileName
        {
            get
            {
                return _currentProgressSubItemFileName;
            }
            set
            {
                SetProperty(ref _currentProgressSubItemFileName, value);
            }
        }

        /// <summary>
        /// Computed from the result list and not notified automatically, so the scan command raises
        /// its change after filling the list.
        /// </summary>
        public bool HasResult
        {
            get
            {
                return DuplicateFiles.Count > 0;
            }
        }


        private bool _resultReady;
        /// <summary>
        /// Indicates if the scan is completed and the results are ready...
        /// </summary>
        public bool ResultReady
        {
            get
            {
                return _resultReady;
            }
            set
            {
                SetProperty(ref _resultReady, value);
                // AllowCancelResults depends on this flag, so the derived property is notified
                // together with it.
                RaisePropertyChanged(nameof(AllowCancelResults));
            }
        }

        /// <summary>
        /// True only when results are shown and at least one original exists; it is read at the
        /// moment ResultReady changes.
        /// </summary>
        public bool AllowCancelResults
        {
            get
            {
                return _resultReady && _duplicateFiles.Count > 0;
            }
        }

        private bool _cleanInProgress;
        public bool CleanInProgress
        {
            get
            {
                return _cleanInProgress;
            }
            set
            {
                SetProperty(ref _cleanInProgress, value);
            }
        }

        private bool _cleanCompleted;
        public bool CleanCompleted
        {
            get
            {
                return _cleanCompleted;
            }
            set
            {
                SetProperty(ref _cleanCompleted, value);
            }
        }

        private int _cleanedFiles;
        public int CleanedFiles
        {
            get
            {
                return _cleanedFiles;
            }
            set
            {
                SetProperty(ref _cleanedFiles, value);
            }
        }

        #endregion

        #region Public Commands

        private DelegateCommand _startDuplicateScanCommand;
        public ICommand StartDuplicateScanCommand
        {
            get
            {
                // Passes the can-execute check as well, which later property setters re-trigger
                // through RaiseCanExecuteChanged.
                return _startDuplicateScanCommand ?? (_startDuplicateScanCommand = new DelegateCommand(ExecuteStartDuplicateScanCommand, CanExecuteStartDuplicateScanCommand));
            }
        }
        async void ExecuteStartDuplicateScanCommand()
        {
            // A shared static flag that is set false while scan or clean work runs and true again
            // when that work ends.
            Constants.APP_IDLE = false;

            // Clears every result and counter from a previous scan so that the new results are not
            // merged with the old ones.
            duplicateFindData.Clear();
            DuplicatesCount = 0;
            DuplicateFiles.Clear();
            DuplicateFilesToRemove.Clear();
            ScannedFiles = 0;

            IsAnalysing = false;
            ResultReady = false;
            IsScanning = false;
            CleanCompleted = false;
            CleanInProgress = false;
            InProgress = true;

            IsOptionsTabSelected = false;
            IsProgressTabSelected = true;
            IsResultTabSelected = false;
            IsCleanProgressTabSelected = false;
            OnPropertyChanged("ShowScanButton");

            // A fresh source for each scan, because a source that has already been cancelled
            // cannot be reset.
            _ctsScan = new CancellationTokenSource();

            // Only selected entries are scanned, by display name; the MB limits are sent together
            // with the flags saying whether each limit applies.
            await _duplicateFileScanService.Scan(Drives.Where(d => d.IsSelected).Select(d => d.DisplayName).ToList(), 
                new DuplicateScanOptions() { 
                    IgnoreAbove = ApplyMaxIgnore, IgnoreBelow = ApplyMinIgnore, IgnoreAboveMB = MaxIgnoreMBs, 
                    IgnoreBelowMB = MinIgnoreMBs, MatchHash = MatchHash, IgnoreName = IgnoreName, MatchSize = MatchSize
                }, _ctsScan.Token);

            // Runs after the Scan task completes, whether it finished or was cancelled, and moves
            // to the results tab.
            IsAnalysing = false;
            IsScanning = false;
            InProgress = false;

            IsOptionsTabSelected = false;
            IsProgressTabSelected = false;
            IsResultTabSelected = true;

            // GroupBy keeps the order in which each GroupId first appears, and the groups are
            // renumbered from 1 for display.
            var groups = duplicateFindData.GroupBy(g => g.GroupId).ToList();
            for(int i = 0; i < groups.Count; i++)
            {
                int groupID = i + 1;
                 var groupFiles = groups[i].Select(f => new DuplicateFileVM(f, groupID)).ToList();

                // With KeepOldestFiles, files created at 9:00, 10:00 and 11:00 keep the 9:00 file
                // and send the other two to the remove list; with it off, the 11:00 file is kept.
                // On equal dates, the sort keeps group order and the first such file wins.
                DuplicateFileVM keepFile = (KeepOldestFiles) ? groupFiles.OrderBy(f => f.CreateDate).FirstOrDefault() : groupFiles.OrderByDescending(f => f.CreateDate).FirstOrDefault();
                DuplicateFiles.Add(keepFile);
                
                foreach (var file in groupFiles)
                {
                    if (file != keepFile)
                        DuplicateFilesToRemove.Add(file);
                }
            }

            // Having no originals means no duplicates were found, so the clean-completed state is
            // shown instead of an empty result list.
            if (DuplicateFiles.Count > 0)
                ResultReady = true;
            else CleanCompleted = true;

            OnPropertyChanged(nameof(HasResult));
            Constants.APP_IDLE = true;
        }
        bool CanExecuteStartDuplicateScanCommand()
        {
            // Needs at least one matching criterion and at least one selected drive or folder.
            return (MatchHash || MatchSize) && (Drives.Any(d => d.IsSelected));
        }

        private DelegateCommand _cancelDuplicateScanCommand;
        public ICommand CancelDuplicateScanCommand
        {
            get
            {
                return _cancelDuplicateScanCommand ?? (_cancelDuplicateScanCommand = new DelegateCommand(ExecuteCancelDuplicateScanCommand, CanExecuteCancelDuplicateScanCommand));
            }
        }
        async void ExecuteCancelDuplicateScanCommand()
        {
            // cancel...
            CurrentProgressItem = "Canceling, please wait";
            // InProgress is cleared at once without waiting for the scan task; the rest of the
            // start command runs when that task completes.
            _ctsScan.Cancel();

            InProgress = false;

            Constants.APP_IDLE = true;
        }
        bool CanExecuteCancelDuplicateScanCommand()
        {
            return true;
        }

        private DelegateCommand _startDuplicateCleanCommand;
        public ICommand StartDuplicateCleanCommand
        {
            get
            {
                return _startDuplicateCleanCommand ?? (_startDuplicateCleanCommand = new DelegateCommand(ExecuteStartDuplicateCleanCommand, CanExecuteStartDuplicateCleanCommand));
            }
        }
        async void ExecuteStartDuplicateCleanCommand()
        {
            // Deletion goes ahead only when the user confirms with OK; the count of files is taken
            // from the current remove list.
            if (FennolinMessageBox.ShowDialog("Warning!", $"You are about to delete {DuplicateFilesToRemove.Count} { (DuplicateFilesToRemove.Count == 1 ? "file" : "files") }. " +
                $"Are you sure you want to continue?", "", FennoLinMessageBoxType.OKCancel, "Yes", false, false, "", null, 600, 265, TextAlignment.Center, "No", null) != MessageBoxResult.OK)
                return;

            Constants.APP_IDLE = false;

            // Replaces the shared source, so the done and cancel-clean commands now cancel this
            // clean rather than the earlier scan.
            _ctsScan = new CancellationTokenSource();

            IsOptionsTabSelected = false;
            IsProgressTabSelected = false;
            IsResultTabSelected = false;
            IsCleanProgressTabSelected = true;

            ResultReady = false;
            CleanCompleted = false;
            CleanInProgress = true;

            // The service receives the underlying FindDataInfo of each file in the remove list,
            // not the view items themselves.
            await _duplicateFileScanService.Clean(DuplicateFilesToRemove.Select(e => e.FindDataInfo).ToList(), _ctsScan.Token);

            ResultReady = false;
            CleanInProgress = false;
            CleanCompleted = true;

            // The token state decides which message is shown; the progress is reset to zero only
            // after a cancel.
            if (_ctsScan.Token.IsCancellationRequested)
            {
                Progress = 0;
                CurrentProgressItem = "Clean canceled!";
                CurrentProgressSubItem = "";
                CurrentProgressSubItemFileName = "";
            }
            else
            {
                CurrentProgressItem = "Clean completed!";
                CurrentProgressSubItem = "";
                CurrentProgressSubItemFileName = "";
            }

            Constants.APP_IDLE = true;
        }
        /// <summary>
        /// Re-evaluated by DuplicateFilesToRemove_CollectionChanged each time the remove list
        /// changes.
        /// </summary>
        bool CanExecuteStartDuplicateCleanCommand()
        {
            return DuplicateFilesToRemove.Count > 0;
        }

        private DelegateCommand _doneDuplicateCleanCommand;
        public ICommand DoneDuplicateCleanCommand
        {
            get
            {
                return _doneDuplicateCleanCommand ?? (_doneDuplicateCleanCommand = new DelegateCommand(ExecuteDoneDuplicateCleanCommand, CanExecuteDoneDuplicateCleanCommand));
            }
        }
        async void ExecuteDoneDuplicateCleanCommand()
        {
            IsAnalysing = false;
            ResultReady = false;
            IsScanning = false;
            CleanCompleted = false;
            CleanInProgress = false;

            CurrentProgressItem = "";
            CurrentProgressSubItem = "";
            CurrentProgressSubItemFileName = "";

            // Cancels any scan or clean still running on the shared source before returning to the
            // options tab.
            _ctsScan.Cancel();

            IsOptionsTabSelected = true;
            IsProgressTabSelected = false;
            IsResultTabSelected = false;
            IsCleanProgressTabSelected = false;

            Constants.APP_IDLE = true;
        }
        bool CanExecuteDoneDuplicateCleanCommand()
        {
            return true;
        }

        private DelegateCommand<DriveDuplicateVM> _driveSelectedCommand;
        public ICommand DriveSelectedCommand
        {
            get
            {
                return _driveSelectedCommand ?? (_driveSelectedCommand = new DelegateCommand<DriveDuplicateVM>(ExecuteDriveSelectedCommand, CanExecuteDriveSelectedCommand));
            }
        }

        async void ExecuteDriveSelectedCommand(DriveDuplicateVM drive)
        {
            if (_startDuplicateScanCommand != null)
                _startDuplicateScanCommand.RaiseCanExecuteChanged();

            // Only a root drive controls other entries; selecting a folder entry changes nothing
            // else.
            if (drive.IsRoot)
            {
                // Folders are matched by name prefix, so a root "C:\" covers an added folder
                // "C:\Data".
                var subDrives = Drives.Where(d => !d.IsRoot && d.DisplayName.StartsWith(drive.DisplayName)).ToList();
                // Folders under a selected root are forced to selected and locked; deselecting the
                // root only unlocks them and leaves them selected.
                if (drive.IsSelected)
                {
                    subDrives.ForEach(d => { 
                        d.IsSelected = true;
                        d.IsEnabled = false;
                    });
                }
                else
                {
                    subDrives.ForEach(d =>
                    {
                        d.IsEnabled = true;
                    });
                }
            }
        }
        bool CanExecuteDriveSelectedCommand(DriveDuplicateVM drive)
        {
            return true;
        }

        private DelegateCommand _addFolderCommand;
        public ICommand AddFolderCommand
        {
            get
            {
                return _addFolderCommand ?? (_addFolderCommand = new DelegateCommand(ExecuteAddFolderCommand, CanExecuteAddFolderCommand));
            }
        }
        void ExecuteAddFolderCommand()
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            // Continues only if the user picked a folder that still exists.
            if (dialog.ShowDialog() == DialogResult.OK && Directory.Exists(dialog.SelectedPath))
            {
                // An exact path that is already in the list is refused with an error dialog.
                if (Drives.Any(d => d.DisplayName == dialog.SelectedPath))
                {
                    FennolinMessageBox.ShowDialog("Error", "Selected folder already added!", "", FennoLinMessageBoxType.OK, "OK", false, false, "", null, 600, 265, TextAlignment.Center, "Cancel", null);
                    return;
                }

                var newFolder = new DriveDuplicateVM()
                {
                    DisplayName = dialog.SelectedPath,
                    IsSelected = false
                };

                var dir = new DirectoryInfo(dialog.SelectedPath);
                // A folder whose root drive is already selected is added disabled, matching what
                // ExecuteDriveSelectedCommand does to folders under a selected root.
                if (Drives.Any(d => d.IsRoot && d.IsSelected && d.DisplayName == dir.Root.FullName))
                {
                    newFolder.IsEnabled = false;
                }
                else
                {
                    newFolder.IsEnabled = true;
                }
                Drives.Add(newFolder);

                // Selecting the new entry and re-evaluating the scan command are queued at
                // Background priority, so they run after pending higher-priority dispatcher work.
                System.Windows.Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                {
                    newFolder.IsSelected = true;

                    if (_startDuplicateScanCommand != null)
                        _startDuplicateScanCommand.RaiseCanExecuteChanged();
                }), DispatcherPriority.Background);
            }
        }
        bool CanExecuteAddFolderCommand()
        {
            return true;
        }

        private DelegateCommand _cancelDuplicateCleanCommand;
        public ICommand CancelDuplicateCleanCommand
        {
            get
            {
                return _cancelDuplicateCleanCommand ?? (_cancelDuplicateCleanCommand = new DelegateCommand(ExecuteCancelDuplicateCleanCommand, CanExecuteCancelDuplicateCleanCommand));
            }
        }
        async void ExecuteCancelDuplicateCleanCommand()
        {
            if (FennolinMessageBox.ShowDialog("Cancel scan!", "By canceling the scan you will lose the results found!\n\nAre you sure you want to proceed?", "", FennoLinMessageBoxType.OKCancel, "Yes", false, false, "", null, 600, 265, TextAlignment.Center, "No", null) == MessageBoxResult.OK)
            {
                // Confirming runs the same reset as the done command, which also cancels a clean
                // that is still running.
                ExecuteDoneDuplicateCleanCommand();
            }
        }
        bool CanExecuteCancelDuplicateCleanCommand()
        {
            return true;
        }

        private DelegateCommand<string> _showInfoCommand;
        public DelegateCommand<string> ShowInfoCommand
        {
            get
            {
                return _showInfoCommand ?? (_showInfoCommand = new DelegateCommand<string>(ExecuteShowInfoCommand));
            }
        }
        void ExecuteShowInfoCommand(string button)
        {
            // Each key picks the help text for one option; keys outside these four show nothing.
            if (button == "name")
            {
                FennolinMessageBox.ShowDialog($"Ignore file name", "", $"Files with the same content but different file names are detected.", 
                    FennoLinMessageBoxType.OK, "OK", false, false, "", null, 600, 240, TextAlignment.Center, "Cancel", null);
            }
            else if (button == "minSize")
            {
                FennolinMessageBox.ShowDialog($"Ignore files below specific size", "", $"Files under {MinIgnoreMBs} are excluded from the duplicate file scan.", 
                    FennoLinMessageBoxType.OK, "OK", false, false, "", null, 600, 240, TextAlignment.Center, "Cancel", null);
            }
            else if (button == "maxSize")
            {
                FennolinMessageBox.ShowDialog($"Ignore files above specific size", "", $"Files over {MaxIgnoreMBs} are excluded from the duplicate file scan.", 
                    FennoLinMessageBoxType.OK, "OK", false, false, "", null, 600, 240, TextAlignment.Center, "Cancel", null);
            }
            else if (button == "oldestFiles")
            {
                FennolinMessageBox.ShowDialog($"Keep olderst files", "", $"When checked, files with oldest Creation Date will be considered original files and will be added to the Original files table.",
                    FennoLinMessageBoxType.OK, "OK", false, false, "", null, 600, 240, TextAlignment.Center, "Cancel", null);
            }
        }

        private DelegateCommand<string> _moveSelectedCommand;
        public DelegateCommand<string> MoveSelectedCommand
        {
            get
            {
                return _moveSelectedCommand ?? (_moveSelectedCommand = new DelegateCommand<string>(ExecuteMoveSelectedCommand, CanExecuteMoveSelectedCommand));
            }
        }
        void ExecuteMoveSelectedCommand(string direction)
        {
            if (direction == "toRemove")
            {
                // Copied first, so that removing items from the selection below does not change
                // the list being iterated.
                List<DuplicateFileVM> addToRemove = new List<DuplicateFileVM>(SelectedDuplicateFiles.Cast<DuplicateFileVM>());

                var groupsO = DuplicateFiles.GroupBy(i => i.GroupId);
                var groupsN = addToRemove.GroupBy(i => i.GroupId);
                foreach (var group in groupsO)
                {
                    var grn = groupsN.Where(g => g.Key == group.Key).FirstOrDefault();
                    // When every original left in a group is selected, the one with the earliest
                    // CreateDate stays, so a group keeps at least one original. For example, if
                    // both originals of group 4 are selected, the older one remains.
                    if (grn != null && grn.Count() == group.Count())
                    {
                        addToRemove.Remove(grn.OrderBy(i => i.CreateDate).FirstOrDefault());
                    }
                }

                // Items are dropped from the selection before leaving the originals list, then
                // added to the remove list.
                addToRemove.ForEach(i => SelectedDuplicateFiles.Remove(i));
                addToRemove.ForEach(i => DuplicateFiles.Remove(i));
                addToRemove.ForEach(i => DuplicateFilesToRemove.Add(i));
            }
            else
            {
                // Moving back has no per-group limit: every selected file returns to the originals
                // list.
                List<object> addToResults = new List<object>(SelectedDuplicateFilesToRemove);
                addToResults.ForEach(i => SelectedDuplicateFilesToRemove.Remove(i));
                addToResults.Cast<DuplicateFileVM>().ToList().ForEach(i => DuplicateFilesToRemove.Remove(i));

                addToResults.Cast<DuplicateFileVM>().ToList().ForEach(i => DuplicateFiles.Add(i));
            }
        }
        bool CanExecuteMoveSelectedCommand(string direction)
        {
            if (direction == "toRemove")
                return SelectedDuplicateFiles.Count > 0;
            else return SelectedDuplicateFilesToRemove.Count > 0;
        }

        private DelegateCommand<string> _moveFilesInFolderCommand;
        public DelegateCommand<string> MoveFilesInFolderCommand
        {
            get
            {
                return _moveFilesInFolderCommand ?? (_moveFilesInFolderCommand = new DelegateCommand<string>(ExecuteMoveFilesInFolderCommand, CanExecuteMoveFilesInFolderCommand));
            }
        }
        void ExecuteMoveFilesInFolderCommand(string direction)
        {
            if (direction == "toRemove")
            {
                // The can-execute check allows exactly one selected item, whose folder decides
                // which files move.
                DuplicateFileVM selectedItem = SelectedDuplicateFiles.FirstOrDefault() as DuplicateFileVM;
                if (selectedItem != null)
                {
                    // Every original in the same directory as the selected file is moved, not only
                    // the selected one.
                    List<DuplicateFileVM> addToRemove = DuplicateFiles.Where(f => f.DirectoryName == selectedItem.DirectoryName).ToList();

                    var groupsO = DuplicateFiles.GroupBy(i => i.GroupId);
                    var groupsN = addToRemove.GroupBy(i => i.GroupId);
                    foreach (var group in groupsO)
                    {
                        var grn = groupsN.Where(g => g.Key == group.Key).FirstOrDefault();
                        // Same guard as the single-move command: a group whose remaining originals
                        // are all in this folder keeps its earliest-created file.
                        if (grn != null && grn.Count() == group.Count())
                        {
                            addToRemove.Remove(grn.OrderBy(i => i.CreateDate).FirstOrDefault());
                        }
                    }

                    addToRemove.ForEach(f => DuplicateFiles.Remove(f));
                    addToRemove.ForEach(f => DuplicateFilesToRemove.Add(f));
                }
            }
            else
            {
                DuplicateFileVM selectedItem = SelectedDuplicateFilesToRemove.FirstOrDefault() as DuplicateFileVM;
                if (selectedItem != null)
                {
                    // Every file on the remove list that sits in the same directory as the
                    // selected file goes back to the originals list.
                    List<DuplicateFileVM> addTo = DuplicateFilesToRemove.Where(f => f.DirectoryName == selectedItem.DirectoryName).ToList();

                    addTo.ForEach(f => DuplicateFilesToRemove.Remove(f));
                    addTo.ForEach(f => DuplicateFiles.Add(f));
                }
            }
        }
        bool CanExecuteMoveFilesInFolderCommand(string direction)
        {
            // Folder moves need exactly one selected file, while selection moves need one or more.
            if (direction == "toRemove")
                return SelectedDuplicateFiles.Count == 1;
            else return SelectedDuplicateFilesToRemove.Count == 1;
        }

        private DelegateCommand<string> _fileSelectionChanged;
        public DelegateCommand<string> FileSelectionChanged
        {
            get
            {
                return _fileSelectionChanged ?? (_fileSelectionChanged = new DelegateCommand<string>(ExecuteFileSelectionChanged));
            }
        }
        void ExecuteFileSelectionChanged(string list)
        {
            if (list == "originals")
            {
                // Selecting one original highlights all of that group's files on the remove list,
                // and the reverse branch does the same in the other direction.
                if (SelectedDuplicateFiles.Count == 1)
                {
                    // Replaces the selection collection through its setter, so the bound view
                    // receives the new set of highlighted items.
                    SelectedDuplicateFilesToRemove = new ObservableCollection<object>(
                        DuplicateFilesToRemove.Where(ff => ff.GroupId == (SelectedDuplicateFiles[0] as DuplicateFileVM).GroupId).ToList());
                }
            }
            else
            {
                if (SelectedDuplicateFilesToRemove.Count == 1)
                {
                    SelectedDuplicateFiles = new ObservableCollection<object>(
                        DuplicateFiles.Where(ff => ff.GroupId == (SelectedDuplicateFilesToRemove[0] as DuplicateFileVM).GroupId).ToList());
                }
            }

            // The selections may have changed above, so both move commands re-check their counts.
            if (_moveFilesInFolderCommand != null)
                _moveFilesInFolderCommand.RaiseCanExecuteChanged();

            if (_moveSelectedCommand != null)
                _moveSelectedCommand.RaiseCanExecuteChanged();
        }

        #endregion

        #region Private Methods and Eventss

        void DuplicateFileScanProgressUpdated(object sender, DuplicateFileScanProgessEventArgs e)
        {
            // Each operation updates the status text and the analysing or scanning flags that the
            // progress view binds to.
            switch (e.Operation)
            {
                case DuplicateFileScanOperation.AnalyzingSubFolders:
                    CurrentProgressItem = "Analyzing Folders...";
                    IsAnalysing = true;
                    IsScanning = false;
                    CurrentProgressSubItem = e.FolderOrFile;
                    break;

                case DuplicateFileScanOperation.AnalyzingSubFoldersDone:
                    // TotalScannedFiles is taken only when the folder analysis reports that it is
                    // done.
                    ScannedFiles = e.TotalScannedFiles;
                    IsAnalysing = true;
                    IsScanning = false;
                    CurrentProgressSubItem = e.FolderOrFile;
                    break;

                case DuplicateFileScanOperation.TakingFileHashes:
                    CurrentProgressItem = "Scanning for duplicate files...";
                    IsAnalysing = false;
                    IsScanning = true;
                    ProcessedFiles = e.FilesProcessed;

                    // For "C:\Data\a.txt", the directory shown is "C:\Data\" with its trailing
                    // backslash, and the file name is "a.txt".
                    var temp = e.FolderOrFile.Split('\\');
                    CurrentProgressSubItem = e.FolderOrFile.Substring(0, e.FolderOrFile.Length - temp.LastOrDefault().Length);
                    CurrentProgressSubItemFileName = temp.LastOrDefault();
                    break;
            }

            // A reported progress of 0.25 shows as 25.
            Progress = e.ScanProgress * 100;

            // Duplicates may arrive with any operation and are appended; DuplicatesCount counts
            // files, not groups.
            if (e.DuplicateFiles != null)
            {
                duplicateFindData.AddRange(e.DuplicateFiles);
                DuplicatesCount = duplicateFindData.Count;
            }
        }

        void DuplicateFileCleanProgressUpdated(object sender, DuplicateFileCleanProgessEventArgs e)
        {
            // The same scaling applies as for the scan: 0.5 shows as 50.
            Progress = e.CleanProgress * 100;
            CleanedFiles = e.DeletedFiles;

            // Only the completed operation skips the path split, because the other operations
            // report the file being deleted.
            if (e.Operation == DuplicateFileCleanOperation.Completed)
            {
                CurrentProgressItem = "Clan completed!";
            }
            else
            {
                CurrentProgressItem = "Cleaning duplicate files...";

                // Splits the path into its directory and file name the same way the scan handler
                // does.
                var temp = e.ProcessingFile.Split('\\');
                CurrentProgressSubItem = e.ProcessingFile.Substring(0, e.ProcessingFile.Length - temp.LastOrDefault().Length);
                CurrentProgressSubItemFileName = temp.LastOrDefault();
            }
        }

        private void DuplicateFilesToRemove_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Keeps the clean command's enabled state in step with the size of the remove list.
            if (_startDuplicateCleanCommand != null)
                _startDuplicateCleanCommand.RaiseCanExecuteChanged();
        }

        #endregion
    }
}
