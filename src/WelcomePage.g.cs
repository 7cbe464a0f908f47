#pragma warning disable 1591

namespace App {
    
    
    public partial class WelcomePage {
        
        internal System.Windows.Controls.Grid RootGrid;
        
        internal System.Windows.Controls.Label TitleLabel;
        
        internal System.Windows.Controls.Label SubtitleLabel;
        
        internal System.Windows.Shapes.Rectangle TopBar;
        
        internal System.Windows.Controls.Label StatusLabel;
        
        internal System.Windows.Shapes.Rectangle BottomBar;
        
        internal System.Windows.Controls.CheckBox AcceptCheckBox;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/CSApp;component/Stuffies.xaml", System.UriKind.Relative));
            this.RootGrid = ((System.Windows.Controls.Grid)(this.FindName("RootGrid")));
            this.TitleLabel = ((System.Windows.Controls.Label)(this.FindName("TitleLabel")));
            this.SubtitleLabel = ((System.Windows.Controls.Label)(this.FindName("SubtitleLabel")));
            this.TopBar = ((System.Windows.Shapes.Rectangle)(this.FindName("TopBar")));
            this.StatusLabel = ((System.Windows.Controls.Label)(this.FindName("StatusLabel")));
            this.BottomBar = ((System.Windows.Shapes.Rectangle)(this.FindName("BottomBar")));
            this.AcceptCheckBox = ((System.Windows.Controls.CheckBox)(this.FindName("AcceptCheckBox")));
        }
    }
}

#pragma warning restore 1591
