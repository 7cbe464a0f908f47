/*
 * Sets up the main shell. The constructor resets InstallRecord, creates the shared message dialog
 * and queue, and loads stored settings. When the saved signature matches, it also starts an
 * automatic sign-in through DBConnection. A network check runs at start-up and on every address
 * change: it clears NetworkStatusIndicator, then colors it green or yellow from the result of a
 * getAge call, and the tooltip reads that color back. The other handlers open dialogs, keep link
 * states in step with the frame and swallow right-clicks.
 */
#region [ Namespaces ]
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Input;
using System.Net.NetworkInformation;
using System.Windows.Resources;
using System.Threading;
using System.Collections.Generic;
using ObsaTec.DBConnectNew;
using ObsaTec.Views;
using System.Linq;
#endregion

namespace App
{
    public sealed partial class MainPage : UserControl
    {
        #region [ Event Handlers ]

        /// <summary>
        /// Constructor 
        /// </summary>
        public MainPage()
        {
            InitializeComponent();

            // These values are reset before Verify runs. In the shown code, IsFirstRun becomes
            // true only in OnAutoSignInCompleted.
            InstallRecord.Tag = "";
            InstallRecord.Version = 0;
            InstallRecord.IsFirstRun = false;

            // The dialog and queue must exist before the LostFocus hookup below and before the
            // sign-in callback can call ShowNextMessage.
            CardUtilities.MainDialog = new ConfirmationDialog();
            CardUtilities.Messages = new List<string>();
            ConfigStore.Load();
            SettingsStore.LoadSettings();

            CardUtilities.MainDialog.LostFocus += new RoutedEventHandler(cwMessage_LostFocus);
           
            CopyrightText.Text = "Copyright © " + DateTime.Now.Year.ToString() + " DalveRio, Inc. the developers of Crosswalk IM ";

            MouseRightButtonDown += new MouseButtonEventHandler(MainPage_MouseRightButtonDown);
           
            InstallRecord.Verify();
           
            // The sign-in request is sent only when encrypting the stored tag with this key text
            // reproduces InstallRecord.Signature. The link stays disabled until
            // OnAutoSignInCompleted enables it again.
            if (CryptoHelper.Encrypt(InstallRecord.Tag, "http://service.example/UpdateAge.aspx?username=", CryptoHelper.ConstantOne) == InstallRecord.Signature)
            {
             
                DBConnection dbc = new DBConnection();
                dbc.GetClient().getAgeCompleted +=new EventHandler<getAgeCompletedEventArgs>(OnAutoSignInCompleted);
                RefreshLink.Content = "Sign In";
                RefreshLink.IsEnabled = false;

                dbc.GetClient().getAgeAsync(InstallRecord.Tag, "0", CryptoHelper.NewUniqueId());
            }

            // The system raises this event off the UI thread, so the check is queued on the
            // Dispatcher.
            NetworkChange.NetworkAddressChanged += (s, a) => Dispatcher.BeginInvoke(() => OnNetworkChange(s, a));

            // The first check runs directly so that the indicator has a state before any address
            // change.
            OnNetworkChange(null, null);
        }

        private void OnNetworkChange(object sender, EventArgs Args)
        {
            // Transparent marks a pending check, and elNetworkStatus_MouseEnter maps it to the
            // connecting tooltip.
            NetworkStatusIndicator.Fill = new SolidColorBrush(Colors.Transparent);
            Thread.Sleep(1000);

            DBConnection dbc = new DBConnection();

            dbc.GetClient().getAgeCompleted += new EventHandler<getAgeCompletedEventArgs>(OnNetworkCheckCompleted);

            dbc.GetClient().getAgeAsync(InstallRecord.Tag, "0", CryptoHelper.NewUniqueId());
        }

        void OnNetworkCheckCompleted(object sender, getAgeCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                NetworkStatusIndicator.Fill = new SolidColorBrush(Colors.Green);
            }
            else
            {
                // ARGB 255, 255, 255, 0 is opaque yellow. It matches neither of the tooltip's
                // first two cases, so it gets the third tooltip.
                NetworkStatusIndicator.Fill = new SolidColorBrush(Color.FromArgb(255, 255, 255, 0));
            }
        }

        /// <summary>
        /// A failed call only re-enables the link. On success, field 0 of row 0 must be nonzero and
        /// field 1 zero before IsFirstRun is set and StartupDelay is read from field 2; the other
        /// two cases each show a message.
        /// </summary>
        void OnAutoSignInCompleted(object sender, getAgeCompletedEventArgs e)
        {
            RefreshLink.Content = "Sign In";
            RefreshLink.IsEnabled = true;
            if (e.Error == null)
            {
               DelimitedString user = new DelimitedString(e.Result.ToString());
                // Convert.ToInt32 throws if any of these result fields is not numeric.
                if (Convert.ToInt32(user.GetSubPart(0, 0)) != 0)
                {
                    if (Convert.ToInt32(user.GetSubPart(0, 1)) == 0)
                    {
                        InstallRecord.IsFirstRun = true;
                        InstallRecord.StartupDelay = Convert.ToInt32(user.GetSubPart(0, 2));

                        DBConnection dbconnect = new DBConnection();
                        dbconnect.GetClient().getAgeAsync(InstallRecord.Tag, "1", CryptoHelper.NewUniqueId());
                    }
                    else
                    {
                        CardUtilities.ShowNextMessage("CROSSWALK MESSAGE", "This account has been deleted  by an Administrator or Moderator.");
                    }
                }
                else
                {
                    CardUtilities.ShowNextMessage("CROSSWALK MESSAGE", "This account could not be found.");
                }
            }
        }

        private void MainPage_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Losing focus on the shared dialog calls ShowNextMessage again whenever queued messages
        /// remain. An empty queue leaves the dialog alone.
        /// </summary>
        private void cwMessage_LostFocus(object sender, RoutedEventArgs e)
        {
           
            if (CardUtilities.Messages.Count() > 0)
            {
                CardUtilities.ShowNextMessage("", "");
            }
        }

        private void ContentFrame_Navigated(object sender, System.Windows.Navigation.NavigationEventArgs e)
        {
            // Only HyperlinkButtons with a NavigateUri are updated. Both URIs go through the
            // frame's UriMapper and are compared as strings, so a link is active when it maps to
            // the same target as the page just shown.
            foreach (UIElement child in NavigationPanel.Children)
            {
                HyperlinkButton hb = child as HyperlinkButton;
                if (hb != null && hb.NavigateUri != null)
                {
                    if (ContentFrame.UriMapper.MapUri(e.Uri).ToString().Equals(ContentFrame.UriMapper.MapUri(hb.NavigateUri).ToString()))
                    {
                        VisualStateManager.GoToState(hb, "ActiveLinkState", true);
                    }
                    else
                    {
                        VisualStateManager.GoToState(hb, "InactiveLinkState", true);
                    }
                }
            }
        }

        private void HyperlinkButton_Click(object sender, RoutedEventArgs e)
        {
            ChildWindow childWindow = new ChildWindow();

            childWindow.Title = "Copyright";
            childWindow.Content = "Copyright © " + DateTime.Now.Year.ToString() + " DalveRio, Inc. the developers of Crosswalk ";
            childWindow.Show();
        }

        private void HyperlinkButtonTOS_Click(object sender, RoutedEventArgs e)
        {
            InstallRecord.ShowNotice();
        }

        private void HyperlinkButton_Click_3(object sender, RoutedEventArgs e)
        {
            LeagueTableDialog up = new LeagueTableDialog();
            up.Show();
        }

        private void HyperlinkButton_Options(object sender, RoutedEventArgs e)
        {
                SettingsWindow option = new SettingsWindow();
                option.Show();
        }

        private void HyperlinkButton_Account(object sender, RoutedEventArgs e)
        {

            // IsFirstRun is set true only by a successful automatic sign-in, which decides between
            // the logout and account dialogs.
            if (InstallRecord.IsFirstRun == true)
            {
                LogoutDialog logoutDialog = new LogoutDialog();
                logoutDialog.Show();
            }
            else
            {
                AccountDialog login = new AccountDialog();
                login.Show();
            }
        }

        private void elNetworkStatus_MouseEnter(object sender, MouseEventArgs e)
        {
            Ellipse indicator = (Ellipse)sender;
            ToolTip toolTip = (ToolTip)ToolTipService.GetToolTip(indicator);
            // The tooltip reads the color set by the network check: green, transparent, or
            // anything else, such as the yellow set on failure.
            if (((SolidColorBrush)NetworkStatusIndicator.Fill).Color == Colors.Green)
            {
                toolTip.Content = "Connected to the DalveRio Server";

            }
            else if (((SolidColorBrush)NetworkStatusIndicator.Fill).Color == Colors.Transparent)
            {
                toolTip.Content = "Connecting to DalveRio";

            }
            else
            {
                toolTip.Content = "Attemting to connect to the DalveRio Server";
            }

        }
        #endregion
    }
}
