/*
 * Shows a modal message box built from one static call and turns its close into an OK or Cancel
 * result. FennoLinMessageBoxType chooses whether the Cancel button is shown. ShowDialog fills the
 * XAML controls from its arguments and then blocks until the window closes. Only OkButton_Click
 * sets a true DialogResult, so any other way of closing counts as Cancel.
 */
using System.Windows;
using System.Windows.Media;

namespace FennoLin.Views
{
    public enum FennoLinMessageBoxType
    {
        OK,
        /// <summary>
        /// Only this value shows the Cancel button; OK collapses it.
        /// </summary>
        OKCancel
    }

    /// <summary>
    /// The program's modal message box: a title, two message parts, OK (and Cancel) buttons, an
    /// optional check box and icon.
    /// </summary>
    public partial class FennolinMessageBox : Window
    {
        public FennolinMessageBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The static overload builds a new box for every call. The check box state is shown but is
        /// not handed back to the caller.
        /// </summary>
        public static MessageBoxResult ShowDialog(string title, string header, string message, FennoLinMessageBoxType type, string okText,
            bool showCheckBox, bool isChecked, string checkBoxText, Window owner, double width, double height, TextAlignment textAlignment,
            string cancelText, ImageSource icon)
        {
            var box = new FennolinMessageBox { Title = title, Width = width, Height = height };
            // A null owner leaves the box without an owner window.
            if (owner != null) box.Owner = owner;
            box.HeaderText.Text = header;
            box.MessageText.Text = message;
            // The chained assignment gives the header and the message the same alignment.
            box.HeaderText.TextAlignment = box.MessageText.TextAlignment = textAlignment;
            box.OkButton.Content = okText;
            box.CancelButton.Content = cancelText;
            box.CancelButton.Visibility = type == FennoLinMessageBoxType.OKCancel ? Visibility.Visible : Visibility.Collapsed;
            box.OptionCheckBox.Visibility = showCheckBox ? Visibility.Visible : Visibility.Collapsed;
            box.OptionCheckBox.IsChecked = isChecked;
            box.OptionCheckBox.Content = checkBoxText;
            box.IconImage.Source = icon;
            // This is Window's instance ShowDialog, which blocks until the box closes; true only
            // comes from OkButton_Click.
            return box.ShowDialog() == true ? MessageBoxResult.OK : MessageBoxResult.Cancel;
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult on a modal WPF window closes it, so this also ends the box.
            DialogResult = true;
        }
    }
}
