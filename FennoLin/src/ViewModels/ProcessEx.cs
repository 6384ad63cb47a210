using System.Diagnostics;
using System.Reactive.Subjects;
using System.Reactive.Linq;
using System.ComponentModel;
using Prism.Commands;
using System.Reactive.Disposables;
using Microsoft.Practices.ServiceLocation;


namespace FennoLin.ViewModels
{
    /// <summary>
    /// Wrapper around a process
    /// </summary>
    public class ProcessEx : INotifyPropertyChanged
    {
        /// <summary>
        /// The setters raise PropertyChanged on every assignment, even when the value is unchanged,
        /// so each refresh updates all four bound figures.
        /// </summary>
        private double ram;
        private double cpu;
        private ulong diskReads;
        private ulong diskWrites;

        /// <summary>
        /// Initialize a new instance of the ProcessEx class
        /// </summary>
        public ProcessEx(Process proc)
        {
            // The process is kept as given, and this class neither starts nor disposes it.
            Process = proc;
        }

        /// <summary>
        /// Gets the underlying process
        /// </summary>
        public Process Process { get; private set; }

        /// <summary>
        /// Gets or sets the amount of RAM used by the process
        /// </summary>
        public double Ram
        {
            get { return ram; }
            set
            {
                ram = value;
                OnPropChanged("Ram");
            }
        }

        /// <summary>
        /// Gets or sets the amount of CPU used by the process
        /// </summary>
        public double CPU
        {
            get { return cpu; }
            set
            {
                cpu = value;
                OnPropChanged("CPU");
            }
        }

        /// <summary>
        /// Gets or sets the disk reads
        /// </summary>
        public ulong DiskReads
        {
            get { return diskReads; }
            set
            {
                diskReads = value;
                OnPropChanged("DiskReads");
            }
        }

        /// <summary>
        /// Gets or sets the disk writes
        /// </summary>
        public ulong DiskWrites
        {
            get { return diskWrites; }
            set
            {
                diskWrites = value;
                OnPropChanged("DiskWrites");
            }
        }

        /// <summary>
        /// Fired when a property has changed
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropChanged(string prop)
        {
            // Nothing is raised while no handler is attached. The name passed must match the
            // property name exactly for bindings to update.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(prop));
        }

    }  
}
