/*
 * Handles a click on a card button during play. It checks the chosen card against the suit that
 * must be followed, then stops the sound and countdown, unhooks every card button, records and
 * places the card, scores it and sends a message built from the result. Two timer ticks share this
 * page's state. The blink tick steps from lastStatus by the ComputeTurns result over the four
 * stored cards and expectedTag, then toggles that button's visibility. The time tick drains
 * loadingBar, plays sounds at set tick counts and sets isFinished once progressTicks passes its
 * limit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Threading;

using System.Windows.Resources;

namespace App
{
    public sealed partial class GamePage2 : Page
    {
        /// <summary>
        /// プレイヤーで指定したところをを移動させるイベントハンドラ
        /// </summary>
        private void OnBtnClickPlay(object sender, RoutedEventArgs e)
        {
            // The sender and its Tag are cast directly, so this handler only works on a Button
            // whose Tag holds a ValueCapture; anything else throws.
            Button button = (Button)sender;

            ValueCapture nextItem = (ValueCapture)button.Tag;

            // expectedTag may be overwritten just below for the checks. This copy is restored on
            // both early returns and after scoring, so the override never outlives the click.
            Rank expectedTagBackUp = expectedTag;

            // When columns exceeds a configured limit and isLocked is false, expectedTag is
            // replaced for the rest of this click by a configured rank.
            if (columns > Constants.GetInt(5806))
            {
                if (!isLocked)
                {
                    expectedTag = (Rank)Constants.GetInt(5810);
                }
            }

            // A zero outcome skips the follow checks entirely; further down, outcome also selects
            // which stored cards are passed to CheckMove.
            int outcome = ResolveOutcome(lastStatus, lastMessage);

            if (outcome != 0)
            {
                // A joker can always be played; only non-joker cards are restricted by the checks
                // below.
                if (!CardUtilities.IsJoker(nextItem))
                {
                    // Takes the board's cards under a configured flag, keeps those
                    // MatchesBlankState accepts and maps each to GetItemOwner's rank, giving the
                    // ranks tested with Contains below.
                    ValueCapture[] activeCards = board.GetCards(Constants.GetInt(5814) != 0);
                    // The predicate and selector delegates are built on first use and cached in
                    // fields, so later clicks reuse them.
                    if (activeTokenPredicate == null)
                    {
                        activeTokenPredicate = new Func<ValueCapture, bool>(MatchesBlankState);
                    }
                    // Where and Select are deferred, so each Contains call on activeRanks re-runs
                    // the filter and mapping over activeCards.
                    IEnumerable<ValueCapture> matchedCards = activeCards.Where(activeTokenPredicate);
                    if (activeLaneSelector == null)
                    {
                        activeLaneSelector = new Func<ValueCapture, Rank>(GetItemOwner);
                    }
                    IEnumerable<Rank> activeRanks = matchedCards.Select(activeLaneSelector);

                    // With a joker as first card there is no first-card target to follow, so
                    // expectedTag is used instead. The click is refused when that rank is among
                    // activeRanks and the clicked card's target differs from it.
                    if (CardUtilities.IsJoker(firstItem))
                    {
                        if (activeRanks.Contains(expectedTag))
                        {
                            if (nextItem.GetTarget() != expectedTag)
                            {
                                CardUtilities.ShowNextMessage(ResourceStrings.ReadString(10049), String.Concat(
                                ResourceStrings.ReadString(10062),
                                CardUtilities.SuitName(expectedTag),
                                ResourceStrings.ReadString(3881)));
                                expectedTag = expectedTagBackUp;

                                // 移動できない警告
                                return;
                            }
                        }
                    }

                    // Otherwise the first card's target must be followed: a clicked card of
                    // another target is refused whenever that target appears in activeRanks.
                    if (!CardUtilities.IsJoker(firstItem))
                    {
                        if (activeRanks.Contains(firstItem.GetTarget()))
                        {
                            if (nextItem.GetTarget() != firstItem.GetTarget())
                            {
                                // This second scan uses another configured flag, IsBlank and
                                // GetItemOwnerOnly. It only decides which of two warning texts
                                // appears; the move is refused either way.
                                ValueCapture[] idleCards = board.GetCards(Constants.GetInt(5818) != 0);
                                if (idleTokenPredicate == null)
                                {
                                    idleTokenPredicate = new Func<ValueCapture, bool>(IsBlank);
                                }
                                IEnumerable<ValueCapture> blankCards = idleCards.Where(idleTokenPredicate);
                                if (getCategorySelector == null)
                                {
                                    getCategorySelector = new Func<ValueCapture, Rank>(GetItemOwnerOnly);
                                }
                                IEnumerable<Rank> idleRanks = blankCards.Select(getCategorySelector);

                                // Count() walks the whole deferred query just to test whether any
                                // element exists.
                                if (idleRanks.Count() != 0)
                                {
                                    CardUtilities.ShowNextMessage(ResourceStrings.ReadString(10049), String.Concat(
                                    ResourceStrings.ReadString(10062),
                                    CardUtilities.SuitName(firstItem.GetTarget()),
                                    ResourceStrings.ReadString(10121)));
                                }
                                else
                                {
                                    CardUtilities.ShowNextMessage(ResourceStrings.ReadString(10049), String.Concat(
                                    ResourceStrings.ReadString(10062),
                                    CardUtilities.SuitName(firstItem.GetTarget()),
                                    ResourceStrings.ReadString(3881)));
                                }
                                expectedTag = expectedTagBackUp;

                                // 移動できない警告
                                return;
                            }
                        }
                    }
                }
            }

            // Once past the checks the move is accepted. Stopping the countdown here keeps the
            // time tick from reaching its timeout while the card is being resolved.
            Player.Stop();
            timeTimer.Stop();

            loadingBar.Visibility = (Visibility)Constants.GetInt(5822);
            indicator.Visibility = (Visibility)Constants.GetInt(5826);

            // fourthItem is a fresh ValueCapture built from the clicked card's initial value and
            // target, not the Tag object itself. This copy is marked, arranged, scored and
            // reported.
            fourthItem = new ValueCapture(nextItem.GetInitialValue(), nextItem.GetTarget());

            Int32 j2;
            // Unhooks all three handlers from the buttons in a configured index range and step, so
            // no card can be chosen again until something re-attaches them. Removing a handler
            // that is not attached has no effect.
            for (j2 = Constants.GetInt(5830); j2 < Constants.GetInt(5838); j2 += Constants.GetInt(5834))
            {
                // ボタンは押させない
                buttons[j2].MouseEnter -= OnMouseEnterPlay;
                buttons[j2].Click -= OnBtnClickPlay;
                buttons[j2].MouseLeave -= OnMouseLeavePlay;
            }

            // The card is marked dealt before ArrangeTiles and CheckMove receive the same board.
            board.MarkDealt(fourthItem);

            ArrangeTiles(fourthItem, lastMessage, Constants.GetInt(5842) - baseRow);

            string NumPoint = "";
            // Scoring only runs for two configured column counts; for any other count NumPoint
            // stays empty and the message carries an empty score.
            if (columns == Constants.GetInt(5846) || columns == Constants.GetInt(5850))
            {
                // outcome decides how many earlier cards go with fourthItem. Zero sends it alone,
                // and each later branch fills one more leading slot with firstItem, secondItem,
                // then thirdItem, leaving the remaining slots null.
                if (outcome == 0)
                {
                    NumPoint = CheckMove(board, outcome, fourthItem, null, null, null);
                }
                else if (outcome == Constants.GetInt(5854))
                {
                    NumPoint = CheckMove(board, outcome, firstItem, fourthItem, null, null);
                }
                else if (outcome == Constants.GetInt(5858))
                {
                    NumPoint = CheckMove(board, outcome, firstItem, secondItem, fourthItem, null);
                }
                else
                {
                    NumPoint = CheckMove(board, outcome, firstItem, secondItem, thirdItem, fourthItem);
                }
            }

            // Restores the value saved on entry, undoing the override made when columns exceeds
            // its limit.
            expectedTag = expectedTagBackUp;

            // The slot of each part comes from a configured index, so the order of label, card
            // name, separators, score and lastValue in the sent text follows those indices.
            object[] messageParts = new object[Constants.GetInt(5862)];
            messageParts[Constants.GetInt(5866)] = ResourceStrings.ReadString(10148);
            messageParts[Constants.GetInt(5870)] = CardUtilities.CardName(fourthItem);
            messageParts[Constants.GetInt(5874)] = ResourceStrings.ReadString(6638);
            messageParts[Constants.GetInt(5878)] = NumPoint;
            messageParts[Constants.GetInt(5882)] = ResourceStrings.ReadString(6638);
            messageParts[Constants.GetInt(5886)] = lastValue;
            SendMessage(String.Concat(messageParts));

            // The blink timer starts only for one configured outcome value. It then highlights the
            // position found by ComputeTurns.
            if (outcome == Constants.GetInt(5890))
            {
                blinkTimer.Start();
            }
        }

        private void dispatcherTimerBlink_Tick(object sender, EventArgs e)
        {
            // The ComputeTurns result is how many NextChoice steps to take from lastStatus. For
            // example, a result of 2 calls NextChoice twice and toggles the button two places on.
            Int32 turns = ComputeTurns(firstItem, secondItem, thirdItem, fourthItem, expectedTag);
            string nowStatus = lastStatus;
            Int32 i;
            for (i = Constants.GetInt(5894); i < turns; i += Constants.GetInt(5898))
            {
                nowStatus = NextChoice(nowStatus);
            }
            Button buttonPosNow = GetButtonFor(nowStatus);
            // Each tick flips the button: one configured Visibility value switches it to a second,
            // and anything else switches it to a third.
            if ((int)buttonPosNow.Visibility == Constants.GetInt(5902))
            {
                buttonPosNow.Visibility = (Visibility)Constants.GetInt(5906);
            }
            else
            {
                buttonPosNow.Visibility = (Visibility)Constants.GetInt(5910);
            }

            // blinkCount counts ticks across calls. On reaching a configured count it is reset
            // before the timer stops, so the next start blinks the full number again.
            blinkCount += Constants.GetInt(5914);

            if (blinkCount == Constants.GetInt(5918))
            {
                blinkCount = Constants.GetInt(5922);

                blinkTimer.Stop();
            }
        }

        private void dispatcherTimerTime_Tick(object sender, EventArgs e)
        {
            // GetDouble makes this floating-point division, so the bar falls linearly. When
            // progressTicks equals the divisor, the bar has dropped by exactly the scale. The
            // value is computed before the increment, so it reflects the previous count.
            loadingBar.Value = Constants.GetDouble(5926) - progressTicks / Constants.GetDouble(5934) * Constants.GetDouble(5942);
            progressTicks += Constants.GetInt(5950);

            // Sound cues fire on exact counts checked after the increment, so each plays once per
            // countdown. The last branch uses greater-than, so the timeout fires on the first tick
            // past the limit.
            if (progressTicks == Constants.GetInt(5954))
            {
                footerVideo.Stop();
                footerVideo.Play();
            }
            else if (progressTicks == Constants.GetInt(5958))
            {
                introSound.Stop();
                introSound.Play();
            }
            else if (progressTicks == Constants.GetInt(5962))
            {
                // Both sounds are stopped before Player restarts so they do not play over it.
                introSound.Stop();
                Player.Stop();

                Player.Play();
            }
            else if (progressTicks > Constants.GetInt(5966))
            {
                introSound.Stop();
                Player.Stop();

                timeTimer.Stop();

                // The timer has already stopped, so no further tick runs. The counter is reset for
                // the next countdown before the timeout message is sent and shown and isFinished
                // is set from a configured flag.
                progressTicks = Constants.GetInt(5970);
                SendMessage(ResourceStrings.ReadString(8646));
                CardUtilities.ShowNextMessage(ResourceStrings.ReadString(2751), ResourceStrings.ReadString(10165));
                isFinished = Constants.GetInt(5974) != 0;
            }
        }

        /// <summary>
        /// Picks which of the four played cards wins the trick: each card gets a score, and the
        /// first card with the highest score decides the return value. Jokers get a fixed score,
        /// and a card of bonusSuit gets a bonus on top of its initial value.
        /// </summary>
        private int ComputeTurns(ValueCapture first, ValueCapture second, ValueCapture third, ValueCapture fourth, Rank bonusSuit)
        {
            // The first card is never compared with the first card's target, since its own target
            // is the one the later cards are checked against.
            Int32 firstScore;
            if (CardUtilities.IsJoker(first))
            {
                firstScore = Constants.GetInt(5978);
            }
            else if (first.GetTarget() == bonusSuit)
            {
                firstScore = first.GetInitialValue() + Constants.GetInt(5982);
            }
            else
            {
                firstScore = first.GetInitialValue();
            }

            // A later non-joker card matching neither bonusSuit nor the first card's target gets a
            // fixed configured score instead of its value, so the first card's target acts as the
            // suit to follow.
            Int32 secondScore;
            if (CardUtilities.IsJoker(second))
            {
                secondScore = Constants.GetInt(5986);
            }
            else if (second.GetTarget() == bonusSuit)
            {
                secondScore = second.GetInitialValue() + Constants.GetInt(5990);
            }
            else if (second.GetTarget() == first.GetTarget())
            {
                secondScore = second.GetInitialValue();
            }
            else
            {
                secondScore = Constants.GetInt(5994);
            }

            Int32 thirdScore;
            if (CardUtilities.IsJoker(third))
            {
                thirdScore = Constants.GetInt(5998);
            }
            else if (third.GetTarget() == bonusSuit)
            {
                thirdScore = third.GetInitialValue() + Constants.GetInt(6002);
            }
            else if (third.GetTarget() == first.GetTarget())
            {
                thirdScore = third.GetInitialValue();
            }
            else
            {
                thirdScore = Constants.GetInt(6006);
            }

            Int32 fourthScore;
            if (CardUtilities.IsJoker(fourth))
            {
                fourthScore = Constants.GetInt(6010);
            }
            else if (fourth.GetTarget() == bonusSuit)
            {
                fourthScore = fourth.GetInitialValue() + Constants.GetInt(6014);
            }
            else if (fourth.GetTarget() == first.GetTarget())
            {
                fourthScore = fourth.GetInitialValue();
            }
            else
            {
                fourthScore = Constants.GetInt(6018);
            }

            // Example: with scores 5, 9, 9 and 3 the maximum is 9, and the second card's constant
            // is returned rather than the third's.
            Int32 maxScore = Math.Max(firstScore, Math.Max(secondScore, Math.Max(thirdScore, fourthScore)));

            // Ties resolve in favour of the earliest card, because the checks run from the first
            // card to the fourth.
            if (maxScore == firstScore)
            {
                return Constants.GetInt(6022);
            }
            if (maxScore == secondScore)
            {
                return Constants.GetInt(6026);
            }
            if (maxScore == thirdScore)
            {
                return Constants.GetInt(6030);
            }
            // Reached only when the fourth score is strictly greater than each of the other three.
            return Constants.GetInt(6034);
        }
    }
}
