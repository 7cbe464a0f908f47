/*
 * Gives GamePage2 small predicate and selector helpers over ValueCapture items, built on
 * CardUtilities.IsJoker and CardsEqual, plus context objects for socket callbacks. ReceiveContext
 * feeds received text into the page's loadState, which offers the same Append, HasCompleteMessage
 * and ExtractMessage calls as StreamBuffer, and applies each complete message through ApplyState.
 * StreamBuffer cuts frames out of text that arrives in pieces. ValueTable maps string keys to
 * integers, and ProgressDialog animates a progress bar on a timer while it is open.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;

namespace App
{
    public sealed partial class GamePage2 : Page
    {
        /// <summary>
        /// Keeps every item that IsJoker rejects. MatchesBlankState applies the same test, and
        /// IsBlank and MatchesBlankCodeChecked return the opposite.
        /// </summary>
        private static bool MatchesBlankCode(ValueCapture e) { return !CardUtilities.IsJoker(e); }
        /// <summary>
        /// GetItemKind, GetItemCode, GetItemCodeOnly and GetItemKindOnly all return
        /// GetInitialValue. GetItemTag, GetItemOwner and GetItemOwnerOnly all return GetTarget.
        /// </summary>
        private static int GetItemKind(ValueCapture e) { return e.GetInitialValue(); }
        /// <summary>
        /// Jokers always match. Other items match only when their target equals expectedTag, read
        /// from the page at call time.
        /// </summary>
        private bool MatchesTagOrCode(ValueCapture e) { if (!CardUtilities.IsJoker(e)) { return e.GetTarget() == this.expectedTag; } else return true; }
        private static bool MatchesBlankCodeChecked(ValueCapture e) { return CardUtilities.IsJoker(e); }
        private static int GetItemCode(ValueCapture e) { return e.GetInitialValue(); }
        /// <summary>
        /// Returns false only for a non-joker whose target equals expectedTag and which CardsEqual
        /// reports as equal to currentItem. Jokers and items with any other target return true.
        /// </summary>
        private bool MatchesTagAndCode(ValueCapture e) { if (!CardUtilities.IsJoker(e)) { if (e.GetTarget() == this.expectedTag) { return !CardUtilities.CardsEqual(e, currentItem); } } return true; }
        /// <summary>
        /// Jokers always match. Other items match only when CardsEqual reports them equal to
        /// currentItem.
        /// </summary>
        private bool MatchesCodeOrBlank(ValueCapture e) { if (!CardUtilities.IsJoker(e)) { return CardUtilities.CardsEqual(e, currentItem); } return true; }
        private static int GetItemCodeOnly(ValueCapture e) { return e.GetInitialValue(); }
        private static Rank GetItemTag(ValueCapture e) { return e.GetTarget(); }
        private static int GetItemKindOnly(ValueCapture e) { return e.GetInitialValue(); }
        private static bool MatchesBlankState(ValueCapture e) { return !CardUtilities.IsJoker(e); }
        private static Rank GetItemOwner(ValueCapture e) { return e.GetTarget(); }
        private static bool IsBlank(ValueCapture e) { return CardUtilities.IsJoker(e); }
        private static Rank GetItemOwnerOnly(ValueCapture e) { return e.GetTarget(); }
        /// <summary>
        /// Holds the socket event args so the error can be reported later from this object.
        /// </summary>
        private sealed class ConnectContext
        {
            public SocketAsyncEventArgs SocketEventArgs;
            public ConnectContext() { }
            /// <summary>
            /// SocketEventArgs must be set before this is called. The alert shows a resource string
            /// followed by the name of the SocketError value.
            /// </summary>
            public void ShowSocketError() { HtmlPage.Window.Alert(ResourceStrings.ReadString(24141) + SocketEventArgs.SocketError.ToString());
            }
        }
        private sealed class ReceiveContext
        {
            public string Payload;
            public GamePage2 OwnerPage;
            public ReceiveContext() { }
            /// <summary>
            /// OwnerPage and Payload must be set first. A payload holding several frames applies
            /// each one in order. A trailing partial frame stays buffered until later text
            /// completes it.
            /// </summary>
            public void Pump()
            {
                this.OwnerPage.loadState.Append(Payload);
                while (this.OwnerPage.loadState.HasCompleteMessage())
                {
                    this.OwnerPage.statusText = this.OwnerPage.loadState.ExtractMessage();
                    this.OwnerPage.ApplyState();
                }
            }
        }
        private sealed class ClickContext
        {
            public ValueCapture TargetItem;
            public GamePage2 OwnerPage;
            public ClickContext() { }
            /// <summary>
            /// Unlike the page-level predicates, jokers never match here. A non-joker matches when
            /// its target equals TargetItem's target. MatchesItemFallback runs the identical test.
            /// </summary>
            public bool MatchesItem(ValueCapture e) { if (!CardUtilities.IsJoker(e)) { return e.GetTarget() == TargetItem.GetTarget(); } return false; }
            public bool MatchesItemFallback(ValueCapture e) { if (!CardUtilities.IsJoker(e)) { return e.GetTarget() == TargetItem.GetTarget(); } return false; }
        }
        private sealed class ItemFilter
        {
            public ValueCapture FilterItem;
            public ItemFilter() { }
            /// <summary>
            /// Same rule as ClickContext.MatchesItem, compared against FilterItem.
            /// </summary>
            public bool Matches(ValueCapture e) { if (!CardUtilities.IsJoker(e)) { return e.GetTarget() == FilterItem.GetTarget(); } return false; }
        }
    }
    /// <summary>
    /// Accumulates incoming text and removes complete frames, each marked by a '|' and a later '/'.
    /// </summary>
    internal sealed class StreamBuffer
    {
        private string buffer = "";
        public StreamBuffer() { }
        public bool HasCompleteMessage()
        {
            // The search for '|' starts at index 2, so a '|' in the first two characters never
            // opens a frame. A buffer shorter than that holds no frame yet.
            int start = this.buffer.Length < 2 ? -1 : this.buffer.IndexOf('|', 2);
            int end = -1;
            // The length check keeps the start index for '/' inside the buffer. A message is
            // complete only when both '|' and a later '/' exist, and the two characters after the
            // '/' have arrived.
            if (this.buffer.Length > start + 2) end = this.buffer.IndexOf('/', start + 2);
            if (start == -1 || end == -1 || this.buffer.Length < end + 3) return false;
            else return true;
        }
        public void Append(string text)
        {
            this.buffer += text;
        }
        /// <summary>
        /// Call only after HasCompleteMessage returns true. This repeats the same two searches
        /// without checking either one for -1.
        /// </summary>
        public string ExtractMessage()
        {
            int start = this.buffer.IndexOf('|', 2);
            int end = this.buffer.IndexOf('/', start + 2);
            // The frame runs from the '|' through two characters past the '/'. With '|' at 5 and
            // '/' at 12 it is 10 characters (positions 5 to 14), and the returned text is
            // positions 8 to 13. Only this frame is removed from the buffer, so an identical frame
            // after it is applied in its turn.
            string message = this.buffer.Substring(start, end - start + 3);
            this.buffer = this.buffer.Remove(start, message.Length);
            // Drops the '|' and the two characters after it, plus the frame's last character. A
            // complete frame is at least 5 characters long, so at least one character is returned.
            message = message.Substring(3, message.Length - 4);
            return message;
        }
    }
    /// <summary>
    /// Keeps keys and values in two parallel lists and looks keys up with a linear, case-sensitive
    /// search.
    /// </summary>
    internal sealed class ValueTable
    {
        private List<int> values = new List<int>();
        private List<string> keys = new List<string>();
        public ValueTable() { }
        /// <summary>
        /// Duplicates are not checked. Lookups stop at the first matching key, so a later
        /// duplicate's value is never read or updated.
        /// </summary>
        public void Put(string key, int value)
        {
            values.Add(value);
            keys.Add(key);
        }
        /// <summary>
        /// Zeroes every value but keeps all keys.
        /// </summary>
        public void ResetValues()
        {
            for (int i = 0; i < values.Count; i++) values[i] = 0;
        }
        /// <summary>
        /// An unknown key is ignored, and no entry is added.
        /// </summary>
        public void SetValue(string key, int value)
        {
            for (int i = 0; i < keys.Count; i++)
            {
                if (keys[i].Equals(key))
                {
                    values[i] = value;
                    return;
                }
            }
        }
        /// <summary>
        /// A missing key returns 0, the same as a stored 0.
        /// </summary>
        public int GetValue(string key)
        {
            int value = 0;
            for (int i = 0; i < keys.Count; i++)
            {
                if (keys[i].Equals(key))
                {
                    value = values[i];
                    break;
                }
            }
            return value;
        }
    }
    public sealed class ProgressDialog : ChildWindow
    {
        /// <summary>
        /// Static, so one flag covers all instances. Constructing a dialog sets it, and closing any
        /// dialog clears it.
        /// </summary>
        public static bool IsShown;
        static int animationStep = 0;
        /// <summary>
        /// Each construction replaces this shared timer. OnOpened and OnClosed on any instance
        /// therefore start and stop the most recently created timer.
        /// </summary>
        private static System.Windows.Threading.DispatcherTimer updateTimer;
        internal Grid RootGrid;
        internal ProgressBar LoadProgress;
        internal TextBlock StatusText;
        private bool _contentLoaded;
        public ProgressDialog()
        {
            this.InitializeComponent();
            ProgressDialog.IsShown = true;
            ProgressDialog.updateTimer = new System.Windows.Threading.DispatcherTimer();
            ProgressDialog.updateTimer.Tick += new EventHandler(this.timerUpdate_Tick);
            ProgressDialog.updateTimer.Interval = new TimeSpan(0, 0, 3);
        }
        private void OKButton_Click(object sender, RoutedEventArgs e) { this.DialogResult = true; }
        private void CancelButton_Click(object sender, RoutedEventArgs e) { this.DialogResult = false; }
        protected override void OnOpened()
        {
            base.OnOpened();
            // Starting at step 0 makes every opening begin with an empty bar.
            ProgressDialog.animationStep = 0;
            ProgressDialog.updateTimer.Start();
            ChildWindowLayout.ResetChildOffset(this);
        }
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            ChildWindowLayout.ResetChildOffset(this);
        }
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            ProgressDialog.updateTimer.Stop();
            ProgressDialog.IsShown = false;
            // Re-enables the application's root visual whenever a dialog closes.
            Application.Current.RootVisual.SetValue(Control.IsEnabledProperty, true);
        }
        /// <summary>
        /// Each 3-second tick sets the next bar value and flips the flow direction. Steps 0 through
        /// 4 show 0, 25, 50, 75 and 100, and the final branch shows 0 again and resets the step. A
        /// full cycle is six ticks (18 s) and shows 0 twice in a row.
        /// </summary>
        private void timerUpdate_Tick(object sender, EventArgs e)
        {
            if (ProgressDialog.animationStep == 0)
            {
                this.LoadProgress.FlowDirection = FlowDirection.RightToLeft;
                this.LoadProgress.Value = 0;
                ProgressDialog.animationStep += 1;
            }
            else if (ProgressDialog.animationStep == 1)
            {
                this.LoadProgress.FlowDirection = FlowDirection.LeftToRight;
                this.LoadProgress.Value = 25;
                ProgressDialog.animationStep += 1;
            }
            else if (ProgressDialog.animationStep == 2)
            {
                this.LoadProgress.FlowDirection = FlowDirection.RightToLeft;
                this.LoadProgress.Value = 50;
                ProgressDialog.animationStep += 1;
            }
            else if (ProgressDialog.animationStep == 3)
            {
                this.LoadProgress.FlowDirection = FlowDirection.LeftToRight;
                this.LoadProgress.Value = 75;
                ProgressDialog.animationStep += 1;
            }
            else if (ProgressDialog.animationStep == 4)
            {
                this.LoadProgress.FlowDirection = FlowDirection.RightToLeft;
                this.LoadProgress.Value = 100;
                // Step 6 matches no earlier test, so it falls to the final branch, as 5 would.
                ProgressDialog.animationStep += 2;
            }
            else
            {
                this.LoadProgress.FlowDirection = FlowDirection.LeftToRight;
                this.LoadProgress.Value = 0;
                ProgressDialog.animationStep = 0;
            }
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        public void InitializeComponent() { if (_contentLoaded) { return; } _contentLoaded = true; global::System.Windows.Application.LoadComponent(this, new global::System.Uri(ResourceStrings.ReadString(12311), global::System.UriKind.Relative));
        this.RootGrid = (global::System.Windows.Controls.Grid)this.FindName(ResourceStrings.ReadString(88));
        this.LoadProgress = (global::System.Windows.Controls.ProgressBar)this.FindName(ResourceStrings.ReadString(12396));
        this.StatusText = (global::System.Windows.Controls.TextBlock)this.FindName(ResourceStrings.ReadString(12421));
    }
    }
}
