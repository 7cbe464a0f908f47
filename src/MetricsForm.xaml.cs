/*
 * A Silverlight child window that shows the player's stored statistics and, on its second tab, a
 * league table loaded from a remote service. The constructor fills the metric choices and calls
 * UpdateStatistics, which copies ConfigStore values into labels. Choosing the second tab, or
 * changing the metric, rebuilds the grid columns and starts two asynchronous getAge requests. One
 * request fills StatusText. The other fills the grid with tie-aware ranks. Closing paths set the
 * application's root visual enabled again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ObsaTec.Views;
using System.Windows.Input;
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows.Data;
using System.Windows.Browser;
using System.Windows.Media.Effects;

namespace App
{
    public sealed partial class LeagueTableDialog : ChildWindow
    {
        public LeagueTableDialog()
        {
            InitializeComponent();
            StatusText.Text = ConfigStore.PROP_COMPLETE_QUIZ_POINTS.ToString();
            MetricSelector.Items.Add("Points");
            MetricSelector.Items.Add("Correct");
            MetricSelector.Items.Add("Wins");
            // Index 0 is the default metric, so the first table load asks for points.
            MetricSelector.SelectedIndex = 0;
            UpdateStatistics();
        }

        public void UpdateStatistics()
        {
           
            WinsText.Text = ConfigStore.Score.ToString();
            PlayedValueLabel.Content = ConfigStore.Played.ToString() ;
            // The float cast keeps the division from truncating to zero before scaling, and the
            // int cast then truncates the result, so 3 wins of 8 played gives 37.5, shown as 37.
            // When Played is 0 the percentage is 0, which avoids a division by zero.
            int ScorePercentage = ConfigStore.Played != 0 ? (int)((float)ConfigStore.Wins / ConfigStore.Played * 100.0f) : 0;
            PointsValueLabel.Content = ConfigStore.Wins.ToString() + " (" + ScorePercentage.ToString() + "%)";
            // Shows Played minus Wins, so 8 played with 3 wins displays 5.
            GoalDifferenceValueLabel.Content = (ConfigStore.Played - ConfigStore.Wins).ToString();
            DrawsValueLabel.Content = ConfigStore.Interval.ToString();
            LossesValueLabel.Content = ConfigStore.Limit.ToString();
            GoalsForValueLabel.Content = ConfigStore.MaxItems.ToString();
            GoalsAgainstValueLabel.Content = ConfigStore.MinItems.ToString();
            GoalDifferenceValueLabelExtra.Content = ConfigStore.BestWinStreak.ToString();
            RankValueLabel.Content = ConfigStore.WorstLossStreak.ToString();
            StreakValueLabel.Content = ConfigStore.Scale.ToString();
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
           MessageBoxResult result =  MessageBox.Show("You are going to lose all your unsaved progress, would you like to logout?",
                "Logout", MessageBoxButton.OKCancel);
            // Nothing changes on Cancel. On OK the store is saved with defaults and reloaded, and
            // the labels are refreshed from the reloaded values.
            if (result == MessageBoxResult.OK)
            {
                ConfigStore.SaveWithDefaults(false);
                ConfigStore.Load();
                UpdateStatistics();
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Runs on every close of the window, so the root visual ends up enabled whichever path
            // closed it.
            Application.Current.RootVisual.SetValue(Control.IsEnabledProperty, true);
        }

        private void ChildWindow_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape || e.Key == Key.Enter)
            {
                // Setting DialogResult on a ChildWindow closes it, so Escape and Enter both close
                // the dialog with a true result.
                this.DialogResult = true;
                Application.Current.RootVisual.SetValue(Control.IsEnabledProperty, true);
            }
        }

        private void tabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            TabControl tc = (TabControl)sender;
            // Only the second tab triggers a load. Any other tab leaves the grid as it is.
            if (tc.SelectedIndex == 1)
            {
                // When IsFirstRun is false the user gets a message and the dialog closes before
                // any request is sent.
                if (InstallRecord.IsFirstRun == false)
                {
                    CardUtilities.ShowNextMessage("You are not logged in!", "Page not accesible");
                    this.DialogResult = true;
                    return;
                }

                // The selector stays disabled until the leaderboard callback runs, which keeps a
                // metric change from starting a second load midway.
                MetricSelector.IsEnabled = false;
                LeagueDataGrid.Columns.Clear();
                // Clearing ItemsSource empties the old rows before the new columns are added, so
                // stale data never shows under new headers.
                LeagueDataGrid.ItemsSource = null;
                LeagueDataGrid.AutoGenerateColumns = false;

                DataGridTextColumn colRank = new DataGridTextColumn
                {
                    Binding = new System.Windows.Data.Binding("Rank"),
                    Width = new DataGridLength(50),
                    Header = "Rank",
                    CanUserSort = true
                };
                DataGridTextColumn colPlayer = new DataGridTextColumn
                {
                    Binding = new System.Windows.Data.Binding("Name"),
                    Width = new DataGridLength(120),
                    Header = "Name",
                    CanUserSort = true
                };
                DataGridTextColumn colPoints = new DataGridTextColumn
                {
                    Binding = new System.Windows.Data.Binding("Points"),
                    Width = new DataGridLength(120)
                };
                // The value column's header follows the selector: 0 is Points, 1 is Correct, any
                // other index is Wins.
                if (MetricSelector.SelectedIndex == 0)
                    colPoints.Header = "Points";
                else if (MetricSelector.SelectedIndex == 1)
                    colPoints.Header = "Correct";
                else
                    colPoints.Header = "Wins";

                SelectionText.Text = ((String)colPoints.Header) + " table";
                StatusText.Text = ConfigStore.PROP_COMPLETE_QUIZ_POINTS.ToString();

                // Sorting is allowed on Rank and Name but not on the value column.
                colPoints.CanUserSort = false;

                LeagueDataGrid.Columns.Add(colRank);
                LeagueDataGrid.Columns.Add(colPlayer);
                LeagueDataGrid.Columns.Add(colPoints);

                // we're going to have a wait here!
                DBConnection dbc = new DBConnection();
                // The two requests are independent, and their callbacks may arrive in either
                // order.
                dbc.GetClient().getAgeCompleted += new EventHandler<ObsaTec.DBConnectNew.getAgeCompletedEventArgs>(dbc_getAgeCompleted);
                if (MetricSelector.SelectedIndex == 0)
                    dbc.GetClient().getAgeAsync(InstallRecord.Tag, ConfigStore.PROP_QRY_SCORE_GET, CryptoHelper.NewUniqueId());
                else if (MetricSelector.SelectedIndex == 1)
                    dbc.GetClient().getAgeAsync(InstallRecord.Tag, ConfigStore.PROP_QRY_GET_NUM_CORRECT_ANSWERS, CryptoHelper.NewUniqueId());
                else
                    dbc.GetClient().getAgeAsync(InstallRecord.Tag, ConfigStore.PROP_QRY_SCORE_GET_WINS, CryptoHelper.NewUniqueId());

                DBConnection leaderboardDbc = new DBConnection();
                leaderboardDbc.GetClient().getAgeCompleted += new EventHandler<ObsaTec.DBConnectNew.getAgeCompletedEventArgs>(leaderboardDbc_getAgeCompleted);
                if (MetricSelector.SelectedIndex == 0)
                    leaderboardDbc.GetClient().getAgeAsync(InstallRecord.Tag, ConfigStore.PROP_QRY_GET_LEADERBOARD_SCORE, CryptoHelper.NewUniqueId());
                else if (MetricSelector.SelectedIndex == 1)
                    leaderboardDbc.GetClient().getAgeAsync(InstallRecord.Tag, ConfigStore.PROP_QRY_GET_LEADERBOARD_GAMES, CryptoHelper.NewUniqueId());
                else
                    leaderboardDbc.GetClient().getAgeAsync(InstallRecord.Tag, ConfigStore.PROP_QRY_GET_LEADERBOARD_WINS, CryptoHelper.NewUniqueId());
            }
        }

        /// <summary>
        /// Takes the first sub-part of the first entry as the status value. For the Points metric
        /// it also parses that value into InstallRecord.StartupDelay, and Convert.ToInt32 throws if
        /// the text is not numeric. Errors are ignored here.
        /// </summary>
        private void dbc_getAgeCompleted(object sender, ObsaTec.DBConnectNew.getAgeCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                DelimitedString dbr = new DelimitedString(e.Result.ToString());
                StatusText.Text = dbr.GetSubPart(0, 0);

                if (MetricSelector.SelectedIndex == 0)
                    InstallRecord.StartupDelay = Convert.ToInt32(StatusText.Text);
            }
        }
        private void leaderboardDbc_getAgeCompleted(object sender, ObsaTec.DBConnectNew.getAgeCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                // result back!
                DelimitedString dbrLT = new DelimitedString(e.Result.ToString());
                List<RankEntry> LItems = new List<RankEntry>();
                int Rank = 0;
                int Position = 0;
                // Starts as a sentinel so the first row always begins a new rank group.
                int Current = 9999;

                for (int i = 0; i < dbrLT.Count(); i++)
                {
                    // Ranking is based on sub-part 2, while the grid shows sub-part 1 as Points.
                    // Rows are assumed to arrive already ordered by that value. Tied rows share a
                    // rank, and the next distinct value skips the tied places. For example, the
                    // values 50, 40, 40, 30 give Rank 1, 2, 2, 4: at 30, Rank becomes 2 + 1 +
                    // Position 1.
                    if (Convert.ToInt32(dbrLT.GetSubPart(i, 2)) != Current)
                    {
                        Rank = Rank + 1 + Position;
                        Position = 0;
                        Current = Convert.ToInt32(dbrLT.GetSubPart(i, 2));
                    }
                    else
                    {
                        // Counts how many extra rows share the current value, so the next rank can
                        // skip past them.
                        Position += 1;
                    }

                    LItems.Add(new RankEntry()
                    {
                        Rank = Rank,
                        Name = dbrLT.GetSubPart(i, 0),
                        Points = Convert.ToInt32(dbrLT.GetSubPart(i, 1)) 
                    });
                }

                LeagueDataGrid.ItemsSource = LItems;
            }
            // Runs even when the request failed, so the selector is never left disabled after a
            // response.
            MetricSelector.IsEnabled = true;
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Re-enables the root visual immediately, as well as through OnClosed.
            this.DialogResult = true;
            Application.Current.RootVisual.SetValue(Control.IsEnabledProperty, true);
        }

        private void dgLeagueTable_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // The row's own item is read, so the highlight follows the player when a column is
            // sorted.
            RankEntry r = (RankEntry)e.Row.DataContext;
            if (r.Name.Equals(InstallRecord.Tag))
            {
                // Opaque pale yellow marks the player's own row.
                e.Row.Background = new SolidColorBrush(Color.FromArgb(255, 255, 255, 100));
            }
        }
        private void dgLeagueTable_UnloadingRow(object sender, DataGridRowEventArgs e)
        {
            // The DataGrid reuses row containers, so the background is reset here. Without this
            // reset, a recycled row could keep the highlight for a different player.
            e.Row.Background = null;
        }

        private void cmbMetrics_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Reuses the tab handler to reload the table for the new metric. It only reloads when
            // ViewTabs is on the second tab, and the null event argument is never read.
            tabControl_SelectionChanged(ViewTabs, null);
        }
    }
}
