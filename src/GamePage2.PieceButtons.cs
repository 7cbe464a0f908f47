/*
 * Handles a click on a piece button. The button is disabled, its Tag gives a card number, and the
 * card fetched from board is checked against rules chosen by blinkCounter (1 to 4). Modes 1 and 3
 * settle the turn on one pick, while modes 2 and 4 need two picks, counting them in pageIndex and
 * holding the first in currentItem. A rejected pick shows a two-string message and returns. An
 * accepted final pick stops Player and timeTimer, sends a message naming the chosen card or cards,
 * and shows progressTracker with ProgressDialog.IsShown set.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Linq;

namespace App
{
    public sealed partial class GamePage2 : Page
    {
        /// <summary>
        /// A blinkCounter value outside 1 to 4 leaves the click with no effect beyond disabling the
        /// button.
        /// </summary>
        private void OnBtnClickWin(object sender, System.Windows.RoutedEventArgs e)
        {
            // The context is filled with the page and the picked card before its MatchesItem and
            // MatchesItemFallback methods are used as filters below.
            ClickContext context = new ClickContext();
            context.OwnerPage = this;

            Button btn = (Button)sender;
            // The button is disabled before any rule check, so it is off whether or not the pick
            // is accepted.
            btn.IsEnabled = (false);

            // Tag must hold the card number as integer text, because int.Parse throws on anything
            // else.
            int numFigure = int.Parse(btn.Tag.ToString());

            context.TargetItem = board.GetCard(numFigure);

            if (blinkCounter == 1)
            {
                var figuresInOnePlace = board.GetCards(true).Where(context.MatchesItem);

                // Only exactly two matches restrict the pick. For example, with two matches and a
                // non-joker target the message is shown and nothing else happens. With zero, one
                // or three matches the pick goes straight through.
                if (figuresInOnePlace.Count() == 2)
                {
                    if (!CardUtilities.IsJoker(context.TargetItem))
                    {
                        CardUtilities.ShowNextMessage(ResourceStrings.ReadString(9328), ResourceStrings.ReadString(9371));
                        return;
                    }
                }

                // The timer and player are stopped before the message is sent, and this block runs
                // only for an accepted pick.
                Player.Stop();
                timeTimer.Stop();

                // The message is string 9505 followed by the picked card's name.
                SendMessage(string.Concat(ResourceStrings.ReadString(9505), CardUtilities.CardName(context.TargetItem)));

                progressTracker.StatusText.Text = ResourceStrings.ReadString(9534);
                progressTracker.Show();

                ProgressDialog.IsShown = (true);
            }
            else if (blinkCounter == 2)
            {
                var figuresInOnePlace = board.GetCards(false).Where(context.MatchesItemFallback);
                if (figuresInOnePlace.Count() == 2)
                {
                    if (!CardUtilities.IsJoker(context.TargetItem))
                    {
                        CardUtilities.ShowNextMessage(ResourceStrings.ReadString(9649), ResourceStrings.ReadString(9371));
                        return;
                    }
                }

                // pageIndex counts picks in this mode and is not reset in this handler.
                pageIndex += 1;
                // The first pick is remembered and marked dealt on the board so it can be named
                // again after the second pick.
                if (pageIndex == 1)
                {
                    currentItem = context.TargetItem;
                    board.MarkDealt(context.TargetItem);
                }

                // This status text replacement runs on every pick in this mode, the second
                // included.
                StatusText.Text = StatusText.Text.Replace(ResourceStrings.ReadString(9694), ResourceStrings.ReadString(9711));

                if (pageIndex == 2)
                {
                    Player.Stop();
                    timeTimer.Stop();

                    // Both names go out in pick order, joined by string 6638.
                    SendMessage(string.Concat(ResourceStrings.ReadString(9505), CardUtilities.CardName(currentItem), ResourceStrings.ReadString(6638), CardUtilities.CardName(context.TargetItem)));

                    progressTracker.StatusText.Text = ResourceStrings.ReadString(9534);
                    progressTracker.Show();

                    ProgressDialog.IsShown = (true);
                }
            } 
            else if (blinkCounter == 3)
            {
                // When any card matches MatchesTagOrCode, the pick is judged only by its target
                // against expectedTag, and the second check below is skipped.
                var figs = board.GetCards(true).Where(MatchesTagOrCode);
                if (figs.Count() != 0)
                {
                    if (context.TargetItem.GetTarget() != expectedTag)
                    {
                        CardUtilities.ShowNextMessage(ResourceStrings.ReadString(9738), ResourceStrings.ReadString(9783));
                        return;
                    }

                    Player.Stop();
                    timeTimer.Stop();

                    SendMessage(string.Concat(ResourceStrings.ReadString(9505), CardUtilities.CardName(context.TargetItem)));

                    progressTracker.StatusText.Text = ResourceStrings.ReadString(9534);
                    progressTracker.Show();

                    ProgressDialog.IsShown = (true);
                    return;
                }

                // Otherwise the pick must share its initial value with the last card after
                // ordering by GetItemKind. Last() throws if no card matches MatchesBlankCode.
                var moves = board.GetCards(true).Where(MatchesBlankCode).OrderBy(GetItemKind);
                if (context.TargetItem.GetInitialValue() != moves.Last().GetInitialValue())
                {
                    CardUtilities.ShowNextMessage(ResourceStrings.ReadString(9738), ResourceStrings.ReadString(9866));
                    return;
                }

                Player.Stop();
                timeTimer.Stop();

                SendMessage(string.Concat(ResourceStrings.ReadString(9505), CardUtilities.CardName(context.TargetItem)));

                progressTracker.StatusText.Text = ResourceStrings.ReadString(9534);
                progressTracker.Show();

                ProgressDialog.IsShown = (true);
            }
            else if (blinkCounter == 4)
            {
                // pageIndex 0 means this is the first of two picks. It is checked like mode 3, but
                // against GetCards(false) and different filters, and on success it only records
                // the card.
                if(pageIndex == 0)
                {
                    var figs = board.GetCards(false).Where(MatchesTagOrCode);
                    if (figs.Count() != 0)
                    {
                        if (context.TargetItem.GetTarget() != expectedTag)
                        {
                            CardUtilities.ShowNextMessage(ResourceStrings.ReadString(10002), ResourceStrings.ReadString(9783));
                            return;
                        }

                        // The turn does not end here: the first card is kept and the handler waits
                        // for the second click.
                        currentItem = context.TargetItem;
                        pageIndex += 1;

                        StatusText.Text = StatusText.Text.Replace(ResourceStrings.ReadString(9694), ResourceStrings.ReadString(9711));
                        return;
                    }

                    // The same rule of matching the last card's initial value applies here,
                    // ordered by GetItemCode. Last() throws if nothing matches.
                    var moves = board.GetCards(false).Where(MatchesBlankCodeChecked).OrderBy(GetItemCode);
                    if (context.TargetItem.GetInitialValue() != moves.Last().GetInitialValue())
                    {
                        CardUtilities.ShowNextMessage(ResourceStrings.ReadString(10002), ResourceStrings.ReadString(9866));
                        return;
                    }

                    currentItem = context.TargetItem;
                    pageIndex += 1;

                    StatusText.Text = StatusText.Text.Replace(ResourceStrings.ReadString(9694), ResourceStrings.ReadString(9711));
                    return;
                }

                // The second pick uses MatchesTagAndCode, which differs from the MatchesTagOrCode
                // filter used for the first pick.
                var figsToStrike = board.GetCards(false).Where(MatchesTagAndCode);
                if (figsToStrike.Count() != 0)
                {
                    if (context.TargetItem.GetTarget() != expectedTag)
                    {
                        CardUtilities.ShowNextMessage(ResourceStrings.ReadString(10002), ResourceStrings.ReadString(9783));
                        return;
                    }

                    Player.Stop();
                    timeTimer.Stop();

                    SendMessage(string.Concat(ResourceStrings.ReadString(9505), CardUtilities.CardName(currentItem), ResourceStrings.ReadString(6638), CardUtilities.CardName(context.TargetItem)));
                    progressTracker.StatusText.Text = ResourceStrings.ReadString(9534);
                    progressTracker.Show();
                    ProgressDialog.IsShown = (true);
                    return;
                }

                // With no tag-and-code matches, the pick must equal the last card's initial value
                // after ordering by GetItemCodeOnly. An empty set makes Last() throw.
                var movesToStrike = board.GetCards(false).Where(MatchesCodeOrBlank).OrderBy(GetItemCodeOnly);
                if (context.TargetItem.GetInitialValue() != movesToStrike.Last().GetInitialValue())
                {
                    CardUtilities.ShowNextMessage(ResourceStrings.ReadString(10002), ResourceStrings.ReadString(9866));
                    return;
                }

                Player.Stop();
                timeTimer.Stop();

                // The message names the stored first card, then this pick.
                SendMessage(string.Concat(ResourceStrings.ReadString(9505), CardUtilities.CardName(currentItem), ResourceStrings.ReadString(6638), CardUtilities.CardName(context.TargetItem)));
                progressTracker.StatusText.Text = ResourceStrings.ReadString(9534);
                progressTracker.Show();
                ProgressDialog.IsShown = (true);
            }
        }
    }
}
