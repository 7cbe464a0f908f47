/*
 * Builds a dialog whose button shows a card image made from two integers in the Constants resource
 * data. It reports OK or Cancel through DialogResult and re-enables the application's root control
 * when it closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace App{
    public sealed partial class ImageDialog : System.Windows.Controls.ChildWindow
    {
        public ImageDialog()
        {
            InitializeComponent();

            System.Windows.Controls.Image img = new System.Windows.Controls.Image();

            // Both card fields come from fixed byte offsets in Constants.resourceBytes, and the
            // second is cast to Rank.
            ValueCapture card = new ValueCapture(Constants.ReadInt32(396), (Rank)Constants.ReadInt32(400));

            // FormatCard must return an absolute URI string, or the Uri constructor throws.
            img.SetValue( System.Windows.Controls.Image.SourceProperty, 
                new System.Windows.Media.Imaging.BitmapImage(
                        new Uri( CardUtilities.FormatCard(card), UriKind.Absolute)));

            ImageButton.Content = img;
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void ChildWindow_Closed(object sender, EventArgs e)
        {
            ((Control)Application.Current.RootVisual).IsEnabled = (true);
        }
    }
}
