/*
 * PlayCue picks a sound cue for a move from the deck's state and the settings, and may enable or
 * lock a suit on the deck just before the sound plays: an error cue when nothing matches, a flip
 * cue, or a bonus cue. It reads the SettingsStore flags and the page fields pairOffset,
 * defaultOffset, currentPlayer and activeMode. Each sound is stopped before Play so that it
 * restarts from the beginning. ConfirmAction returns a flag that starts from a configured value
 * and may be replaced when OptionSix is on. The pause handler toggles the shared RefreshTimer and
 * uses the button label as its state.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Linq;
using System;


namespace App
{
    public sealed partial class GamePage3 : Page
    {
        /// <summary>
        /// The index chooses which capture is the target, and the branches call methods on the
        /// captures they reach, so a caller must pass every capture its index leads to. The last
        /// three default to null.
        /// </summary>
        private void PlayCue(Deck deck, int index, ValueCapture first, ValueCapture second = null, ValueCapture third = null, ValueCapture fourth = null)
        {
            // With sound off the method returns before any deck call, so the deck is not changed
            // either.
            if ((!SettingsStore.SoundOn))
            {
                return;
            }

            // With both offsets at their configured values the method does nothing, even when
            // SoundOn is on.
            if (pairOffset == Constants.GetInt(12410)
                && defaultOffset == Constants.GetInt(12414))
            {
                return;
            }

            // With OptionFour off, any index goes through one shared path. With it on, only the
            // two index values handled below lead to work.
            if ((!SettingsStore.OptionFour))
            {
                // The first three cases are tested in order, and any index that matches none of
                // them selects fourth.
                var target = index == 0 ? first :
                             index == Constants.GetInt(12418) ? second :
                             index == Constants.GetInt(12422) ? third : fourth;


                if (CardUtilities.IsJoker(target))
                {
                    return;
                }

                // LINQ queries are deferred, so each Count() or First() runs deck.GetCards and the
                // filter again.
                var matches =
                        from m in deck.GetCards(Constants.GetInt(12426) != 0)
                        where m.Matches(target)
                        select m;

                // When no card matches the target, the target's suit is enabled and the error cue
                // ends the method before the flip or bonus checks.
                if (matches.Count() == 0)
                {
                    deck.SetSuitEnabled(target.GetTarget());
                    ErrorSound.Stop();
                    ErrorSound.Play();
                    return;
                }

                // These are the cards whose position differs from first's position.
                var others =
                        from m in deck.GetCards(Constants.GetInt(12430) != 0)
                        where !CardUtilities.CardsEqual(m.GetPosition(), first.GetPosition())
                        select m;

                // This check runs only above a configured index and when other cards exist. If the
                // home-cell lookup passes, the method returns whether or not the flip plays, so
                // the bonus check is skipped.
                if (index > Constants.GetInt(12434)
                    && others.Count() != 0)
                {
                    if (IndexOfCell(new ValueCapture(GetSuitOffset(first.GetTarget()), first.GetTarget())) != Constants.GetInt(12438))
                    {
                        // For the current index, the matching capture's initial value is shifted
                        // down by a configured amount and compared with the first of the other
                        // cards. A mismatch locks the target's suit.
                        if ((index == Constants.GetInt(12442)
                             && (!CardUtilities.CardsEqual(new ValueCapture(second.GetInitialValue() - Constants.GetInt(12446), second.GetTarget()),
                                                           others.First())))
                             || (index == Constants.GetInt(12450)
                                 && (!CardUtilities.CardsEqual(new ValueCapture(third.GetInitialValue() - Constants.GetInt(12454), third.GetTarget()),
                                                                others.First())))
                             || (index == Constants.GetInt(12458)
                                 && (!CardUtilities.CardsEqual(new ValueCapture(fourth.GetInitialValue() - Constants.GetInt(12462), fourth.GetTarget()),
                                                                others.First()))))
                        {
                            deck.SetSuitLocked(target.GetTarget());
                            FlipSound.Stop();
                            FlipSound.Play();
                        }
                        return;
                    }
                }

                // A neighbour is a card at first's position, or one whose shifted value equals
                // first's shifted value under one of three offset pairs.
                if (SettingsStore.OptionFive)
                {
                    var neighbours =
                        from m in deck.GetCards(Constants.GetInt(12466) != 0)
                        where CardUtilities.CardsEqual(m.GetPosition(), first.GetPosition())
                                || CardUtilities.CardsEqual(new ValueCapture(m.GetInitialValue() - Constants.GetInt(12709), m.GetTarget()),
                                                                  new ValueCapture(first.GetInitialValue() - Constants.GetInt(12713), first.GetTarget()))
                                || CardUtilities.CardsEqual(new ValueCapture(m.GetInitialValue() + Constants.GetInt(12717), m.GetTarget()),
                                                                  new ValueCapture(first.GetInitialValue() - Constants.GetInt(12721), first.GetTarget()))
                                || CardUtilities.CardsEqual(new ValueCapture(m.GetInitialValue() + Constants.GetInt(12725), m.GetTarget()),
                                                                  new ValueCapture(first.GetInitialValue() + Constants.GetInt(12729), first.GetTarget()))
                        select m;

                    if (index == Constants.GetInt(12470))
                    {
                        // The bonus needs both the configured index and an exact neighbour count,
                        // not a minimum.
                        if (neighbours.Count() == Constants.GetInt(12474))
                        {
                            // The partner of first's suit is locked here, not the target's own
                            // suit.
                            deck.SetSuitLocked(CardUtilities.SuitPartner(first.GetTarget()));
                            BonusSound.Stop();
                            BonusSound.Play();
                            return;
                        }
                    }
                }
            }
            else
            {
                // In OptionFour mode, index 0 gives no cue.
                if (index == 0)
                {
                    return;
                }

                if (index == Constants.GetInt(12478))
                {
                    return;
                }

                if (index == Constants.GetInt(12482))
                {
                    // For this index the target is third.
                    var target = third;

                    if (CardUtilities.IsJoker(first))
                    {
                        return;
                    }

                    // Home is the suit-offset cell of currentPlayer when first belongs to the
                    // current player. Otherwise it is the suit-offset cell of first's own suit.
                    ValueCapture home =
                        first.GetTarget() == currentPlayer || CardUtilities.IsJoker(first)
                        ? new ValueCapture(GetSuitOffset(currentPlayer), currentPlayer)
                        : new ValueCapture(GetSuitOffset(first.GetTarget()), first.GetTarget());

                    // A cue is possible only when first sits on home and GetLargestIndex returns
                    // 0.
                    int largest = GetLargestIndex(first, second, third);

                    if (CardUtilities.CardsEqual(first, home) && largest == 0)
                    {
                        if (CardUtilities.CardsEqual(first, home))
                        {
                            var matches =
                                from m in deck.GetCards(Constants.GetInt(12486) != 0)
                                where m.Matches(target)
                                select m;

                            if (matches.Count() == 0)
                            {
                                deck.SetSuitEnabled(target.GetTarget());
                                ErrorSound.Stop();
                                ErrorSound.Play();
                                return;
                            }

                            // Here "other" means not aligned with first, where the first path
                            // compared positions instead.
                            var others =
                                   from m in deck.GetCards(Constants.GetInt(12490) != 0)
                                   where !m.IsAligned(first)
                                   select m;

                            // In this mode the flip plays whenever the home-cell lookup passes,
                            // with no comparison against a particular card.
                            if (others.Count() != 0)
                            {
                                if (IndexOfCell(new ValueCapture(GetSuitOffset(first.GetTarget()), first.GetTarget())) != Constants.GetInt(12494))
                                {
                                    deck.SetSuitLocked(target.GetTarget());
                                    FlipSound.Stop();
                                    FlipSound.Play();
                                    return;
                                }
                            }

                            if (SettingsStore.OptionFive)
                            {
                                // The bonus counts the cards aligned with first and needs an exact
                                // configured count.
                                var aligned =
                                    from m in deck.GetCards(Constants.GetInt(12498) != 0)
                                    where m.IsAligned(first)
                                    select m;

                                if (aligned.Count() == Constants.GetInt(12502))
                                {
                                    deck.SetSuitLocked(CardUtilities.SuitPartner(first.GetTarget()));
                                    BonusSound.Stop();
                                    BonusSound.Play();
                                    return;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Any index not handled above uses fourth as the target.
                    var target = fourth;

                    if (CardUtilities.IsJoker(first))
                    {
                        return;
                    }

                    ValueCapture home =
                        first.GetTarget() == currentPlayer || CardUtilities.IsJoker(first)
                        ? new ValueCapture(GetSuitOffset(currentPlayer), currentPlayer)
                        : new ValueCapture(GetSuitOffset(first.GetTarget()), first.GetTarget());

                    // Here second, not first, must equal home, and EvaluateLine must return a
                    // configured value.
                    int line = EvaluateLine(first, second, third, fourth);

                    if (CardUtilities.CardsEqual(second, home) && line == Constants.GetInt(12506))
                    {
                        var matches =
                                from m in deck.GetCards(Constants.GetInt(12510) != 0)
                                where m.Matches(target)
                                select m;

                        if (matches.Count() == 0)
                        {
                            deck.SetSuitEnabled(target.GetTarget());
                            ErrorSound.Stop();
                            ErrorSound.Play();
                            return;
                        }

                        var others =
                               from m in deck.GetCards(Constants.GetInt(12514) != 0)
                               where !m.IsAligned(first)
                               select m;

                        // No return follows the flip, because no later check remains in this path.
                        if (others.Count() != 0)
                        {
                            if (IndexOfCell(new ValueCapture(GetSuitOffset(first.GetTarget()), first.GetTarget())) != Constants.GetInt(12518))
                            {
                                deck.SetSuitLocked(target.GetTarget());
                                FlipSound.Stop();
                                FlipSound.Play();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The result starts as whether a configured constant is nonzero. With OptionSix off, that
        /// value is returned unchanged.
        /// </summary>
        private bool ConfirmAction(Deck deck, ValueCapture anchor)
        {
            bool confirmed = Constants.GetInt(12522) != 0;
            if (SettingsStore.OptionSix)
            {
                // In one mode, picked by comparing activeMode with a resource string, the user
                // decides through an OK/Cancel box. Only OK replaces the result and plays
                // ErrorSound2, and Cancel keeps the initial value.
                if (activeMode.Equals(ResourceStrings.ReadString(12541)))
                {
                    var fSettingsResult = System.Windows.MessageBox.Show(ResourceStrings.ReadString(19125), ResourceStrings.ReadString(19170), System.Windows.MessageBoxButton.OKCancel);
                    if (fSettingsResult == System.Windows.MessageBoxResult.OK)
                    {
                        confirmed = Constants.GetInt(12534) != 0;
                        ErrorSound2.Stop();
                        ErrorSound2.Play();
                    }
                }
                else
                {
                    // In any other mode, the result is replaced when at least one deck card
                    // matches the anchor.
                    var matches =
                        from m in deck.GetCards(Constants.GetInt(12538) != 0)
                        where m.Matches(anchor)
                        select m;

                    if (matches.Count() != 0)
                    {
                        confirmed = Constants.GetInt(12542) != 0;
                        ErrorSound2.Stop();
                        ErrorSound2.Play();
                    }
                }
            }

            return confirmed;
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
        }

        private void btnPause_Click(object sender, RoutedEventArgs e)
        {
            // The button label doubles as the pause state. When it equals the first string, the
            // timer stops and the label switches. Any other label counts as paused, so the timer
            // starts and the first label comes back.
            if (NewGameButton.Content.Equals(ResourceStrings.ReadString(19197)))
            {
                CardUtilities.RefreshTimer.Stop();
                NewGameButton.Content = ResourceStrings.ReadString(19208);
            }
            else
            {
                CardUtilities.RefreshTimer.Start();
                NewGameButton.Content = ResourceStrings.ReadString(19197);
            }
        }
    }
}
