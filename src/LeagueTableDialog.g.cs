#pragma warning disable 1591

namespace App {
    
    
    public partial class LeagueTableDialog {
        
        internal System.Windows.Controls.Grid RootGrid;
        
        internal System.Windows.Controls.TabControl ViewTabs;
        
        internal System.Windows.Controls.TabItem StatisticsTab;
        
        internal System.Windows.Controls.Label TitleLabel;
        
        internal System.Windows.Controls.Label PlayedCaptionLabel;
        
        internal System.Windows.Controls.Label PlayedValueLabel;
        
        internal System.Windows.Controls.Label WinsCaptionLabel;
        
        internal System.Windows.Controls.TextBlock WinsText;
        
        internal System.Windows.Controls.Label DrawsCaptionLabel;
        
        internal System.Windows.Controls.Label DrawsValueLabel;
        
        internal System.Windows.Controls.Label LossesCaptionLabel;
        
        internal System.Windows.Controls.Label LossesValueLabel;
        
        internal System.Windows.Controls.Label GoalsForCaptionLabel;
        
        internal System.Windows.Controls.Label GoalsForValueLabel;
        
        internal System.Windows.Controls.Label GoalsAgainstCaptionLabel;
        
        internal System.Windows.Controls.Label GoalsAgainstValueLabel;
        
        internal System.Windows.Controls.Label GoalDifferenceCaptionLabel;
        
        internal System.Windows.Controls.Label GoalDifferenceValueLabel;
        
        internal System.Windows.Controls.TextBlock RankText;
        
        internal System.Windows.Controls.Label GoalDifferenceValueLabelExtra;
        
        internal System.Windows.Controls.Label PointsCaptionLabel;
        
        internal System.Windows.Controls.Label PointsValueLabel;
        
        internal System.Windows.Controls.Label RankCaptionLabel;
        
        internal System.Windows.Controls.Label RankValueLabel;
        
        internal System.Windows.Controls.Label StreakValueLabel;
        
        internal System.Windows.Controls.TabItem LeagueTab;
        
        internal System.Windows.Controls.Grid LeagueGrid;
        
        internal System.Windows.Controls.Label TeamLabel;
        
        internal System.Windows.Controls.ComboBox MetricSelector;
        
        internal System.Windows.Controls.TextBlock StatusText;
        
        internal System.Windows.Controls.TextBlock SelectionText;
        
        internal System.Windows.Controls.DataGrid LeagueDataGrid;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/CSApp;component/MetricsForm.xaml", System.UriKind.Relative));
            this.RootGrid = ((System.Windows.Controls.Grid)(this.FindName("RootGrid")));
            this.ViewTabs = ((System.Windows.Controls.TabControl)(this.FindName("ViewTabs")));
            this.StatisticsTab = ((System.Windows.Controls.TabItem)(this.FindName("StatisticsTab")));
            this.TitleLabel = ((System.Windows.Controls.Label)(this.FindName("TitleLabel")));
            this.PlayedCaptionLabel = ((System.Windows.Controls.Label)(this.FindName("PlayedCaptionLabel")));
            this.PlayedValueLabel = ((System.Windows.Controls.Label)(this.FindName("PlayedValueLabel")));
            this.WinsCaptionLabel = ((System.Windows.Controls.Label)(this.FindName("WinsCaptionLabel")));
            this.WinsText = ((System.Windows.Controls.TextBlock)(this.FindName("WinsText")));
            this.DrawsCaptionLabel = ((System.Windows.Controls.Label)(this.FindName("DrawsCaptionLabel")));
            this.DrawsValueLabel = ((System.Windows.Controls.Label)(this.FindName("DrawsValueLabel")));
            this.LossesCaptionLabel = ((System.Windows.Controls.Label)(this.FindName("LossesCaptionLabel")));
            this.LossesValueLabel = ((System.Windows.Controls.Label)(this.FindName("LossesValueLabel")));
            this.GoalsForCaptionLabel = ((System.Windows.Controls.Label)(this.FindName("GoalsForCaptionLabel")));
            this.GoalsForValueLabel = ((System.Windows.Controls.Label)(this.FindName("GoalsForValueLabel")));
            this.GoalsAgainstCaptionLabel = ((System.Windows.Controls.Label)(this.FindName("GoalsAgainstCaptionLabel")));
            this.GoalsAgainstValueLabel = ((System.Windows.Controls.Label)(this.FindName("GoalsAgainstValueLabel")));
            this.GoalDifferenceCaptionLabel = ((System.Windows.Controls.Label)(this.FindName("GoalDifferenceCaptionLabel")));
            this.GoalDifferenceValueLabel = ((System.Windows.Controls.Label)(this.FindName("GoalDifferenceValueLabel")));
            this.RankText = ((System.Windows.Controls.TextBlock)(this.FindName("RankText")));
            this.GoalDifferenceValueLabelExtra = ((System.Windows.Controls.Label)(this.FindName("GoalDifferenceValueLabelExtra")));
            this.PointsCaptionLabel = ((System.Windows.Controls.Label)(this.FindName("PointsCaptionLabel")));
            this.PointsValueLabel = ((System.Windows.Controls.Label)(this.FindName("PointsValueLabel")));
            this.RankCaptionLabel = ((System.Windows.Controls.Label)(this.FindName("RankCaptionLabel")));
            this.RankValueLabel = ((System.Windows.Controls.Label)(this.FindName("RankValueLabel")));
            this.StreakValueLabel = ((System.Windows.Controls.Label)(this.FindName("StreakValueLabel")));
            this.LeagueTab = ((System.Windows.Controls.TabItem)(this.FindName("LeagueTab")));
            this.LeagueGrid = ((System.Windows.Controls.Grid)(this.FindName("LeagueGrid")));
            this.TeamLabel = ((System.Windows.Controls.Label)(this.FindName("TeamLabel")));
            this.MetricSelector = ((System.Windows.Controls.ComboBox)(this.FindName("MetricSelector")));
            this.StatusText = ((System.Windows.Controls.TextBlock)(this.FindName("StatusText")));
            this.SelectionText = ((System.Windows.Controls.TextBlock)(this.FindName("SelectionText")));
            this.LeagueDataGrid = ((System.Windows.Controls.DataGrid)(this.FindName("LeagueDataGrid")));
            this.OkButton = ((System.Windows.Controls.Button)(this.FindName("OkButton")));
        }
    }
}

#pragma warning restore 1591
