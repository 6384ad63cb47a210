using System.Windows;
using System.Windows.Controls;

namespace FennoLin.Controls
{
    /// <summary>
    /// A page with its content above a footer; FooterPadding is the space around the footer.
    /// Its template is in App.xaml.
    /// </summary>
    public class PageControl : ContentControl
    {
        public static readonly DependencyProperty FooterProperty =
            DependencyProperty.Register("Footer", typeof(object), typeof(PageControl));

        public static readonly DependencyProperty FooterPaddingProperty =
            DependencyProperty.Register("FooterPadding", typeof(Thickness), typeof(PageControl));

        public object Footer
        {
            get { return GetValue(FooterProperty); }
            set { SetValue(FooterProperty, value); }
        }

        public Thickness FooterPadding
        {
            get { return (Thickness)GetValue(FooterPaddingProperty); }
            set { SetValue(FooterPaddingProperty, value); }
        }
    }
}
