using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace FennoLin.Controls
{
    public delegate void ItemClickEventHandler(object sender, int itemIndex);

    /// <summary>
    /// A row of step buttons; a click on one raises ItemClick with that step's index.
    /// </summary>
    public class StepControl : StackPanel
    {
        public StepControl()
        {
            Orientation = Orientation.Horizontal;
            AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler((sender, e) =>
                ItemClick?.Invoke(this, Children.IndexOf((UIElement)e.Source))));
        }

        public event ItemClickEventHandler ItemClick;
    }
}
