#pragma warning disable 1591

namespace App {
    
    
    public partial class ConfirmationDialog {
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal System.Windows.Controls.TextBlock MessageText;
        
        internal System.Windows.Controls.Button OkButton;
        
        private bool _contentLoaded;
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/CSApp;component/ConfirmationDialog.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.MessageText = ((System.Windows.Controls.TextBlock)(this.FindName("MessageText")));
            this.OkButton = ((System.Windows.Controls.Button)(this.FindName("OkButton")));
        }
    }
}

#pragma warning restore 1591
