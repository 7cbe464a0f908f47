#pragma warning disable 1591

namespace App {
    
    
    public partial class LogoutDialog {
        
        internal System.Windows.Controls.Grid contentGrid;
        
        internal System.Windows.Controls.Label headerLabel;
        
        internal System.Windows.Controls.Label detailLabel;
        
        internal System.Windows.Controls.Label messageLabel;
        
        internal System.Windows.Controls.Label footerLabel;
        
        internal System.Windows.Controls.Button logoutButton;
        
        internal System.Windows.Controls.Button okButton;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/CSApp;component/ChildWindow1.xaml", System.UriKind.Relative));
            this.contentGrid = ((System.Windows.Controls.Grid)(this.FindName("contentGrid")));
            this.headerLabel = ((System.Windows.Controls.Label)(this.FindName("headerLabel")));
            this.detailLabel = ((System.Windows.Controls.Label)(this.FindName("detailLabel")));
            this.messageLabel = ((System.Windows.Controls.Label)(this.FindName("messageLabel")));
            this.footerLabel = ((System.Windows.Controls.Label)(this.FindName("footerLabel")));
            this.logoutButton = ((System.Windows.Controls.Button)(this.FindName("logoutButton")));
            this.okButton = ((System.Windows.Controls.Button)(this.FindName("okButton")));
        }
    }
}

#pragma warning restore 1591
