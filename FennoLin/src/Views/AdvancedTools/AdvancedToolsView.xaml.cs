using System.Windows.Controls;

namespace FennoLin.Views.AdvancedTools
{
    /// <summary>
    /// The advanced tools screen: leads to the hosts file manager, the additional tools and the
    /// duplicate finder.
    /// </summary>
    public partial class AdvancedToolsView : UserControl
    {
        public AdvancedToolsView()
        {
            InitializeComponent();
        }
    }
}
