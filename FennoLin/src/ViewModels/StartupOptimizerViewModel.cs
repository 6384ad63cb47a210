using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Win32;
using Prism.Mvvm;

namespace FennoLin.ViewModels
{
    /// <summary>
    /// The startup optimizer: one tab per startup source (the Run keys of the current user and of
    /// the machine), the current one chosen by its tab header.
    /// </summary>
    public class StartupOptimizerViewModel : BindableBase
    {
        private const string RunKeyPath = @"Software\Microsoft\Windows\CurrentVersion\Run";
        private AppStartupOptimizerViewModel _currentAppStartupOptimizerViewModel;

        public StartupOptimizerViewModel()
        {
            StartupSources = new List<AppStartupOptimizerViewModel>
            {
                new AppStartupOptimizerViewModel("Current User", Registry.CurrentUser, RunKeyPath),
                new AppStartupOptimizerViewModel("All Users", Registry.LocalMachine, RunKeyPath)
            };
        }

        public List<AppStartupOptimizerViewModel> StartupSources { get; private set; }

        public AppStartupOptimizerViewModel CurrentAppStartupOptimizerViewModel
        {
            get { return _currentAppStartupOptimizerViewModel; }
            private set { SetProperty(ref _currentAppStartupOptimizerViewModel, value); }
        }

        /// <summary>
        /// Makes the source named by the tab header current, with its entries freshly read; null
        /// for a header that names no source.
        /// </summary>
        public AppStartupOptimizerViewModel SetCurrentAppStartupOptimizerViewModel(object header)
        {
            CurrentAppStartupOptimizerViewModel = StartupSources.FirstOrDefault(s => Equals(s.Header, header));
            CurrentAppStartupOptimizerViewModel?.LoadEntries();
            return CurrentAppStartupOptimizerViewModel;
        }
    }

    /// <summary>
    /// One startup source: the programs its Run key starts.
    /// </summary>
    public class AppStartupOptimizerViewModel
    {
        private readonly RegistryKey _root;
        private readonly string _keyPath;

        public AppStartupOptimizerViewModel(string header, RegistryKey root, string keyPath)
        {
            Header = header;
            _root = root;
            _keyPath = keyPath;
            Entries = new ObservableCollection<StartupEntry>();
        }

        public string Header { get; private set; }

        public ObservableCollection<StartupEntry> Entries { get; private set; }

        public void LoadEntries()
        {
            Entries.Clear();
            using (var key = _root.OpenSubKey(_keyPath))
            {
                if (key == null) return;
                foreach (var name in key.GetValueNames())
                {
                    Entries.Add(new StartupEntry { Name = name, Command = key.GetValue(name) as string });
                }
            }
        }
    }

    public class StartupEntry
    {
        public string Name { get; set; }
        public string Command { get; set; }
    }
}
