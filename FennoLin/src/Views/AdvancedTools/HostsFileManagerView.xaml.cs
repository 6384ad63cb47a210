using System.Windows.Controls;

namespace FennoLin.Views.AdvancedTools
{
    /// <summary>
    /// The hosts file manager: the file's lines, whose selection the commands act on.
    /// </summary>
    public partial class HostsFileManagerView : UserControl
    {
        public HostsFileManagerView()
        {
            InitializeComponent();
        }
    }
}
