using System.Windows.Controls;

namespace FennoLin.Views.AdvancedTools
{
    /// <summary>
    /// The additional tools: remove a file on next boot, set the IE home page, delete a service.
    /// </summary>
    public partial class AdditionalToolsView : UserControl
    {
        public AdditionalToolsView()
        {
            InitializeComponent();
        }
    }
}
