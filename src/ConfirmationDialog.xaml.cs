using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace App
{
    public sealed partial class ConfirmationDialog : ChildWindow
    {
        /// <summary>
        /// Static, so every dialog instance shares it; each handler below overwrites it with
        /// whether a Constants.GetValue lookup is nonzero.
        /// </summary>
        public static bool DialogAccepted = false;

        public ConfirmationDialog()
        {
            this.InitializeComponent();

            DialogAccepted = Constants.GetValue(6950) != 0;
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            // OnClosed also writes DialogAccepted, so if it runs after this handler, its value is
            // the one callers see.
            DialogAccepted = Constants.GetValue(6910) != 0;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            DialogAccepted = Constants.GetValue(6918) != 0;
        }
        
        protected override void OnOpened()
        {
            base.OnOpened();
            // Called both on open and on every focus gain, so the dialog's offset is reset each
            // time.
            ChildWindowLayout.ResetChildOffset(this);
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            
            ChildWindowLayout.ResetChildOffset(this);
        }

        protected override void OnClosed(EventArgs e)
        {
            DialogAccepted = Constants.GetValue(6922) != 0;
            base.OnClosed(e);
            
            // Re-enables the application's root visual once the dialog has closed.
            Application.Current.RootVisual.SetValue(System.Windows.Controls.Control.IsEnabledProperty, true);
        }

        private void ChildWindow_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Escape and Space both cancel the dialog, and the root visual is re-enabled here too.
            if (e.Key == Key.Escape || e.Key == Key.Space)
            {
                this.DialogResult = false;
                DialogAccepted = Constants.GetValue(6942) != 0;
                    
                Application.Current.RootVisual.SetValue(System.Windows.Controls.Control.IsEnabledProperty, true);
            }
            
        }
    }
}
