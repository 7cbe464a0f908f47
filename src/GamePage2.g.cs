#pragma warning disable 1591

namespace App {
    
    
    public partial class GamePage2 {
        
        internal System.Windows.Controls.Canvas Board;
        
        internal System.Windows.Controls.TextBlock StatusText;
        
        internal System.Windows.Controls.TextBlock titleText;
        
        internal System.Windows.Controls.TextBlock labelText;
        
        internal System.Windows.Controls.TextBlock footnoteText;
        
        internal System.Windows.Controls.TextBlock hintText;
        
        internal System.Windows.Controls.TextBlock messageText;
        
        internal System.Windows.Controls.TextBlock nameText;
        
        internal System.Windows.Controls.TextBlock timeText;
        
        internal System.Windows.Controls.TextBlock valueText;
        
        internal System.Windows.Controls.TextBlock dateText;
        
        internal System.Windows.Controls.TextBlock captionText;
        
        internal System.Windows.Controls.TextBlock detailText;
        
        internal System.Windows.Controls.TextBlock infoText;
        
        internal System.Windows.Controls.TextBlock summaryText;
        
        internal System.Windows.Controls.TextBox hostTextBox;
        
        internal System.Windows.Controls.RichTextBox logBox;
        
        internal System.Windows.Controls.DataGrid resultsGrid;
        
        internal System.Windows.Controls.Button goButton;
        
        internal System.Windows.Controls.Button refreshButton;
        
        internal System.Windows.Controls.Button saveButton;
        
        internal System.Windows.Controls.Button detailsButton;
        
        internal System.Windows.Controls.Button cyanButton;
        
        internal System.Windows.Controls.Button muteButton;
        
        internal System.Windows.Controls.Button pauseButton;
        
        internal System.Windows.Controls.Button previousButton;
        
        internal System.Windows.Controls.MediaElement Player;
        
        internal System.Windows.Controls.MediaElement introSound;
        
        internal System.Windows.Controls.MediaElement introVideo;
        
        internal System.Windows.Controls.MediaElement loopVideo;
        
        internal System.Windows.Controls.MediaElement outroVideo;
        
        internal System.Windows.Controls.MediaElement backgroundVideo;
        
        internal System.Windows.Controls.MediaElement footerVideo;
        
        internal System.Windows.UIElement indicator;
        
        internal System.Windows.UIElement signalLight;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/CSApp;component/GamePage2.xaml", System.UriKind.Relative));
            this.Board = ((System.Windows.Controls.Canvas)(this.FindName("Board")));
            this.StatusText = ((System.Windows.Controls.TextBlock)(this.FindName("StatusText")));
            this.titleText = ((System.Windows.Controls.TextBlock)(this.FindName("titleText")));
            this.labelText = ((System.Windows.Controls.TextBlock)(this.FindName("labelText")));
            this.footnoteText = ((System.Windows.Controls.TextBlock)(this.FindName("footnoteText")));
            this.hintText = ((System.Windows.Controls.TextBlock)(this.FindName("hintText")));
            this.messageText = ((System.Windows.Controls.TextBlock)(this.FindName("messageText")));
            this.nameText = ((System.Windows.Controls.TextBlock)(this.FindName("nameText")));
            this.timeText = ((System.Windows.Controls.TextBlock)(this.FindName("timeText")));
            this.valueText = ((System.Windows.Controls.TextBlock)(this.FindName("valueText")));
            this.dateText = ((System.Windows.Controls.TextBlock)(this.FindName("dateText")));
            this.captionText = ((System.Windows.Controls.TextBlock)(this.FindName("captionText")));
            this.detailText = ((System.Windows.Controls.TextBlock)(this.FindName("detailText")));
            this.infoText = ((System.Windows.Controls.TextBlock)(this.FindName("infoText")));
            this.summaryText = ((System.Windows.Controls.TextBlock)(this.FindName("summaryText")));
            this.hostTextBox = ((System.Windows.Controls.TextBox)(this.FindName("hostTextBox")));
            this.logBox = ((System.Windows.Controls.RichTextBox)(this.FindName("logBox")));
            this.resultsGrid = ((System.Windows.Controls.DataGrid)(this.FindName("resultsGrid")));
            this.goButton = ((System.Windows.Controls.Button)(this.FindName("goButton")));
            this.refreshButton = ((System.Windows.Controls.Button)(this.FindName("refreshButton")));
            this.saveButton = ((System.Windows.Controls.Button)(this.FindName("saveButton")));
            this.detailsButton = ((System.Windows.Controls.Button)(this.FindName("detailsButton")));
            this.cyanButton = ((System.Windows.Controls.Button)(this.FindName("cyanButton")));
            this.muteButton = ((System.Windows.Controls.Button)(this.FindName("muteButton")));
            this.pauseButton = ((System.Windows.Controls.Button)(this.FindName("pauseButton")));
            this.previousButton = ((System.Windows.Controls.Button)(this.FindName("previousButton")));
            this.Player = ((System.Windows.Controls.MediaElement)(this.FindName("Player")));
            this.introSound = ((System.Windows.Controls.MediaElement)(this.FindName("introSound")));
            this.introVideo = ((System.Windows.Controls.MediaElement)(this.FindName("introVideo")));
            this.loopVideo = ((System.Windows.Controls.MediaElement)(this.FindName("loopVideo")));
            this.outroVideo = ((System.Windows.Controls.MediaElement)(this.FindName("outroVideo")));
            this.backgroundVideo = ((System.Windows.Controls.MediaElement)(this.FindName("backgroundVideo")));
            this.footerVideo = ((System.Windows.Controls.MediaElement)(this.FindName("footerVideo")));
            this.indicator = ((System.Windows.UIElement)(this.FindName("indicator")));
            this.signalLight = ((System.Windows.UIElement)(this.FindName("signalLight")));
        }
    }
}

#pragma warning restore 1591
