using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace EvlaNex.Views
{
    /// <summary>
    /// Interaction logic for FreeWeeklyScanPopupView.xaml
    /// </summary>
    public partial class FreeWeeklyScanPopupView : Window
    {
        private System.Windows.Media.Animation.Storyboard storyboard;
        /// <summary>
        /// The window waits 10 seconds after load, then fades from full to zero opacity over 5
        /// seconds and closes 2 seconds after the fade ends, so it disappears about 17 seconds
        /// after load unless the mouse holds it.
        /// </summary>
        public FreeWeeklyScanPopupView()
        {
            InitializeComponent();
            System.Windows.Media.Animation.DoubleAnimation da = new System.Windows.Media.Animation.DoubleAnimation();
            da.From = 1;
            da.To = 0;
            da.Duration = new Duration(TimeSpan.FromSeconds(5));

            System.Windows.Media.Animation.Storyboard.SetTarget(da, this);
            System.Windows.Media.Animation.Storyboard.SetTargetProperty(da, new PropertyPath(Window.OpacityProperty));
            storyboard = new System.Windows.Media.Animation.Storyboard();
            storyboard.Completed += Storyboard_Completed;
            storyboard.Children.Add(da);
            this.Loaded += OnLoad;
            this.MouseEnter += OnMouseEnter;
            // MouseMove is wired to the same handler so the fade keeps being stopped while the
            // pointer moves over the window, even if it started while the pointer was already
            // inside.
            this.MouseMove += OnMouseEnter;
            this.MouseLeave += OnMouseLeave;
        }

        /// <summary>
        /// Each leave starts its own 10-second wait; several quick leave and enter cycles can queue
        /// several Begin calls, and each starts the fade only if the pointer is not back over the
        /// window.
        /// </summary>
        private async void OnMouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            //restart counter
            await Task.Delay(10000);
            if (!IsMouseOver) storyboard.Begin();
        }

        private void OnMouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            //stop counter
            storyboard.Stop();
        }

        private async void OnLoad(object sender, RoutedEventArgs e)
        {
            FennoLin.Utils.WindowExtensions.SetPositionToDesktopBottomRightCorner(this);
            await Task.Delay(10000);
            if (!IsMouseOver) storyboard.Begin();
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }



        /// <summary>
        /// The 2-second wait leaves the fully transparent window open briefly before it closes.
        /// </summary>
        private async void Storyboard_Completed(object sender, EventArgs e)
        {
            await Task.Delay(2000);
            this.Close();
        }
    }





}
