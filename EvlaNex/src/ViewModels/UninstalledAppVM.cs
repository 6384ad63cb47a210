/*
 * Holds what is known about an uninstalled app: name, size, version, leftover files and leftover
 * registry entries. It is filled by JSON deserialization and bound to the popup.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Prism.Commands;
using Prism.Mvvm;
using Services;
using Services.Definitions;
using Services.Infrastructure;
using Services.Interfaces.Antispyware;
using Services.Interfaces.Uninstaller;
using Services.Models;
using FennoLin.Utils;

namespace EvlaNex.ViewModels
{
    public class UninstalledAppVM : BindableBase
    {
        private string name;
        private ulong size;
        private string version;

        private List<FileErrorItem> filesLeft;
        private List<string> _regKeysLeft;

        public string Name
        {
            get { return name; }
            set { SetProperty(ref name, value); }
        }
        public ulong Size
        {
            get { return size; }
            set { SetProperty(ref size, value); }
        }
        public string Version
        {
            get { return version; }
            set { SetProperty(ref version, value); }
        }
        public List<FileErrorItem> FilesLeft
        {
            get { return filesLeft; }
            set { SetProperty(ref filesLeft, value); }
        }

        /// <summary>
        /// Each entry is either a key path or a key and value name joined by the separator that
        /// StartClean splits on. Unlike the other properties, its setter raises no change
        /// notification.
        /// </summary>
        public List<string> RegKeysLeft
        {
            get { return _regKeysLeft; }
            set { _regKeysLeft = value; }
        }
    }
}
