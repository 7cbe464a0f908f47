/*
 * Chooses and plays one card for the seat in activeMode, and the turn argument selects which
 * position in the round is being filled. Each turn branch builds LINQ queries over cards from the
 * rotated piles. The queries are filtered by predicate methods or small state objects and ordered
 * by SelectValue or ReadCode selectors, and the branch walks a cascade of preferences that ends in
 * a fixed card or a Draw. Shared override checks follow, and then the play is committed: an
 * optional SetDealt, a suit lock, MarkDealt, appends to blinkSteps and buttonNames, RenderPile,
 * advancing activeMode and PlayCue. Later turns read the round's earlier cards back from the end
 * of blinkSteps, so plays must be committed in order.
 */
using System;
using System.Linq;

namespace App {
    public sealed partial class GamePage3 : System.Windows.Controls.Page {
        /// <summary>
        /// The caller must pass 0 or one of the three other turn values read from Constants. For
        /// any other value no branch runs, and action is still null when the final return reads it.
        /// </summary>
        public ValueCapture ChooseStep(int turn) {
            // The piles are fetched once, rotated for activeMode, and every later query reads from
            // this same array by Constants indices. Calls such as SetSuitEnabled on these piles
            // therefore happen before the queries built after them are enumerated.
            var piles = GetRotatedPiles(activeMode);
            var cards = piles[Constants.Get(9990)].GetCards(Constants.Get(9994) != 0);
            // candidates is written slot by slot in the opening branch, and count tracks the next
            // slot to write, advancing by a Constants step after each store.
            var candidates = new Deck(Constants.Get(9998));
            ValueCapture action = null;

            if (turn == 0) {
                // opening card of the round
                int count = Constants.Get(10002);
                // The start and step of this walk both come from Constants. Jokers and cards
                // already in currentPlayer's suit are skipped before the value check runs.
                for (int index = Constants.Get(10006); index < cards.Length; index += Constants.Get(10050)) {
                    var card = cards[index];
                    if (CardUtilities.IsJoker(card))
                        continue;
                    var suit = card.GetTarget();
                    // matches starts at a Constants default and changes only when the card's value
                    // equals the field paired with its suit. A suit not listed in the switch keeps
                    // the default.
                    bool matches = Constants.Get(10010) != 0;
                    if (suit == currentPlayer)
                        continue;
                    switch (suit) {
                    // Each suit is compared with its own field: Third with elapsedSeconds, Unset
                    // with fourthSuitOffset, First with hintCount and Second with thirdSuitOffset.
                    case Rank.Third:
                        if (card.GetInitialValue() == elapsedSeconds)
                            matches = Constants.Get(10014) != 0;
                        break;
                    case Rank.Unset:
                        if (card.GetInitialValue() == fourthSuitOffset)
                            matches = Constants.Get(10018) != 0;
                        break;
                    case Rank.First:
                        if (card.GetInitialValue() == hintCount)
                            matches = Constants.Get(10022) != 0;
                        break;
                    case Rank.Second:
                        if (card.GetInitialValue() == thirdSuitOffset)
                            matches = Constants.Get(10026) != 0;
                        break;
                    }
                    if (!matches)
                        continue;
                    // Because && binds before ||, this reads (!A(suit) && B(cur) || !C(suit)) &&
                    // D(cur), where A to D are the four Constants-indexed piles. A card is dropped
                    // only when D has currentPlayer enabled and either C lacks the card's suit, or
                    // A lacks it while B has currentPlayer enabled.
                    if ((!piles[Constants.Get(10030)].IsSuitEnabled(suit) && piles[Constants.Get(10034)].IsSuitEnabled(currentPlayer) || !piles[Constants.Get(10038)].IsSuitEnabled(suit)) && piles[Constants.Get(10042)].IsSuitEnabled(currentPlayer))
                        continue;
                    // The candidate is stored as a new ValueCapture built from the card's value
                    // and target, at slot count, before count advances.
                    candidates.SetCard(new ValueCapture(card.GetInitialValue(), card.GetTarget()), count);
                    count += Constants.Get(10046);
                }

                // A nonzero count takes the pick from candidates. Otherwise the fallback runs,
                // trying open suits first, then locked suits, then the suit of the previous
                // recorded play.
                if (count != 0) {
                    // OrderBy followed by Last takes the candidate with the largest SelectValue5.
                    // Ties go to the one that sorts last in the stable order.
                    action = candidates.GetCards(Constants.Get(10054) != 0).OrderBy(SelectValue5).Last();
                } else {
                    // All four slots start at one Constants fill value. Each check below can
                    // overwrite one slot with a suit when all of these hold: currentPlayer is
                    // enabled on a pile, currentPlayer differs from a Constants value (0 in the
                    // last check), a given suit is not enabled on another pile, and that suit is
                    // exhausted on a third pile.
                    var openSuits = new Rank[Constants.Get(10058)];
                    openSuits[Constants.Get(10062)] = openSuits[Constants.Get(10066)] = openSuits[Constants.Get(10070)] = openSuits[Constants.Get(10074)] = (Rank)Constants.Get(10078);
                    if (piles[Constants.Get(10082)].IsSuitEnabled(currentPlayer) && Constants.Get(10086) != (int)currentPlayer && !piles[Constants.Get(10090)].IsSuitEnabled((Rank)Constants.Get(10094)) && piles[Constants.Get(10098)].IsSuitExhausted((Rank)Constants.Get(10102)))
                        openSuits[Constants.Get(10106)] = (Rank)Constants.Get(10110);
                    if (piles[Constants.Get(10114)].IsSuitEnabled(currentPlayer) && Constants.Get(10118) != (int)currentPlayer && !piles[Constants.Get(10122)].IsSuitEnabled((Rank)Constants.Get(10126)) && piles[Constants.Get(10130)].IsSuitExhausted((Rank)Constants.Get(10134)))
                        openSuits[Constants.Get(10138)] = (Rank)Constants.Get(10142);
                    if (piles[Constants.Get(10146)].IsSuitEnabled(currentPlayer) && Constants.Get(10150) != (int)currentPlayer && !piles[Constants.Get(10154)].IsSuitEnabled((Rank)Constants.Get(10158)) && piles[Constants.Get(10162)].IsSuitExhausted((Rank)Constants.Get(10166)))
                        openSuits[Constants.Get(10170)] = (Rank)Constants.Get(10174);
                    if (piles[Constants.Get(10178)].IsSuitEnabled(currentPlayer) && currentPlayer != 0 && !piles[Constants.Get(10182)].IsSuitEnabled((Rank)Constants.Get(10186)) && piles[Constants.Get(10190)].IsSuitExhausted((Rank)Constants.Get(10194)))
                        openSuits[Constants.Get(10198)] = (Rank)Constants.Get(10202);

                    // If any slot differs from its compare value, the pick is made from the open
                    // suits. If all four still match, the locked-suit branch runs instead.
                    if ((int)openSuits[Constants.Get(10206)] != Constants.Get(10210) || (int)openSuits[Constants.Get(10214)] != Constants.Get(10218) || (int)openSuits[Constants.Get(10222)] != Constants.Get(10226) || (int)openSuits[Constants.Get(10230)] != Constants.Get(10234)) {
                        var openScope = new PredicateScopeOne();
                        // The random start indexes openSuits without a modulo, so the Next range
                        // has to stay inside the array. The loop then steps forward with modulo
                        // wrap-around until State is not the skip value, and it ends only once
                        // such a slot is reached.
                        int openStart = CardUtilities.GetRandom().Next(Constants.Get(10238), Constants.Get(10242));
                        openScope.State = openSuits[openStart];
                        while ((int)openScope.State == Constants.Get(10254)) {
                            openStart += Constants.Get(10246);
                            openScope.State = openSuits[openStart % Constants.Get(10250)];
                        }
                        // These queries are deferred, so Count() and First() each rerun the filter
                        // and sort. openScope.IsMatch reads openScope.State when they run, which
                        // means State must not change between the two calls. First gives the
                        // lowest SelectValue6 key.
                        var openMatches = piles[Constants.Get(10258)].GetCards(Constants.Get(10262) != 0).Where(openScope.IsMatch).OrderBy(SelectValue6);
                        if (openMatches.Count() != 0) {
                            action = openMatches.First();
                        } else {
                            // With no card of the chosen suit, the lowest MatchesJokerFlag2 card
                            // is played. Failing that, a fixed ValueCapture built from Constants
                            // is used.
                            var openOthers = piles[Constants.Get(10266)].GetCards(Constants.Get(10270) != 0).Where(MatchesJokerFlag2).OrderBy(SelectValue7);
                            action = openOthers.Count() != 0
                                ? openOthers.First()
                                : new ValueCapture(Constants.Get(10274), (Rank)Constants.Get(10278));
                        }
                    } else {
                        // This follows the same scheme as openSuits, but slots are set from
                        // IsSuitLocked and IsSuitExhausted checks, with no test of currentPlayer's
                        // own enabled state.
                        var lockedSuits = new Rank[Constants.Get(10282)];
                        lockedSuits[Constants.Get(10286)] = lockedSuits[Constants.Get(10290)] = lockedSuits[Constants.Get(10294)] = lockedSuits[Constants.Get(10298)] = (Rank)Constants.Get(10302);
                        if (Constants.Get(10306) != (int)currentPlayer && piles[Constants.Get(10310)].IsSuitLocked((Rank)Constants.Get(10314)) && piles[Constants.Get(10318)].IsSuitExhausted((Rank)Constants.Get(10322)))
                            lockedSuits[Constants.Get(10326)] = (Rank)Constants.Get(10330);
                        if (Constants.Get(10334) != (int)currentPlayer && piles[Constants.Get(10338)].IsSuitLocked((Rank)Constants.Get(10342)) && piles[Constants.Get(10346)].IsSuitExhausted((Rank)Constants.Get(10350)))
                            lockedSuits[Constants.Get(10354)] = (Rank)Constants.Get(10358);
                        if (Constants.Get(10362) != (int)currentPlayer && piles[Constants.Get(10366)].IsSuitLocked((Rank)Constants.Get(10370)) && piles[Constants.Get(10374)].IsSuitExhausted((Rank)Constants.Get(10378)))
                            lockedSuits[Constants.Get(10382)] = (Rank)Constants.Get(10386);
                        if (currentPlayer != 0 && piles[Constants.Get(10390)].IsSuitLocked((Rank)Constants.Get(10394)) && piles[Constants.Get(10398)].IsSuitExhausted((Rank)Constants.Get(10402)))
                            lockedSuits[Constants.Get(10406)] = (Rank)Constants.Get(10410);

                        if ((int)lockedSuits[Constants.Get(10414)] != Constants.Get(10418) || (int)lockedSuits[Constants.Get(10422)] != Constants.Get(10426) || (int)lockedSuits[Constants.Get(10430)] != Constants.Get(10434) || (int)lockedSuits[Constants.Get(10438)] != Constants.Get(10442)) {
                            var lockedScope = new PredicateScopeTwo();
                            // The random start and wrap-around walk work as in the open-suit case,
                            // with their own Constants. The first, unwrapped index again has to
                            // fall inside lockedSuits.
                            int lockedStart = CardUtilities.GetRandom().Next(Constants.Get(10446), Constants.Get(10450));
                            lockedScope.State = lockedSuits[lockedStart];
                            while ((int)lockedScope.State == Constants.Get(10462)) {
                                lockedStart += Constants.Get(10454);
                                lockedScope.State = lockedSuits[lockedStart % Constants.Get(10458)];
                            }
                            // The lowest SelectValue8 card in the chosen locked suit is preferred.
                            // Otherwise the lowest MatchesJokerFlag3 card is used, and last a
                            // fixed Constants card.
                            var lockedMatches = piles[Constants.Get(10466)].GetCards(Constants.Get(10470) != 0).Where(lockedScope.IsMatch).OrderBy(SelectValue8);
                            if (lockedMatches.Count() != 0) {
                                action = lockedMatches.First();
                            } else {
                                var lockedOthers = piles[Constants.Get(10474)].GetCards(Constants.Get(10478) != 0).Where(MatchesJokerFlag3).OrderBy(SelectValue9);
                                action = lockedOthers.Count() != 0
                                    ? lockedOthers.First()
                                    : new ValueCapture(Constants.Get(10482), (Rank)Constants.Get(10486));
                            }
                        } else {
                            // cell.ExpectedKind defaults to a Constants suit. It is replaced only
                            // when the last recorded play came from the seat named first by
                            // GetRotatedNames(previousCode). In that case it takes that play's
                            // suit, or currentPlayer's suit when that play was a joker.
                            var cell = new CellState();
                            cell.ExpectedKind = (Rank)Constants.Get(10490);
                            int lastIndex;
                            // lastIndex is assigned inside the condition, and blinkSteps is then
                            // read at the same index. This relies on blinkSteps and buttonNames
                            // growing together, which every commit step in this method keeps by
                            // appending one entry to each.
                            if ((lastIndex = buttonNames.Count() - Constants.Get(10494)) > Constants.Get(10498) && buttonNames.ElementAt(lastIndex).Equals(GetRotatedNames(previousCode)[Constants.Get(10502)])) {
                                var previous = blinkSteps.ElementAt(lastIndex);
                                if (CardUtilities.IsJoker(previous)) {
                                    cell.ExpectedKind = currentPlayer;
                                } else {
                                    cell.ExpectedKind = previous.GetTarget();
                                }
                            }
                            // The lowest SelectValue10 card of the expected kind is played when
                            // one exists.
                            var sameKind = piles[Constants.Get(10506)].GetCards(Constants.Get(10510) != 0).Where(cell.IsMatchingKind).OrderBy(SelectValue10);
                            if (sameKind.Count() != 0) {
                                action = sameKind.First();
                            } else {
                                // child keeps a reference to cell, and its Kind comes from
                                // PickRandomPlayer. A result other than the Constants compare
                                // value plays the lowest card that passes child.IsChildMatch.
                                var child = new ChildKindFilter();
                                child.Parent = cell;
                                child.Kind = PickRandomPlayer(piles[Constants.Get(10518)]);
                                if ((int)child.Kind != Constants.Get(10522)) {
                                    action = piles[Constants.Get(10526)].GetCards(Constants.Get(10530) != 0).Where(child.IsChildMatch).OrderBy(SelectValue11).First();
                                } else {
                                    // choice links both child and cell. plain does not use choice,
                                    // while nested reads choice.Kind, which is set to a random
                                    // suit other than currentPlayer's before nested is enumerated.
                                    var choice = new ChoiceState();
                                    choice.Child = child;
                                    choice.Parent = cell;
                                    var plain = piles[Constants.Get(10534)].GetCards(Constants.Get(10538) != 0).Where(MatchesOtherPlayer1).OrderBy(SelectValue12);
                                    choice.Kind = CardUtilities.RandomOtherSuit(currentPlayer);
                                    var nested = piles[Constants.Get(10542)].GetCards(Constants.Get(10546) != 0).Where(choice.IsNestedMatch).OrderBy(SelectValue13);
                                    // Preference order is: the highest plain card when
                                    // GetPairOffset(activeMode) exceeds its threshold; then the
                                    // lowest nested card if its value is under the cap; then the
                                    // lowest plain card; then the lowest MatchesJokerFlag4 card;
                                    // and last a fixed Constants card.
                                    if (plain.Count() != 0 && GetPairOffset(activeMode) > Constants.Get(10550)) {
                                        action = plain.Last();
                                    } else if (nested.Count() != 0 && nested.First().GetInitialValue() < Constants.Get(10554)) {
                                        action = nested.First();
                                    } else if (plain.Count() != 0) {
                                        action = plain.First();
                                    } else {
                                        var rest = piles[Constants.Get(10558)].GetCards(Constants.Get(10562) != 0).Where(MatchesJokerFlag4).OrderBy(SelectValue14);
                                        action = rest.Count() != 0
                                            ? rest.First()
                                            : new ValueCapture(Constants.Get(10566), (Rank)Constants.Get(10570));
                                    }
                                }
                            }
                        }
                    }
                }

                // chosen captures the cascade's pick before any override below. A reveal therefore
                // marks the index of that card, not of a card substituted later.
                bool reveal = Constants.Get(10574) != 0;
                var chosen = new ValueCapture(action.GetInitialValue(), action.GetTarget());
                // sequence starts from CountSequence over two piles. It gains a Constants bonus
                // when FindCardIndex finds a given card in a pile, meaning the result differs from
                // the compared Constants value.
                int sequence = CountSequence(piles[Constants.Get(10578)], piles[Constants.Get(10582)]);
                if (piles[Constants.Get(10586)].FindCardIndex(new ValueCapture(Constants.Get(10590), (Rank)Constants.Get(10594)), Constants.Get(10598) != 0) != Constants.Get(10602))
                    sequence += Constants.Get(10606);
                // The && binds tighter than ||. Either threshold with its own presence check
                // triggers the switch to the highest MatchesOtherPlayer2 card.
                if (GetPairOffset(activeMode) + sequence >= Constants.Get(10610) && piles[Constants.Get(10614)].FindCardIndex(new ValueCapture(Constants.Get(10618), (Rank)Constants.Get(10622)), Constants.Get(10626) != 0) != Constants.Get(10630) || GetPairOffset(activeMode) + sequence >= Constants.Get(10634) && IndexOfCell(new ValueCapture(Constants.Get(10638), (Rank)Constants.Get(10642))) != Constants.Get(10646)) {
                    // When the threshold test passes, the highest SelectValue15 card among
                    // MatchesOtherPlayer2 replaces the pick. If there is no such card, the pick
                    // and reveal are left as they were.
                    var highest = piles[Constants.Get(10650)].GetCards(Constants.Get(10654) != 0).Where(MatchesOtherPlayer2).OrderBy(SelectValue15);
                    if (highest.Count() != 0) {
                        action = highest.Last();
                        reveal = Constants.Get(10658) != 0;
                    }
                }
                // When either offset field equals its trigger value, a IsJokerCard2 card overrides
                // every earlier choice.
                if (pairOffset == Constants.Get(10662) || defaultOffset == Constants.Get(10666)) {
                    // IsJokerCard2 cards are taken in pile order, with no sort. If there are none,
                    // the highest MatchesCurrentPlayer1 card is used only when its value equals
                    // GetSuitOffset(currentPlayer) and IndexOfCell finds the given card.
                    var valid = piles[Constants.Get(10670)].GetCards(Constants.Get(10674) != 0).Where(IsJokerCard2);
                    if (valid.Count() != 0) {
                        action = valid.First();
                        reveal = Constants.Get(10678) != 0;
                    } else {
                        var suited = piles[Constants.Get(10682)].GetCards(Constants.Get(10686) != 0).Where(MatchesCurrentPlayer1).OrderBy(SelectValue16);
                        if (suited.Count() != 0 && suited.Last().GetInitialValue() == GetSuitOffset(currentPlayer) && IndexOfCell(new ValueCapture(Constants.Get(10690), (Rank)Constants.Get(10694))) != Constants.Get(10698)) {
                            action = suited.Last();
                            reveal = Constants.Get(10702) != 0;
                        }
                    }
                }
                // SetDealt receives the index of chosen, which FindCardIndex looks up in a pile
                // after the overrides have run.
                if (reveal)
                    piles[Constants.Get(10706)].SetDealt(Constants.Get(10710) != 0, piles[Constants.Get(10714)].FindCardIndex(chosen, Constants.Get(10718) != 0));
                // A play outside currentPlayer's suit whose value is above a Constants threshold
                // locks that suit on a pile.
                if (action.GetTarget() != currentPlayer && action.GetInitialValue() > Constants.Get(10722))
                    piles[Constants.Get(10726)].SetSuitLocked(action.GetTarget());
                // The commit runs in this order: the card is marked dealt, then recorded in
                // blinkSteps and buttonNames, then rendered while activeMode still names the seat
                // that played, and only then does activeMode advance.
                piles[Constants.Get(10730)].MarkDealt(action);
                blinkSteps.Add(action);
                buttonNames.Add(activeMode);
                RenderPile(piles[Constants.Get(10734)], action, activeMode);
                activeMode = GetNextKey(activeMode);
                // PlayCue receives the turn and the round's cards so far. On the opening turn that
                // is only this play, with the other slots null.
                PlayCue(piles[Constants.Get(10738)], turn, action, null, null, null);
                // When the rotation comes back to previousCode, blinkIndex is reset to a Constants
                // value.
                if (activeMode.Equals(previousCode))
                    blinkIndex = Constants.Get(10742);
            } else if (turn == Constants.Get(10746)) {
                // second card of the round
                var front = new FrontState();
                // front.Anchor is the latest recorded play, so this branch requires the opening
                // turn to have been committed first.
                front.Anchor = blinkSteps.Last();
                // After a joker, the lowest MatchesCurrentPlayer2 card wins. Otherwise
                // currentPlayer's suit is enabled on a pile, and that state remains after this
                // call, before the own and other queries are enumerated.
                if (CardUtilities.IsJoker(front.Anchor)) {
                    var free = piles[Constants.Get(10750)].GetCards(Constants.Get(10754) != 0).Where(MatchesCurrentPlayer2).OrderBy(SelectValue17);
                    if (free.Count() != 0) {
                        action = free.First();
                    } else {
                        var branch = new BranchState();
                        branch.Sibling = front;
                        piles[Constants.Get(10758)].SetSuitEnabled(currentPlayer);
                        var own = piles[Constants.Get(10762)].GetCards(Constants.Get(10766) != 0).Where(MatchesJokerFlag5).OrderBy(SelectValue18);
                        // branch.Kind is a random suit other than currentPlayer's. A card of that
                        // suit wins only when the lowest one is under the cap. Otherwise the
                        // lowest own card is played, then the paired and fallback queries are
                        // tried.
                        branch.Kind = CardUtilities.RandomOtherSuit(currentPlayer);
                        var other = piles[Constants.Get(10770)].GetCards(Constants.Get(10774) != 0).Where(branch.IsSiblingKindMatch).OrderBy(SelectValue19);
                        if (other.Count() != 0 && other.First().GetInitialValue() < Constants.Get(10778)) {
                            action = other.First();
                        } else if (own.Count() != 0) {
                            action = own.First();
                        } else {
                            var parentSibling = new ParentSiblingFilter();
                            parentSibling.Parent = branch;
                            parentSibling.Sibling = front;
                            var fallback = piles[Constants.Get(10782)].GetCards(Constants.Get(10786) != 0).Where(MatchesCurrentPlayer3).OrderBy(SelectValue20);
                            // parentSibling links branch and front and gets a fresh random Kind.
                            // paired is preferred over fallback, and a Draw from a pile is the
                            // last resort.
                            parentSibling.Kind = CardUtilities.RandomOtherSuit(currentPlayer);
                            var paired = piles[Constants.Get(10790)].GetCards(Constants.Get(10794) != 0).Where(parentSibling.IsParentSiblingMatch).OrderBy(SelectValue21);
                            if (paired.Count() != 0) {
                                action = paired.First();
                            } else if (fallback.Count() != 0) {
                                action = fallback.First();
                            } else {
                                action = piles[Constants.Get(10798)].Draw(Constants.Get(10802));
                            }
                        }
                    }
                } else {
                    // Without a joker before, cards accepted by front.IsSiblingMatch are tried
                    // first, sorted by SelectValue22.
                    var following = piles[Constants.Get(10806)].GetCards(Constants.Get(10810) != 0).Where(front.IsSiblingMatch).OrderBy(SelectValue22);
                    if (following.Count() != 0) {
                        // If the highest following card's value equals GetSuitOffset of its own
                        // suit, and the anchor is not in currentPlayer's suit, that highest card
                        // is played. In every other case the lowest is.
                        if (following.Last().GetInitialValue() == GetSuitOffset(following.Last().GetTarget()) && front.Anchor.GetTarget() != currentPlayer) {
                            action = following.Last();
                        } else {
                            action = following.First();
                        }
                    } else {
                        // This enables the led suit on the pile before MatchesCurrentPlayer4 runs. The enabled
                        // state persists afterward.
                        piles[Constants.Get(10814)].SetSuitEnabled(front.Anchor.GetTarget());
                        var enabled = piles[Constants.Get(10818)].GetCards(Constants.Get(10822) != 0).Where(MatchesCurrentPlayer4).OrderBy(SelectValue23);
                        // An enabled card is played only when ConfirmAction returns false for the
                        // anchor. Otherwise, or when there are none, the column cascade runs with
                        // currentPlayer's suit also enabled.
                        if (enabled.Count() != 0 && !ConfirmAction(piles[Constants.Get(10826)], front.Anchor)) {
                            action = enabled.First();
                        } else {
                            var column = new ColumnState();
                            column.Sibling = front;
                            piles[Constants.Get(10830)].SetSuitEnabled(currentPlayer);
                            var own = piles[Constants.Get(10834)].GetCards(Constants.Get(10838) != 0).Where(MatchesOtherPlayer3).OrderBy(SelectValue24);
                            column.Kind = CardUtilities.RandomOtherSuit(currentPlayer);
                            // The cascade is: a random-suit card under the cap, then the lowest
                            // MatchesOtherPlayer3 card, then the lowest MatchesCurrentPlayer5
                            // card, then a Draw.
                            var other = piles[Constants.Get(10842)].GetCards(Constants.Get(10846) != 0).Where(column.IsSiblingKindCheck).OrderBy(SelectValue25);
                            if (other.Count() != 0 && other.First().GetInitialValue() < Constants.Get(10850)) {
                                action = other.First();
                            } else if (own.Count() != 0) {
                                action = own.First();
                            } else {
                                var rest = piles[Constants.Get(10854)].GetCards(Constants.Get(10858) != 0).Where(MatchesCurrentPlayer5).OrderBy(SelectValue26);
                                action = rest.Count() != 0
                                    ? rest.First()
                                    : piles[Constants.Get(10862)].Draw(Constants.Get(10866));
                            }
                        }
                    }
                }

                // The overrides here follow the opening turn's shape, but the threshold test sits
                // inside the presence check and substitutes a fixed Constants card instead of
                // querying a pile.
                bool reveal = Constants.Get(10870) != 0;
                var chosen = new ValueCapture(action.GetInitialValue(), action.GetTarget());
                int sequence = CountSequence(piles[Constants.Get(10874)], piles[Constants.Get(10878)]);
                if (piles[Constants.Get(10882)].FindCardIndex(new ValueCapture(Constants.Get(10886), (Rank)Constants.Get(10890)), Constants.Get(10894) != 0) != Constants.Get(10898)) {
                    sequence += Constants.Get(10902);
                    if (GetPairOffset(activeMode) + sequence >= Constants.Get(10906)) {
                        action = new ValueCapture(Constants.Get(10910), (Rank)Constants.Get(10914));
                        reveal = Constants.Get(10918) != 0;
                    }
                }
                // An IsJokerCard3 card is played if one exists. Otherwise, only when the anchor
                // was a non-joker in currentPlayer's suit, the highest MatchesCurrentPlayer6 card
                // is tried under the opening turn's value and IndexOfCell conditions.
                if (pairOffset == Constants.Get(10922) || defaultOffset == Constants.Get(10926)) {
                    var valid = piles[Constants.Get(10930)].GetCards(Constants.Get(10934) != 0).Where(IsJokerCard3);
                    if (valid.Count() != 0) {
                        action = valid.First();
                        reveal = Constants.Get(10938) != 0;
                    } else if (!CardUtilities.IsJoker(front.Anchor) && front.Anchor.GetTarget() == currentPlayer) {
                        var suited = piles[Constants.Get(10942)].GetCards(Constants.Get(10946) != 0).Where(MatchesCurrentPlayer6).OrderBy(SelectValue27);
                        if (suited.Count() != 0 && suited.Last().GetInitialValue() == GetSuitOffset(currentPlayer) && IndexOfCell(new ValueCapture(Constants.Get(10950), (Rank)Constants.Get(10954))) != Constants.Get(10958)) {
                            action = suited.Last();
                            reveal = Constants.Get(10962) != 0;
                        }
                    }
                }
                // This is the same commit as the opening turn, except that RenderPile runs before
                // buttonNames is appended.
                if (reveal)
                    piles[Constants.Get(10966)].SetDealt(Constants.Get(10970) != 0, piles[Constants.Get(10974)].FindCardIndex(chosen, Constants.Get(10978) != 0));
                if (action.GetTarget() != currentPlayer && action.GetInitialValue() > Constants.Get(10982))
                    piles[Constants.Get(10986)].SetSuitLocked(action.GetTarget());
                piles[Constants.Get(10990)].MarkDealt(action);
                blinkSteps.Add(action);
                RenderPile(piles[Constants.Get(10994)], action, activeMode);
                buttonNames.Add(activeMode);
                activeMode = GetNextKey(activeMode);
                // PlayCue gets the anchor card and this play.
                PlayCue(piles[Constants.Get(10998)], turn, front.Anchor, action, null, null);
                if (activeMode.Equals(previousCode))
                    blinkIndex = Constants.Get(11002);
            } else if (turn == Constants.Get(11006)) {
                // third card of the round
                var exit = new ExitState();
                exit.Owner = this;
                // Anchor is read at Count minus a Constants offset and Other is the latest entry.
                // ElementAt throws if blinkSteps holds too few entries, so the two earlier turns
                // must have committed.
                exit.Anchor = blinkSteps.ElementAt(blinkSteps.Count() - Constants.Get(11010));
                exit.Other = blinkSteps.Last();
                // If either earlier card is a joker, the free, anchored and random-suit cascades
                // apply.
                if (CardUtilities.IsJoker(exit.Anchor) || CardUtilities.IsJoker(exit.Other)) {
                    var free = piles[Constants.Get(11014)].GetCards(Constants.Get(11018) != 0).Where(MatchesCurrentPlayer7).OrderBy(ReadCode01);
                    // A MatchesCurrentPlayer7 card is used directly only when the first card was a joker or was
                    // in currentPlayer's own suit.
                    if (free.Count() != 0 && (CardUtilities.IsJoker(exit.Anchor) || exit.Anchor.GetTarget() == currentPlayer)) {
                        action = free.First();
                    } else {
                        // Only a joker first card enables currentPlayer's suit on a pile before
                        // the anchored query is enumerated.
                        if (CardUtilities.IsJoker(exit.Anchor))
                            piles[Constants.Get(11022)].SetSuitEnabled(currentPlayer);
                        var anchored = piles[Constants.Get(11026)].GetCards(Constants.Get(11030) != 0).Where(exit.IsAnchoredAt).OrderBy(ReadCode02);
                        if (anchored.Count() != 0) {
                            action = anchored.First();
                        } else {
                            var position = new ChildPositionFilter();
                            position.Inner = exit;
                            var own = piles[Constants.Get(11034)].GetCards(Constants.Get(11038) != 0).Where(CheckState01).OrderBy(ReadCode03);
                            position.Kind = CardUtilities.RandomOtherSuit(currentPlayer);
                            var other = piles[Constants.Get(11042)].GetCards(Constants.Get(11046) != 0).Where(position.IsChildPositionMatch).OrderBy(ReadCode04);
                            // A random-suit card under the cap is preferred. Then come the lowest
                            // CheckState01 card, the lowest CheckState02 card, and a Draw.
                            if (other.Count() != 0 && other.First().GetInitialValue() < Constants.Get(11050)) {
                                action = other.First();
                            } else if (own.Count() != 0) {
                                action = own.First();
                            } else {
                                var rest = piles[Constants.Get(11054)].GetCards(Constants.Get(11058) != 0).Where(CheckState02).OrderBy(ReadCode05);
                                action = rest.Count() != 0
                                    ? rest.First()
                                    : piles[Constants.Get(11062)].Draw(Constants.Get(11066));
                            }
                        }
                    }
                } else {
                    // before holds the cards accepted by exit.IsAnchoredBefore, sorted by
                    // ReadCode06, so First and Last are the lowest and highest keys.
                    var before = piles[Constants.Get(11070)].GetCards(Constants.Get(11074) != 0).Where(exit.IsAnchoredBefore).OrderBy(ReadCode06);
                    if (before.Count() != 0) {
                        // Because && binds before ||, the lowest card is played if any of these
                        // holds: the first card's value equals its suit offset; both cards share a
                        // suit and the second card's value equals that offset; the highest before
                        // card is exactly a Constants step above the first card; or the suits
                        // differ and the second card is currentPlayer's.
                        if (exit.Anchor.GetInitialValue() == GetSuitOffset(exit.Anchor.GetTarget()) || exit.Anchor.GetTarget() == exit.Other.GetTarget() && exit.Other.GetInitialValue() == GetSuitOffset(exit.Anchor.GetTarget()) || exit.Anchor.GetInitialValue() + Constants.Get(11078) == before.Last().GetInitialValue() || exit.Anchor.GetTarget() != exit.Other.GetTarget() && exit.Other.GetTarget() == currentPlayer) {
                            action = before.First();
                        } else if (exit.Other.GetTarget() == currentPlayer) {
                            // When the second card is currentPlayer's, a card passing
                            // IsAfterBothAnchors is preferred, with the lowest before card as the
                            // fallback.
                            var beyond = piles[Constants.Get(11082)].GetCards(Constants.Get(11086) != 0).Where(exit.IsAfterBothAnchors).OrderBy(ReadCode07);
                            action = beyond.Count() != 0
                                ? beyond.First()
                                : before.First();
                        } else if (exit.Anchor.GetTarget() == exit.Other.GetTarget() && (before.Last().GetInitialValue() < exit.Anchor.GetInitialValue() || before.Last().GetInitialValue() < exit.Other.GetInitialValue())) {
                            action = before.First();
                        } else {
                            action = before.Last();
                        }
                    } else {
                        // The first card's suit is enabled on a pile before CheckState03 is
                        // enumerated, and it stays enabled afterward.
                        piles[Constants.Get(11090)].SetSuitEnabled(exit.Anchor.GetTarget());
                        var enabled = piles[Constants.Get(11094)].GetCards(Constants.Get(11098) != 0).Where(CheckState03).OrderBy(ReadCode08);
                        if (enabled.Count() != 0) {
                            if (exit.Other.GetTarget() == currentPlayer) {
                                // When the second card is currentPlayer's, an IsAfterOwnerAnchor
                                // card is preferred before the kind-filter cascade.
                                var afterOwner = piles[Constants.Get(11102)].GetCards(Constants.Get(11106) != 0).Where(exit.IsAfterOwnerAnchor).OrderBy(ReadCode09);
                                if (afterOwner.Count() != 0) {
                                    action = afterOwner.First();
                                } else {
                                    var kindFilter = new PositionKindFilter();
                                    kindFilter.Inner = exit;
                                    var own = piles[Constants.Get(11110)].GetCards(Constants.Get(11114) != 0).Where(CheckState04).OrderBy(ReadCode10);
                                    kindFilter.Kind = CardUtilities.RandomOtherSuit(currentPlayer);
                                    var other = piles[Constants.Get(11118)].GetCards(Constants.Get(11122) != 0).Where(kindFilter.IsPositionKindMatch).OrderBy(ReadCode11);
                                    if (other.Count() != 0 && other.First().GetInitialValue() < Constants.Get(11126)) {
                                        action = other.First();
                                    } else if (own.Count() != 0) {
                                        action = own.First();
                                    } else {
                                        var rest = piles[Constants.Get(11130)].GetCards(Constants.Get(11134) != 0).Where(CheckState05).OrderBy(ReadCode12);
                                        action = rest.Count() != 0
                                            ? rest.First()
                                            : piles[Constants.Get(11138)].Draw(Constants.Get(11142));
                                    }
                                }
                            } else if (GetSuitOffset(exit.Anchor.GetTarget()) != exit.Anchor.GetInitialValue() || exit.Anchor.GetInitialValue() < Constants.Get(11146) || exit.Anchor.GetTarget() == exit.Other.GetTarget() && exit.Other.GetInitialValue() > exit.Anchor.GetInitialValue()) {
                                action = enabled.First();
                            } else {
                                // Otherwise the tag-filter cascade runs: a random-suit card under
                                // the cap, then CheckState06, then CheckState07, then a Draw.
                                var tagFilter = new PositionTagFilter();
                                tagFilter.Inner = exit;
                                var own = piles[Constants.Get(11150)].GetCards(Constants.Get(11154) != 0).Where(CheckState06).OrderBy(ReadCode13);
                                tagFilter.Kind = CardUtilities.RandomOtherSuit(currentPlayer);
                                var other = piles[Constants.Get(11158)].GetCards(Constants.Get(11162) != 0).Where(tagFilter.IsPositionTagMatch).OrderBy(ReadCode14);
                                if (other.Count() != 0 && other.First().GetInitialValue() < Constants.Get(11166)) {
                                    action = other.First();
                                } else if (own.Count() != 0) {
                                    action = own.First();
                                } else {
                                    var rest = piles[Constants.Get(11170)].GetCards(Constants.Get(11174) != 0).Where(CheckState07).OrderBy(ReadCode15);
                                    action = rest.Count() != 0
                                        ? rest.First()
                                        : piles[Constants.Get(11178)].Draw(Constants.Get(11182));
                                }
                            }
                        } else {
                            // With no enabled card, the value-filter cascade runs in the same
                            // order: other under the cap, own, rest, Draw.
                            var valueFilter = new PositionValueFilter();
                            valueFilter.Inner = exit;
                            var own = piles[Constants.Get(11186)].GetCards(Constants.Get(11190) != 0).Where(CheckState08).OrderBy(ReadCode16);
                            valueFilter.Kind = CardUtilities.RandomOtherSuit(currentPlayer);
                            var other = piles[Constants.Get(11194)].GetCards(Constants.Get(11198) != 0).Where(valueFilter.IsPositionValueMatch).OrderBy(ReadCode17);
                            if (other.Count() != 0 && other.First().GetInitialValue() < Constants.Get(11202)) {
                                action = other.First();
                            } else if (own.Count() != 0) {
                                action = own.First();
                            } else {
                                var rest = piles[Constants.Get(11206)].GetCards(Constants.Get(11210) != 0).Where(CheckState09).OrderBy(ReadCode18);
                                action = rest.Count() != 0
                                    ? rest.First()
                                    : piles[Constants.Get(11214)].Draw(Constants.Get(11218));
                            }
                        }
                    }
                }

                // As in the second-card branch, reaching the threshold while the given card is
                // present replaces the pick with a fixed card.
                bool reveal = Constants.Get(11222) != 0;
                var chosen = new ValueCapture(action.GetInitialValue(), action.GetTarget());
                int sequence = CountSequence(piles[Constants.Get(11226)], piles[Constants.Get(11230)]);
                if (piles[Constants.Get(11234)].FindCardIndex(new ValueCapture(Constants.Get(11238), (Rank)Constants.Get(11242)), Constants.Get(11246) != 0) != Constants.Get(11250)) {
                    sequence += Constants.Get(11254);
                    if (GetPairOffset(activeMode) + sequence >= Constants.Get(11258)) {
                        action = new ValueCapture(Constants.Get(11262), (Rank)Constants.Get(11266));
                        reveal = Constants.Get(11270) != 0;
                    }
                }
                if (pairOffset == Constants.Get(11274) || defaultOffset == Constants.Get(11278)) {
                    var valid = piles[Constants.Get(11282)].GetCards(Constants.Get(11286) != 0).Where(IsValidOnly01);
                    // An IsValidOnly01 card overrides unless the first card is in currentPlayer's
                    // suit at exactly GetSuitOffset(currentPlayer). The suited fallback needs both
                    // earlier cards to be non-jokers, with the first in currentPlayer's suit.
                    if (valid.Count() != 0 && (exit.Anchor.GetTarget() != currentPlayer || exit.Anchor.GetInitialValue() != GetSuitOffset(currentPlayer))) {
                        action = valid.First();
                        reveal = Constants.Get(11290) != 0;
                    } else if (!CardUtilities.IsJoker(exit.Anchor) && !CardUtilities.IsJoker(exit.Other) && exit.Anchor.GetTarget() == currentPlayer) {
                        var suited = piles[Constants.Get(11294)].GetCards(Constants.Get(11298) != 0).Where(CheckState10).OrderBy(ReadCode19);
                        if (suited.Count() != 0 && suited.Last().GetInitialValue() == GetSuitOffset(currentPlayer) && IndexOfCell(new ValueCapture(Constants.Get(11302), (Rank)Constants.Get(11306))) != Constants.Get(11310)) {
                            action = suited.Last();
                            reveal = Constants.Get(11314) != 0;
                        }
                    }
                }
                if (reveal)
                    piles[Constants.Get(11318)].SetDealt(Constants.Get(11322) != 0, piles[Constants.Get(11326)].FindCardIndex(chosen, Constants.Get(11330) != 0));
                if (action.GetTarget() != currentPlayer && action.GetInitialValue() > Constants.Get(11334))
                    piles[Constants.Get(11338)].SetSuitLocked(action.GetTarget());
                piles[Constants.Get(11342)].MarkDealt(action);
                blinkSteps.Add(action);
                buttonNames.Add(activeMode);
                RenderPile(piles[Constants.Get(11346)], action, activeMode);
                activeMode = GetNextKey(activeMode);
                // PlayCue gets both earlier cards of the round and this play.
                PlayCue(piles[Constants.Get(11350)], turn, exit.Anchor, exit.Other, action, null);
                if (activeMode.Equals(previousCode))
                    blinkIndex = Constants.Get(11354);
            } else if (turn == Constants.Get(11358)) {
                // last card of the round
                var detour = new DetourState();
                detour.Owner = this;
                // Anchor and middle are read at Constants offsets from the end of blinkSteps and
                // Limit is the latest entry. middle stays a local and is not stored on detour.
                detour.Anchor = blinkSteps.ElementAt(blinkSteps.Count() - Constants.Get(11362));
                var middle = blinkSteps.ElementAt(blinkSteps.Count() - Constants.Get(11366));
                detour.Limit = blinkSteps.Last();
                // A joker among any of the three earlier cards sends play to this cascade. A
                // CheckState11 card is used outright only when Anchor is a joker or is in
                // currentPlayer's suit.
                if (CardUtilities.IsJoker(detour.Anchor) || CardUtilities.IsJoker(middle) || CardUtilities.IsJoker(detour.Limit)) {
                    var free = piles[Constants.Get(11370)].GetCards(Constants.Get(11374) != 0).Where(CheckState11).OrderBy(ReadCode20);
                    if (free.Count() != 0 && (CardUtilities.IsJoker(detour.Anchor) || detour.Anchor.GetTarget() == currentPlayer)) {
                        action = free.First();
                    } else {
                        if (CardUtilities.IsJoker(detour.Anchor))
                            piles[Constants.Get(11378)].SetSuitEnabled(currentPlayer);
                        // Cards within detour's range, checked by IsInRange, come next. After
                        // those, the jump cascade runs with a random other suit and a Draw as the
                        // last resort.
                        var inRange = piles[Constants.Get(11382)].GetCards(Constants.Get(11386) != 0).Where(detour.IsInRange).OrderBy(ReadCode21);
                        if (inRange.Count() != 0) {
                            action = inRange.First();
                        } else {
                            var jump = new JumpState();
                            jump.Range = detour;
                            var own = piles[Constants.Get(11390)].GetCards(Constants.Get(11394) != 0).Where(CheckState12).OrderBy(ReadCode22);
                            jump.Kind = CardUtilities.RandomOtherSuit(currentPlayer);
                            var other = piles[Constants.Get(11398)].GetCards(Constants.Get(11402) != 0).Where(jump.IsRangeSetMatch).OrderBy(ReadCode23);
                            if (other.Count() != 0 && other.First().GetInitialValue() < Constants.Get(11406)) {
                                action = other.First();
                            } else if (own.Count() != 0) {
                                action = own.First();
                            } else {
                                var rest = piles[Constants.Get(11410)].GetCards(Constants.Get(11414) != 0).Where(CheckState13).OrderBy(ReadCode24);
                                action = rest.Count() != 0
                                    ? rest.First()
                                    : piles[Constants.Get(11418)].Draw(Constants.Get(11422));
                            }
                        }
                    }
                } else {
                    var sibling = piles[Constants.Get(11426)].GetCards(Constants.Get(11430) != 0).Where(detour.IsInRangeOfSibling).OrderBy(ReadCode25);
                    if (sibling.Count() != 0) {
                        // GetLargestIndex compares the three earlier cards. One Constants result
                        // plays the lowest sibling card directly, 0 bounds the ordered search at
                        // Anchor, and any other value bounds it at Limit.
                        int largest = GetLargestIndex(detour.Anchor, middle, detour.Limit);
                        if (largest == Constants.Get(11434)) {
                            action = sibling.First();
                        } else {
                            var order = new RangeOrderFilter();
                            order.Range = detour;
                            if (largest == 0) {
                                order.Bound = detour.Anchor;
                            } else {
                                order.Bound = detour.Limit;
                            }
                            // The ordered search runs only when Anchor and the bound share a suit.
                            // A skipped or empty search plays the lowest sibling card.
                            if (detour.Anchor.GetTarget() == order.Bound.GetTarget()) {
                                var ordered = piles[Constants.Get(11438)].GetCards(Constants.Get(11442) != 0).Where(order.IsRangeOrderMatch).OrderBy(ReadCode26);
                                action = ordered.Count() != 0
                                    ? ordered.First()
                                    : sibling.First();
                            } else {
                                action = sibling.First();
                            }
                        }
                    } else {
                        // Anchor's suit is enabled on a pile, and stays enabled, before the
                        // queries below are enumerated.
                        piles[Constants.Get(11446)].SetSuitEnabled(detour.Anchor.GetTarget());
                        // When GetLargestIndex returns the compared Constants value, the loop
                        // cascade is used in place of the enabled-card logic.
                        if (GetLargestIndex(detour.Anchor, middle, detour.Limit) == Constants.Get(11450)) {
                            var loop = new LoopState();
                            loop.Range = detour;
                            var own = piles[Constants.Get(11454)].GetCards(Constants.Get(11458) != 0).Where(CheckState14).OrderBy(ReadCode27);
                            loop.Kind = CardUtilities.RandomOtherSuit(currentPlayer);
                            var other = piles[Constants.Get(11462)].GetCards(Constants.Get(11466) != 0).Where(loop.IsRangeKindMatch).OrderBy(ReadCode28);
                            if (other.Count() != 0 && other.First().GetInitialValue() < Constants.Get(11470)) {
                                action = other.First();
                            } else if (own.Count() != 0) {
                                action = own.First();
                            } else {
                                var rest = piles[Constants.Get(11474)].GetCards(Constants.Get(11478) != 0).Where(CheckState15).OrderBy(ReadCode29);
                                action = rest.Count() != 0
                                    ? rest.First()
                                    : piles[Constants.Get(11482)].Draw(Constants.Get(11486));
                            }
                        } else {
                            var enabled = piles[Constants.Get(11490)].GetCards(Constants.Get(11494) != 0).Where(CheckState16).OrderBy(ReadCode30);
                            if (enabled.Count() != 0) {
                                // When Limit is currentPlayer's card, a card beyond the limit is
                                // preferred, followed by the tag-filter cascade. Otherwise the
                                // lowest enabled card is played.
                                if (detour.Limit.GetTarget() == currentPlayer) {
                                    var beyond = piles[Constants.Get(11498)].GetCards(Constants.Get(11502) != 0).Where(detour.IsBeyondLimit).OrderBy(ReadCode31);
                                    if (beyond.Count() != 0) {
                                        action = beyond.First();
                                    } else {
                                        var tagFilter = new RangeTagFilter();
                                        tagFilter.Range = detour;
                                        var own = piles[Constants.Get(11506)].GetCards(Constants.Get(11510) != 0).Where(CheckState17).OrderBy(ReadCode32);
                                        tagFilter.Kind = CardUtilities.RandomOtherSuit(currentPlayer);
                                        var other = piles[Constants.Get(11514)].GetCards(Constants.Get(11518) != 0).Where(tagFilter.IsRangeTagMatch).OrderBy(ReadCode33);
                                        if (other.Count() != 0 && other.First().GetInitialValue() < Constants.Get(11522)) {
                                            action = other.First();
                                        } else if (own.Count() != 0) {
                                            action = own.First();
                                        } else {
                                            var rest = piles[Constants.Get(11526)].GetCards(Constants.Get(11530) != 0).Where(CheckState18).OrderBy(ReadCode34);
                                            action = rest.Count() != 0
                                                ? rest.First()
                                                : piles[Constants.Get(11534)].Draw(Constants.Get(11538));
                                        }
                                    }
                                } else {
                                    action = enabled.First();
                                }
                            } else {
                                // With no enabled card, the value-filter cascade applies: a
                                // random-suit card under the cap, then CheckState19, then
                                // CheckState20, then a Draw.
                                var valueFilter = new RangeValueFilter();
                                valueFilter.Range = detour;
                                var own = piles[Constants.Get(11542)].GetCards(Constants.Get(11546) != 0).Where(CheckState19).OrderBy(ReadCode35);
                                valueFilter.Kind = CardUtilities.RandomOtherSuit(currentPlayer);
                                var other = piles[Constants.Get(11550)].GetCards(Constants.Get(11554) != 0).Where(valueFilter.IsRangeValueMatch).OrderBy(ReadCode36);
                                if (other.Count() != 0 && other.First().GetInitialValue() < Constants.Get(11558)) {
                                    action = other.First();
                                } else if (own.Count() != 0) {
                                    action = own.First();
                                } else {
                                    var rest = piles[Constants.Get(11562)].GetCards(Constants.Get(11566) != 0).Where(CheckState20).OrderBy(ReadCode37);
                                    action = rest.Count() != 0
                                        ? rest.First()
                                        : piles[Constants.Get(11570)].Draw(Constants.Get(11574));
                                }
                            }
                        }
                    }
                }

                bool reveal = Constants.Get(11578) != 0;
                var chosen = new ValueCapture(action.GetInitialValue(), action.GetTarget());
                int sequence = CountSequence(piles[Constants.Get(11582)], piles[Constants.Get(11586)]);
                if (piles[Constants.Get(11590)].FindCardIndex(new ValueCapture(Constants.Get(11594), (Rank)Constants.Get(11598)), Constants.Get(11602) != 0) != Constants.Get(11606)) {
                    sequence += Constants.Get(11610);
                    if (GetPairOffset(activeMode) + sequence >= Constants.Get(11614)) {
                        // EvaluateLine scores the three earlier cards together with the current
                        // pick. The fixed-card override applies only when it returns 0 or the
                        // Constants value.
                        int line = EvaluateLine(detour.Anchor, middle, detour.Limit, action);
                        if (line == 0 || line == Constants.Get(11618)) {
                            action = new ValueCapture(Constants.Get(11622), (Rank)Constants.Get(11626));
                            reveal = Constants.Get(11630) != 0;
                        }
                    }
                }
                // outcome is recomputed after the possible override, so it reflects the card that
                // is now the pick.
                int outcome = EvaluateLine(detour.Anchor, middle, detour.Limit, action);
                if (pairOffset == Constants.Get(11634) || defaultOffset == Constants.Get(11638)) {
                    // The joker and suited overrides are considered only for the same two outcome
                    // values as above.
                    if (outcome == 0 || outcome == Constants.Get(11642)) {
                        var valid = piles[Constants.Get(11646)].GetCards(Constants.Get(11650) != 0).Where(IsValidOnly02);
                        if (valid.Count() != 0) {
                            action = valid.First();
                            reveal = Constants.Get(11654) != 0;
                        } else if (!CardUtilities.IsJoker(detour.Anchor) && !CardUtilities.IsJoker(middle) && !CardUtilities.IsJoker(detour.Limit) && detour.Anchor.GetTarget() == currentPlayer) {
                            var suited = piles[Constants.Get(11658)].GetCards(Constants.Get(11662) != 0).Where(CheckState21).OrderBy(ReadCode38);
                            if (suited.Count() != 0 && suited.Last().GetInitialValue() == GetSuitOffset(currentPlayer) && IndexOfCell(new ValueCapture(Constants.Get(11666), (Rank)Constants.Get(11670))) != Constants.Get(11674)) {
                                action = suited.Last();
                                reveal = Constants.Get(11678) != 0;
                            }
                        }
                    }
                }
                // The commit matches the opening turn's order, with SetDealt again using the
                // pre-override card in chosen.
                if (reveal)
                    piles[Constants.Get(11682)].SetDealt(Constants.Get(11686) != 0, piles[Constants.Get(11690)].FindCardIndex(chosen, Constants.Get(11694) != 0));
                if (action.GetTarget() != currentPlayer && action.GetInitialValue() > Constants.Get(11698))
                    piles[Constants.Get(11702)].SetSuitLocked(action.GetTarget());
                piles[Constants.Get(11706)].MarkDealt(action);
                blinkSteps.Add(action);
                buttonNames.Add(activeMode);
                RenderPile(piles[Constants.Get(11710)], action, activeMode);
                activeMode = GetNextKey(activeMode);
                // PlayCue receives all three earlier cards and this play.
                PlayCue(piles[Constants.Get(11714)], turn, detour.Anchor, middle, detour.Limit, action);
                if (activeMode.Equals(previousCode))
                    blinkIndex = Constants.Get(11718);
            }

            // The result is a new ValueCapture built from the final action's value and target,
            // separate from the instance appended to blinkSteps.
            return new ValueCapture(action.GetInitialValue(), action.GetTarget());
        }
    }
}
