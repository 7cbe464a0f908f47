/*
 * Code-behind for a welcome page that only loads its markup content when constructed; navigating
 * to it runs no extra work.
 */
#region [ Namespaces ]
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
#endregion

namespace App
{
	public sealed partial class WelcomePage : Page
	{
		#region [ Event Handlers ]

		/// <summary>
		/// Constructor 
		/// </summary>
		public WelcomePage()
		{
			// Builds the elements declared in the page's markup, so they exist only after this
			// call returns.
			InitializeComponent();
		}
		protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
		{
			
		}
		#endregion
	}
}
