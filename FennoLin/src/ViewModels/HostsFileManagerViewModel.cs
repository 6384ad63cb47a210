using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Prism.Commands;
using Prism.Mvvm;
using Services.Interfaces.AdvancedTools;

namespace FennoLin.ViewModels
{
    /// <summary>
    /// View model for the host file manager
    /// </summary>
    public class HostsFileManagerViewModel : NavigationAwareViewModel
    {
        private readonly IHostsFileToolsService _hostsFileToolsService;

        /// <summary>
        /// Gets the current users host file location
        /// </summary>
        public string HostsFileLocation { get; private set; }

        /// <summary>
        /// Gets a bool value indicating whether the hosts file exists or not
        /// </summary>
        public bool HostsFileExists { get; private set; }

        /// <summary>
        /// Gets the navigate back command
        /// </summary>
        public ICommand NavigateBackCommand { get; private set; }

        /// <summary>
        /// Gets the delete lines command
        /// </summary>
        public DelegateCommand DeleteLinesCommand { get; private set; }

        /// <summary>
        /// Gets the toggle lines command
        /// </summary>
        public DelegateCommand ToggleLinesCommand { get; private set; }

        /// <summary>
        /// Gets the select all lines command
        /// </summary>
        public ICommand SelectAllCommand { get; private set; }

        /// <summary>
        /// Gets the open in notepad command
        /// </summary>
        public ICommand OpenInNotepadCommand { get; private set; }

        /// <summary>
        /// Gets the lines
        /// </summary>
        public ObservableCollection<HostsFileLine> Lines { get; private set; }

        /// <summary>
        /// Gets the selected lines
        /// </summary>
        public ObservableCollection<HostsFileLine> SelectedLines { get; private set; }

        /// <summary>
        /// Gets the first selected index
        /// </summary>
        public ObservableCollection<int> FirstSelectedIndex { get; private set; }

        /// <summary>
        /// Initialize a new instance of the HostsFileManagerViewModel class
        /// </summary>
        public HostsFileManagerViewModel(IHostsFileToolsService hostsFileToolsService)
        {
            _hostsFileToolsService = hostsFileToolsService;

            Lines = new ObservableCollection<HostsFileLine>();
            SelectedLines = new ObservableCollection<HostsFileLine>();
            // DelegateCommand does not watch collection contents, so this handler re-queries the
            // delete and toggle commands whenever the selection changes.
            SelectedLines.CollectionChanged += SelectedLines_CollectionChanged;

            NavigateBackCommand = this.CreateNavigationCommand<AdvancedToolsViewModel>();
            // Both commands need a non-empty selection, which also gives DeleteLines and
            // ToggleLines at least one run of lines, and so the lines to rebuild the list from.
            DeleteLinesCommand = new DelegateCommand(DeleteLines, () => SelectedLines.Count > 0 && HostsFileExists);
            ToggleLinesCommand = new DelegateCommand(ToggleLines, () => SelectedLines.Count > 0 && HostsFileExists);
            SelectAllCommand = new DelegateCommand(SelectAll, () => HostsFileExists);
            OpenInNotepadCommand = new DelegateCommand(OpenHostsFileInNotePad, () => HostsFileExists);

            // Called last so the service field and the collections it uses are already assigned.
            Init();
        }

        /// <summary>
        /// Handler for changes to the selected lines collection
        /// </summary>
        private void SelectedLines_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            DeleteLinesCommand.RaiseCanExecuteChanged();
            ToggleLinesCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Initialize the hosts file manager
        /// </summary>
        protected override void Init()
        {
            base.Init();

            HostsFileLocation = _hostsFileToolsService.GetHostsFileLocation();
            OnPropertyChanged(() => HostsFileLocation);

            HostsFileExists = _hostsFileToolsService.HostsFileExists();
            OnPropertyChanged(() => HostsFileExists);

            LoadHostsFileContent();
        }

        /// <summary>
        /// Load the contents of the hosts flie
        /// </summary>
        private void LoadHostsFileContent()
        {

            // Clear existing entries
            Lines.Clear();

            // Indexes restart at 0 on each load, so they match positions in the list the service
            // returns.
            Lines.AddRange(CreateHostsFileLineList(_hostsFileToolsService.GetLines()));
        }

        /// <summary>
        /// Select all lines
        /// </summary>
        private void SelectAll()
        {
            // Replaces rather than merges, so lines selected earlier are not listed twice.
            SelectedLines.Clear();
            SelectedLines.AddRange(Lines);
        }

        /// <summary>
        /// Toggle the selected lines
        /// </summary>
        private void ToggleLines()
        {
            var ranges = GetSelectedRanges();

            // Clear existing entries
            Lines.Clear();

            // The service returns the file's lines after each change, and the list is rebuilt from
            // the last of them with indexes renumbered from 0.
            IList<string> lines = null;
            foreach (var range in ranges) lines = _hostsFileToolsService.ToggleLines(range.Item1, range.Item2);
            Lines.AddRange(CreateHostsFileLineList(lines));
        }

        /// <summary>
        /// Delete the selected lines
        /// </summary>
        private void DeleteLines()
        {
            var ranges = GetSelectedRanges();

            // Clear existing entries
            Lines.Clear();

            // As with toggling, the list is rebuilt from the lines the service returns after
            // deleting, renumbered from 0.
            IList<string> lines = null;
            foreach (var range in ranges) lines = _hostsFileToolsService.DeleteLines(range.Item1, range.Item2);
            Lines.AddRange(CreateHostsFileLineList(lines));
        }

        /// <summary>
        /// The selected lines as runs of adjacent indexes (first index, count), the last run first,
        /// so that deleting a run leaves the indexes of the runs before it as they were.
        /// </summary>
        private List<Tuple<int, int>> GetSelectedRanges()
        {
            return SelectedLines.Select(sl => sl.Index).OrderByDescending(i => i)
                .Select((index, position) => new { index, position })
                .GroupBy(x => x.index + x.position, x => x.index)
                .Select(run => Tuple.Create(run.Last(), run.Count())).ToList();
        }

        /// <summary>
        /// Open the hosts file in notepad
        /// </summary>
        private void OpenHostsFileInNotePad()
        {
            _hostsFileToolsService.OpenHostsFileInNotePad();
        }

        /// <summary>
        /// Create a list of HostFileLine from a list of string of content
        /// </summary>
        /// <param name="lines">The array of lines to create entries for</param>
        /// <returns>A list of HostFileLine</returns>
        private IList<HostsFileLine> CreateHostsFileLineList(IEnumerable<string> lines)
        {
            List<HostsFileLine> returnList = new List<HostsFileLine>();

            // Count and ElementAt run on each pass, so the sequence must yield the same lines in
            // the same order every time it is enumerated.
            for (var i = 0; i < lines.Count(); i++)
            {
                returnList.Add(new HostsFileLine() { Index = i, Content = lines.ElementAt(i) });
            }

            return returnList;
        }
    }

    /// <summary>
    /// Represents a line in the HostFileManagerView
    /// </summary>
    public class HostsFileLine
    {
        /// <summary>
        /// Gets or sets the content of the line
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// Gets or sets the index this line represents in the users hosts file
        /// </summary>
        public int Index { get; set; }
    }
}
