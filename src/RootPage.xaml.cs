/*
 * Builds a Silverlight login page: the constructor loads the page's XAML, binds its named
 * elements, records a host phase and stops any running refresh timer. The button handlers then
 * either reset streak and settings values and navigate, open a browser window, or navigate
 * elsewhere. Element names, URIs and numbers all come from ResourceStrings and Constants lookups.
 */
#pragma warning disable 1591

namespace App {
    
    
    public sealed class LoginPage : System.Windows.Controls.Page {
        
        internal System.Windows.Controls.Page RootPage;
        
        internal System.Windows.Controls.Grid LayoutGrid;
        
        internal System.Windows.Controls.Button LoginGuestButton;
        
        internal System.Windows.Shapes.Rectangle BackgroundRectangle;
        
        internal System.Windows.Controls.Label TitleLabel;
        
        internal System.Windows.Controls.HyperlinkButton ExternalLink;
        
        internal System.Windows.Controls.TextBlock StatusText;
        
        internal System.Windows.Controls.TextBlock MessageText;
        
        internal System.Windows.Controls.TextBlock FooterText;
        
        internal System.Windows.Controls.Button MultiPlayerButton;
        
        internal System.Windows.Controls.TextBlock VersionText;
        
        internal System.Windows.Controls.TextBlock CopyrightText;
        
        internal System.Windows.Controls.TextBlock NoticeText;
        
        internal System.Windows.Controls.Image LogoImage;
        
        private bool _contentLoaded;
        public int DisplayMode;

		
		public LoginPage() {

	InitializeComponent();
			InstallRecord.Host = (Phase)Constants.GetValue(9278);
            // The timer is a shared static, so it may still be running from an earlier page; a
            // null timer is skipped.
            if((CardUtilities.RefreshTimer != null)) {
                CardUtilities.RefreshTimer.Stop();
            }
		}
		
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public void InitializeComponent() {
			if (_contentLoaded) {
				return;
			}
			_contentLoaded = Constants.GetValue(9230) != 0;
			System.Windows.Application.LoadComponent(this, new System.Uri(ResourceStrings.ReadString(18258), ((System.UriKind)(Constants.GetValue(9234)))));
			RootPage = ((System.Windows.Controls.Page)(this.FindName(ResourceStrings.ReadString(18339))));
			LayoutGrid = ((System.Windows.Controls.Grid)(this.FindName(ResourceStrings.ReadString(88))));
			LoginGuestButton = ((System.Windows.Controls.Button)(this.FindName(ResourceStrings.ReadString(18348))));
			BackgroundRectangle = ((System.Windows.Shapes.Rectangle)(this.FindName(ResourceStrings.ReadString(17439))));
			TitleLabel = ((System.Windows.Controls.Label)(this.FindName(ResourceStrings.ReadString(2013))));
			ExternalLink = ((System.Windows.Controls.HyperlinkButton)(this.FindName(ResourceStrings.ReadString(18375))));
			StatusText = ((System.Windows.Controls.TextBlock)(this.FindName(ResourceStrings.ReadString(18408))));
			MessageText = ((System.Windows.Controls.TextBlock)(this.FindName(ResourceStrings.ReadString(18429))));
			FooterText = ((System.Windows.Controls.TextBlock)(this.FindName(ResourceStrings.ReadString(18450))));
			MultiPlayerButton = ((System.Windows.Controls.Button)(this.FindName(ResourceStrings.ReadString(18471))));
			VersionText = ((System.Windows.Controls.TextBlock)(this.FindName(ResourceStrings.ReadString(12421))));
			CopyrightText = ((System.Windows.Controls.TextBlock)(this.FindName(ResourceStrings.ReadString(18500))));
			NoticeText = ((System.Windows.Controls.TextBlock)(this.FindName(ResourceStrings.ReadString(18521))));
			LogoImage = ((System.Windows.Controls.Image)(this.FindName(ResourceStrings.ReadString(18542))));
		}

		protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e) {
		}

		private void btnLoginGuest_Click(object sender, System.Windows.RoutedEventArgs e) {
			InstallRecord.Version = Constants.GetValue(9238);
			ConfigStore.WinStreak = Constants.GetValue(9242);
			ConfigStore.LossStreak = Constants.GetValue(9246);
			ConfigStore.Padding = Constants.GetValue(9250);
			ConfigStore.LastResult = Constants.GetValue(9254);
			SettingsStore.OptionSeven = Constants.GetValue(9258) != 0;
			SettingsStore.OptionEight = Constants.GetValue(9262) != 0;
			// Level is written only when the just-assigned OptionSeven is true; otherwise it keeps
			// its earlier value.
			if ((SettingsStore.OptionSeven)) {
				SettingsStore.Level = Constants.GetValue(9266);
			}
			this.NavigationService.Navigate(new System.Uri(ResourceStrings.ReadString(18555), ((System.UriKind)(Constants.GetValue(9270)))));
		}

		private void hyperlinkButton2_Click(object sender, System.Windows.RoutedEventArgs e) {
			System.Windows.Browser.HtmlWindow window;
			window = System.Windows.Browser.HtmlPage.Window;
			// The two extra strings are the target and feature arguments of HtmlWindow.Navigate.
			window.Navigate(new System.Uri(ResourceStrings.ReadString(18572)), ResourceStrings.ReadString(18631), ResourceStrings.ReadString(18644));
		}

		private void btnMultiPlayer_Click(object sender, System.Windows.RoutedEventArgs e) {
			// Relies on NavigationService, which is available only when the page is hosted in a
			// navigation frame.
			this.NavigationService.Navigate(new System.Uri(ResourceStrings.ReadString(18745), ((System.UriKind)(Constants.GetValue(9274)))));
		}
    }
}

#pragma warning restore 1591
