#pragma warning disable 1591

namespace App {
    
    
    public partial class ImageDialog {
        
        internal System.Windows.Controls.Grid RootGrid;
        
        internal System.Windows.Controls.StackPanel DotsPanel;
        
        internal System.Windows.Shapes.Ellipse LoadingDot1;
        
        internal System.Windows.Shapes.Ellipse LoadingDot2;
        
        internal System.Windows.Shapes.Ellipse LoadingDot3;
        
        internal System.Windows.Shapes.Ellipse LoadingDot4;
        
        internal System.Windows.Controls.Button ImageButton;
        
        internal System.Windows.Controls.Button OKButton;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/CSApp;component/ChildWindow.xaml", System.UriKind.Relative));
            this.RootGrid = ((System.Windows.Controls.Grid)(this.FindName("RootGrid")));
            this.DotsPanel = ((System.Windows.Controls.StackPanel)(this.FindName("DotsPanel")));
            this.LoadingDot1 = ((System.Windows.Shapes.Ellipse)(this.FindName("LoadingDot1")));
            this.LoadingDot2 = ((System.Windows.Shapes.Ellipse)(this.FindName("LoadingDot2")));
            this.LoadingDot3 = ((System.Windows.Shapes.Ellipse)(this.FindName("LoadingDot3")));
            this.LoadingDot4 = ((System.Windows.Shapes.Ellipse)(this.FindName("LoadingDot4")));
            this.ImageButton = ((System.Windows.Controls.Button)(this.FindName("ImageButton")));
            this.OKButton = ((System.Windows.Controls.Button)(this.FindName("OKButton")));
        }
    }
}

#pragma warning restore 1591
