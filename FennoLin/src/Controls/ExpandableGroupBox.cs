using System.Windows.Controls;

namespace FennoLin.Controls
{
    /// <summary>
    /// A group whose content folds away under its header; IsExpanded comes from Expander.
    /// </summary>
    public class ExpandableGroupBox : Expander
    {
    }
}
