using System;
using System.Linq;
using System.Net.Sockets;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Input;

namespace App
{
    public sealed partial class GamePage2 : Page
    {
        /// <summary>
        /// Cached handlers for a dropped connection: the alert, then the way home.
        /// </summary>
        private Action idleAction, resetAction;

        /// <summary>
        /// Cached predicates and selectors of OnBtnClickPlay's follow-suit check.
        /// </summary>
        private Func<ValueCapture, bool> activeTokenPredicate, idleTokenPredicate;

        private Func<ValueCapture, Rank> activeLaneSelector, getCategorySelector;

        /// <summary>
        /// Records the end of a network game in the player's statistics, as the single-player
        /// page does when its game ends: the points of the outcome are added and the statistics
        /// are saved.
        /// </summary>
        private void HandleSeatEvent(int points)
        {
            ConfigStore.Score += points;
            ConfigStore.SaveWithDefaults(false);
        }

        /// <summary>
        /// The seat's button carries the name of the player at that seat, found in the message
        /// by the seat's index.
        /// </summary>
        private void ApplySeat(string seat, DelimitedString message)
        {
            GetButtonFor(seat).Tag = message.GetSubPart(GetSeatIndex(seat) + 1, 0);
        }

        /// <summary>
        /// The seat's place in the cycle of seats that NextChoice defines, counted from the first
        /// seat.
        /// </summary>
        private int GetSeatIndex(string seat)
        {
            return CountStepsBetween(ResourceStrings.ReadString(3082), seat);
        }

        /// <summary>
        /// Checks the card just played, the last one given, against the hand, as the
        /// single-player page's PlayCue does: when no card left in the deck follows its suit, the
        /// suit is marked as enabled. Returns how many cards still follow it.
        /// </summary>
        private string CheckMove(Deck deck, int outcome, ValueCapture first, ValueCapture second, ValueCapture third, ValueCapture fourth)
        {
            ValueCapture played = fourth ?? third ?? second ?? first;
            if (CardUtilities.IsJoker(played))
            {
                return "";
            }

            int following = deck.GetCards().Count(m => m.Matches(played));
            if (following == 0)
            {
                deck.SetSuitEnabled(played.GetTarget());
            }
            return following.ToString();
        }

        /// <summary>
        /// A low card, counted as GamePage counts them before it offers a reshuffle.
        /// </summary>
        private static bool IsOpponentCell(ValueCapture item)
        {
            if (item.GetInitialValue() != Constants.GetInt(8558) && item.GetInitialValue() != Constants.GetInt(8562))
            {
                return item.GetInitialValue() == Constants.GetInt(8566);
            }
            return Constants.GetInt(8570) != 0;
        }

        private void OnMouseEnter(object sender, MouseEventArgs e)
        {
            Button btn = (Button)sender;
            btn.Cursor = Cursors.Hand;
            // Raises the button on hover, as GamePage does.
            btn.Margin = new Thickness(btn.Margin.Left, btn.Margin.Top - Constants.GetDouble(8218), btn.Margin.Right, btn.Margin.Bottom);
        }

        private void OnMouseLeave(object sender, MouseEventArgs e)
        {
            Button btn = (Button)sender;
            btn.Cursor = null;
            btn.Margin = new Thickness(btn.Margin.Left, btn.Margin.Top + Constants.GetDouble(8226), btn.Margin.Right, btn.Margin.Bottom);
        }

        /// <summary>
        /// Lifts a card of the hand 50 pixels while the mouse is over it, as GamePage3 does.
        /// </summary>
        private void OnMouseEnterPlay(object sender, MouseEventArgs e)
        {
            Button hoveredButton = (Button)sender;
            hoveredButton.Cursor = Cursors.Hand;
            if (hoveredButton.Margin.Top == 534 || hoveredButton.Margin.Top == 584)
            {
                hoveredButton.Margin = new Thickness(hoveredButton.Margin.Left, hoveredButton.Margin.Top - 50, hoveredButton.Margin.Right, hoveredButton.Margin.Bottom);
            }
        }

        private void OnMouseLeavePlay(object sender, MouseEventArgs e)
        {
            Button hoveredButton = (Button)sender;
            hoveredButton.Cursor = null;
            if (hoveredButton.Margin.Top == 484 || hoveredButton.Margin.Top == 534)
            {
                hoveredButton.Margin = new Thickness(hoveredButton.Margin.Left, hoveredButton.Margin.Top + 50, hoveredButton.Margin.Right, hoveredButton.Margin.Bottom);
            }
        }

        /// <summary>
        /// While the table waits for its seats, it is drawn again from the last state message.
        /// </summary>
        private void timerUpdate_Tick(object sender, EventArgs e)
        {
            ApplyState();
        }

        /// <summary>
        /// While the lobby is open, it is drawn again from the last room list.
        /// </summary>
        private void timerBegin_Tick(object sender, EventArgs e)
        {
            ApplyState();
        }

        private void ShowSocketError(SocketAsyncEventArgs e)
        {
            ConnectContext context = new ConnectContext();
            context.SocketEventArgs = e;
            context.ShowSocketError();
        }

        /// <summary>
        /// Tells the player that the server closed the connection.
        /// </summary>
        private void ShowAlert()
        {
            HtmlPage.Window.Alert("The connection to the server was lost.");
        }

        /// <summary>
        /// Goes back to the home page, the one the shell's Home link opens.
        /// </summary>
        private void NavigateHome()
        {
            NavigationService.Navigate(new Uri("/Stuffies", UriKind.Relative));
        }
    }
}
