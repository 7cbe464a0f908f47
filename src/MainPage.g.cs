#pragma warning disable 1591

namespace App {
    
    
    public partial class MainPage {
        
        internal System.Windows.Controls.Grid RootGrid;
        
        internal System.Windows.Controls.Border HeaderBorder;
        
        internal System.Windows.Controls.Grid ContentGrid;
        
        internal System.Windows.Controls.Border LeftBorder;
        
        internal System.Windows.Controls.Border RightBorder;
        
        internal System.Windows.Controls.StackPanel NavigationPanel;
        
        internal System.Windows.Controls.HyperlinkButton HomeLink;
        
        internal System.Windows.Controls.HyperlinkButton RefreshLink;
        
        internal System.Windows.Controls.Frame ContentFrame;
        
        internal System.Windows.Controls.TextBlock CopyrightText;
        
        internal System.Windows.Controls.TextBlock VersionText;
        
        internal System.Windows.Shapes.Ellipse NetworkStatusIndicator;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/CSApp;component/MainPage.xaml", System.UriKind.Relative));
            this.RootGrid = ((System.Windows.Controls.Grid)(this.FindName("RootGrid")));
            this.HeaderBorder = ((System.Windows.Controls.Border)(this.FindName("HeaderBorder")));
            this.ContentGrid = ((System.Windows.Controls.Grid)(this.FindName("ContentGrid")));
            this.LeftBorder = ((System.Windows.Controls.Border)(this.FindName("LeftBorder")));
            this.RightBorder = ((System.Windows.Controls.Border)(this.FindName("RightBorder")));
            this.NavigationPanel = ((System.Windows.Controls.StackPanel)(this.FindName("NavigationPanel")));
            this.HomeLink = ((System.Windows.Controls.HyperlinkButton)(this.FindName("HomeLink")));
            this.RefreshLink = ((System.Windows.Controls.HyperlinkButton)(this.FindName("RefreshLink")));
            this.ContentFrame = ((System.Windows.Controls.Frame)(this.FindName("ContentFrame")));
            this.CopyrightText = ((System.Windows.Controls.TextBlock)(this.FindName("CopyrightText")));
            this.VersionText = ((System.Windows.Controls.TextBlock)(this.FindName("VersionText")));
            this.NetworkStatusIndicator = ((System.Windows.Shapes.Ellipse)(this.FindName("NetworkStatusIndicator")));
        }
    }
}

#pragma warning restore 1591
