/*
 * Sets up a game page that creates its media sources, four board buttons, a loading bar and four
 * dispatcher timers in code, then opens a socket to a configured host. The connect starts from the
 * constructor, and one SocketAsyncEventArgs serves both the connect and, after a successful
 * connect, the receive, with its Completed handler swapped from OnSocketConnectCompleted to
 * OnSocketReceive. On a failed connect, the error display and the move home are queued on the
 * page's Dispatcher. The timers get their intervals and tick handlers here but are not started.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Net.Browser;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Windows.Browser;
using System.Net.Sockets;
using System.Windows.Threading;
using System.Text;
using System.ServiceModel.Description;
using System.Windows.Resources;
using System.Windows.Interop;
using System.Windows.Controls.Primitives;

namespace App
{
	///Used to display the game page
	public sealed partial class GamePage2 : Page
	{
		///Used for Events Socket connection setup
		///
		public DnsEndPoint RemoteEndPoint;

		///Used for Async calls from the Events
		///
		public SocketAsyncEventArgs ConnectArgs;

		///Socket
		///
		private Socket clientSocket;

		///Timers for updating, blinking, the clock and the start
		private static DispatcherTimer updateTimer, blinkTimer, timeTimer, beginTimer;

		///Toggle for blinking
		private bool isBlinking;

		private String statusText;

		/// <summary>
		/// Holds the count of Board's children taken in the constructor: the markup's children plus
		/// the five controls added in code.
		/// </summary>
		private int baseIndex;

		///Four buttons
		private Button secondChoiceButton, fallbackButton, firstChoiceButton, exitButton;

		private bool suppressConnectMessage;

		private int blinkCounter;

		private Rank expectedTag;

		private int pageIndex;

		private ValueCapture currentItem;

		private String lastMessage, lastStatus;

		private ValueCapture firstItem, secondItem, thirdItem, fourthItem;

		private int baseRow, columns;

		private bool isLocked;

		private int blinkCount, progressTicks, stepCount, totalSteps;

		private bool isFinished, isEnabled, isAutoAdvance;

		private bool isConnecting;

		/// <summary>
		/// Sized from a constant; its elements stay null until assigned.
		/// </summary>
		private Button[] buttons = new Button[Constants.GetInt32(6274)];

		private Image[] images = new Image[Constants.GetInt32(6278)];

		private Button cancelButton = new Button();

		private Image logoImage = new Image();

		private ProgressBar loadingBar = new ProgressBar();

		private ProgressDialog progressTracker = new ProgressDialog();

		private StreamBuffer loadState = new StreamBuffer();

		private Deck board = new Deck(Constants.GetInt32(6282));

		private int lastValue = Constants.GetInt32(6286);

		private ValueCapture currentCard = new ValueCapture(Constants.GetInt32(6290), (Rank)Constants.GetInt32(6294));

		/// <summary>
		/// Local clock time at construction, in 100-nanosecond ticks.
		/// </summary>
		private long startTicks = System.DateTime.Now.Ticks;

		private List<String> logLines = new List<String>();


		///Constructor
		///
		public GamePage2()
		{
			// Must run first: the named media elements and Board are null until the markup is
			// loaded.
			InitializeComponent();
			InstallRecord.Host = (Phase)Constants.GetInt32(6298);
			// Each media source comes from a resource string, with its UriKind read from a
			// constant.
			introVideo.Source = new Uri(ResourceStrings.ReadString(11634), (UriKind)Constants.GetInt32(6302));
			loopVideo.Source = new Uri(ResourceStrings.ReadString(11713), (UriKind)Constants.GetInt32(6306));
			outroVideo.Source = new Uri(ResourceStrings.ReadString(11796), (UriKind)Constants.GetInt32(6310));
			backgroundVideo.Source = new Uri(ResourceStrings.ReadString(11883), (UriKind)Constants.GetInt32(6314));
			introSound.Source = new Uri(ResourceStrings.ReadString(11988), (UriKind)Constants.GetInt32(6318));
			Player.Source = new Uri(ResourceStrings.ReadString(12073), (UriKind)Constants.GetInt32(6322));
			footerVideo.Source = new Uri(ResourceStrings.ReadString(12174), (UriKind)Constants.GetInt32(6326));

			// Each button is built in code and appended to Board, so it appears after the markup's
			// children in the child list.
			secondChoiceButton = new Button();
			secondChoiceButton.Width = Constants.GetDouble(6330);
			secondChoiceButton.Height = Constants.GetDouble(6338);
			secondChoiceButton.Margin = new Thickness(Constants.GetDouble(6346), Constants.GetDouble(6354), Constants.GetDouble(6362), Constants.GetDouble(6370));
			secondChoiceButton.Visibility = (Visibility)Constants.GetInt32(6378);
			this.Board.Children.Add(secondChoiceButton);

			fallbackButton = new Button();
			fallbackButton.Width = Constants.GetDouble(6382);
			fallbackButton.Height = Constants.GetDouble(6390);
			fallbackButton.Margin = new Thickness(Constants.GetDouble(6398), Constants.GetDouble(6406), Constants.GetDouble(6414), Constants.GetDouble(6422));
			fallbackButton.Visibility = (Visibility)Constants.GetInt32(6430);
			this.Board.Children.Add(fallbackButton);

			firstChoiceButton = new Button();
			firstChoiceButton.Width = Constants.GetDouble(6434);
			firstChoiceButton.Height = Constants.GetDouble(6442);
			firstChoiceButton.Margin = new Thickness(Constants.GetDouble(6450), Constants.GetDouble(6458), Constants.GetDouble(6466), Constants.GetDouble(6474));
			firstChoiceButton.Visibility = (Visibility)Constants.GetInt32(6482);
			this.Board.Children.Add(firstChoiceButton);

			exitButton = new Button();
			exitButton.Width = Constants.GetDouble(6486);
			exitButton.Height = Constants.GetDouble(6494);
			exitButton.Margin = new Thickness(Constants.GetDouble(6502), Constants.GetDouble(6510), Constants.GetDouble(6518), Constants.GetDouble(6526));
			exitButton.Visibility = (Visibility)Constants.GetInt32(6534);
			this.Board.Children.Add(exitButton);

			InstallRecord.Verify();

			loadingBar.Height = Constants.GetDouble(6538);
			loadingBar.Width = Constants.GetDouble(6546);
			loadingBar.Visibility = (Visibility)Constants.GetInt32(6554);
			this.Board.Children.Add(loadingBar);

			// The timers are static, so every new page replaces them; earlier timers keep their
			// handlers on the old page.
			updateTimer = new DispatcherTimer();
			updateTimer.Tick += new EventHandler(timerUpdate_Tick);
			// The three-argument TimeSpan is hours, minutes and seconds.
			updateTimer.Interval = new TimeSpan(Constants.GetInt32(6558), Constants.GetInt32(6562), Constants.GetInt32(6566));

			blinkTimer = new DispatcherTimer();
			blinkTimer.Tick += new EventHandler(dispatcherTimerBlink_Tick);
			// The five-argument TimeSpan is days, hours, minutes, seconds and milliseconds.
			blinkTimer.Interval = new TimeSpan(Constants.GetInt32(6570), Constants.GetInt32(6574), Constants.GetInt32(6578), Constants.GetInt32(6582), Constants.GetInt32(6586));

			timeTimer = new DispatcherTimer();
			timeTimer.Tick += new EventHandler(dispatcherTimerTime_Tick);
			timeTimer.Interval = new TimeSpan(Constants.GetInt32(6590), Constants.GetInt32(6594), Constants.GetInt32(6598));

			beginTimer = new DispatcherTimer();
			beginTimer.Tick += new EventHandler(timerBegin_Tick);
			beginTimer.Interval = new TimeSpan(Constants.GetInt32(6602), Constants.GetInt32(6606), Constants.GetInt32(6610));

			//Socket connections set up
			String host = ResourceStrings.ReadString(12265);
			// Host and port come from a resource string and a constant.
			RemoteEndPoint = new DnsEndPoint(host, Constants.GetInt32(6614));
			clientSocket = new Socket((AddressFamily)Constants.GetInt32(6618), (SocketType)Constants.GetInt32(6622), (ProtocolType)Constants.GetInt32(6626));
			// Taken after the four buttons and the loading bar have been added, so those five are
			// counted.
			baseIndex = Board.Children.Count;

			ConnectArgs = new SocketAsyncEventArgs();
			byte[] data1 = new byte[Constants.GetInt32(6630)];
			// The bytes are the UTF-16 encoding of a resource string; the buffer spans the whole
			// array from the constant offset.
			data1 = Encoding.Unicode.GetBytes(ResourceStrings.ReadString(12296));
			ConnectArgs.SetBuffer(data1, Constants.GetInt32(6634), data1.Length);
			// OnSocketConnectCompleted reads the socket back from UserToken rather than from a
			// field.
			ConnectArgs.UserToken = clientSocket;
			ConnectArgs.RemoteEndPoint = RemoteEndPoint;
			ConnectArgs.Completed += new EventHandler<SocketAsyncEventArgs>(OnSocketConnectCompleted);
			// The connect normally runs asynchronously, so the constructor returns before the
			// outcome is known. The outcome arrives in OnSocketConnectCompleted, called here when
			// the connect completes at once and raises no Completed event.
			if (!clientSocket.ConnectAsync(ConnectArgs)) OnSocketConnectCompleted(clientSocket, ConnectArgs);
		}

		///Starts receiving once connected, otherwise reports the error and goes home
		///
		///<param name="sender"></param>
		///<param name="e"></param>
		private void OnSocketConnectCompleted(object sender, SocketAsyncEventArgs e)
		{
			// Any result other than Success, such as a refused or timed-out connect, takes the
			// error branch.
			if (e.SocketError == SocketError.Success)
			{
				byte[] receiveData = new byte[Constants.GetInt32(688)];
				//Builds new eventArgs to receive data
				e.SetBuffer(receiveData, Constants.GetInt32(692), receiveData.Length);
				// Removing a new delegate works because delegates with the same target and method
				// are equal; without the swap, receive completions would come back into this
				// connect handler.
				e.Completed -= new EventHandler<SocketAsyncEventArgs>(OnSocketConnectCompleted);
				e.Completed += new EventHandler<SocketAsyncEventArgs>(OnSocketReceive);

				Socket s = (Socket)(e.UserToken);
				bool willRaiseCompleted = s.ReceiveAsync(e);
				// A receive that completes at once raises no Completed event, so it is handled here.
				if (!willRaiseCompleted) OnSocketReceive(s, e);
			}
			else
			{
				// Completed may be raised off the UI thread, so UI work is queued on the
				// Dispatcher; the error display is queued before the navigation and runs first.
				this.Dispatcher.BeginInvoke(delegate()
				{ ShowSocketError(e); });

				this.Dispatcher.BeginInvoke(NavigateHome);
			}
		}
	}
}
