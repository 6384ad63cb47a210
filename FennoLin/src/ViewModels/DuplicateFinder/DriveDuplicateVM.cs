/*
 * Each property raises a change notification through SetProperty only when its value really
 * changes, so views bound to these flags update as the duplicate finder sets them.
 */
using Prism.Mvvm;

namespace FennoLin.ViewModels.DuplicateFinder
{
    /// <summary>
    /// A drive (root) or an added folder offered for the duplicate scan.
    /// </summary>
    public class DriveDuplicateVM : BindableBase
    {
        private string _displayName;
        /// <summary>
        /// Both flags start false, so a new entry is neither selected nor enabled until they are
        /// set.
        /// </summary>
        private bool _isSelected;
        private bool _isEnabled;
        private bool _isRoot;

        public string DisplayName
        {
            get { return _displayName; }
            set { SetProperty(ref _displayName, value); }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { SetProperty(ref _isSelected, value); }
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { SetProperty(ref _isEnabled, value); }
        }

        public bool IsRoot
        {
            get { return _isRoot; }
            set { SetProperty(ref _isRoot, value); }
        }
    }
}
