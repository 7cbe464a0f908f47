/*
 * Handles key releases on the game page by collecting typed letters into a buffer and, when the
 * buffer contains one of three strings read from resources, rewriting slots and redrawing a pile.
 * Each branch builds cards as ValueCapture values from numbers in Constants, writes them into
 * slots with SetCard, sets each slot's flag with SetDealt, and then clears the buffer. The rest is
 * small predicates and selectors over ValueCapture. They test the joker flag, the target rank, or
 * whether the target equals the page's currentPlayer, and return either the target or the initial
 * value. The player-based predicates read instance state, so their answers follow currentPlayer at
 * the moment of the call.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;

namespace App {
    public sealed partial class GamePage3 : Page {
        /// <summary>
        /// Runs on each key release and does nothing unless the chosen character of the key's name
        /// is a letter. The buffer typedLetters lives between calls and is emptied only after a
        /// match. Contains searches the whole buffer, so a sequence can be spread over many
        /// presses, and stray letters typed before it do not stop a match.
        /// </summary>
        private void Map_KeyUp(object sender, KeyEventArgs e) {
            // Key.ToString gives the enum member's name, so the character picked depends on that
            // name and not on the text the key would type; Shift and the keyboard layout play no
            // part.
            char[] keyName = e . Key . ToString() . ToCharArray();
            // If the constant index is negative or past the end of a short key name, indexing
            // throws IndexOutOfRangeException instead of skipping the key.
            char letter = keyName [ Constants.GetInt(12546) ];
            if (Char.IsLetter(letter)) {
                // Letters are stored upper-cased, so the resource strings compared below can match
                // only in their upper-case form.
                typedLetters += letter.ToString().ToUpper();
                // Branches are tested in order. If the buffer contains more than one of the three
                // strings, only the first matching branch runs before the buffer is emptied.
                if (typedLetters.Contains(ResourceStrings.ReadString(19221))) {
                    // The new OptionTen value depends on the current one: each arm stores a flag
                    // made by comparing a different constant with zero.
                    if (SettingsStore.OptionTen) {
                        SettingsStore.OptionTen = Constants.GetInt(12550) != 0;
                    }
                    else {
                        SettingsStore.OptionTen = Constants.GetInt(12554) != 0;
                    }
                    // Called after the option is stored, so any rendering that reads OptionTen
                    // sees the new value.
                    RenderPile(northPile, new ValueCapture(Constants.GetInt(12558), (Rank)Constants.GetInt(12562)), ResourceStrings.ReadString(12541));
                    RenderPile(eastPile, new ValueCapture(Constants.GetInt(12566), (Rank)Constants.GetInt(12570)), ResourceStrings.ReadString(12552));
                    RenderPile(wastePile, new ValueCapture(Constants.GetInt(12574), (Rank)Constants.GetInt(12578)), ResourceStrings.ReadString(12561));
                    // Without this reset, the same string would match again on every later letter.
                    typedLetters = "";
                }
                else if (typedLetters.Contains(ResourceStrings.ReadString(19228))) {
                    // Writes one fixed card to a fixed board slot before the loop; if the loop's
                    // first slot is the same one, the loop overwrites it.
                    board.SetCard(new ValueCapture(Constants.GetInt(12582), (Rank)Constants.GetInt(12586)), Constants.GetInt(12590));
                    board.SetDealt(Constants.GetInt(12594) != 0, Constants.GetInt(12598));
                    int remaining = Constants.GetInt(12602);
                    int slot = Constants.GetInt(12606);
                    // remaining counts down while slot walks the slot index upward. The loop ends
                    // only if the step on remaining is positive. For example, a start of 3 with a step of 1 and a
                    // floor of 0 writes three slots.
                    while (remaining > Constants.GetInt(12630)) {
                        board.SetCard(new ValueCapture(Constants.GetInt(12610), (Rank)Constants.GetInt(12614)), slot);
                        board.SetDealt(Constants.GetInt(12618) != 0, slot);
                        remaining -= Constants.GetInt(12622);
                        slot += Constants.GetInt(12626);
                    }
                    typedLetters = "";
                }
                else if (typedLetters.Contains(ResourceStrings.ReadString(19239))) {
                    // Same pattern as the board branch, but the loop cards take their value from
                    // the counter cardValue and their owner from currentPlayer.
                    wastePile.SetCard(new ValueCapture(Constants.GetInt(12634), (Rank)Constants.GetInt(12638)), Constants.GetInt(12642));
                    wastePile.SetDealt(Constants.GetInt(12646) != 0, Constants.GetInt(12650));
                    int cardValue = Constants.GetInt(12654);
                    int slot = Constants.GetInt(12658);
                    while (cardValue > Constants.GetInt(12674)) {
                        // Unlike the board loop, the card's value is the counter itself. With a
                        // start of 4, a step of 1 and a floor of 0, successive slots receive
                        // values 4, 3, 2 and 1, each with currentPlayer as its target.
                        wastePile.SetCard(new ValueCapture(cardValue, currentPlayer), slot);
                        wastePile.SetDealt(Constants.GetInt(12662) != 0, slot);
                        cardValue -= Constants.GetInt(12666);
                        slot += Constants.GetInt(12670);
                    }
                    // Runs after the countdown, so in any slot that both loops touch, this loop's
                    // card is the one left. The upper bound is read from Constants again on every
                    // pass.
                    for (int n = Constants.GetInt(12678); n < Constants.GetInt(12694); n += Constants.GetInt(12690)) {
                        wastePile.SetCard(new ValueCapture(Constants.GetInt(12682), currentPlayer), n);
                        wastePile.SetDealt(Constants.GetInt(12686) != 0, n);
                    }
                    // Only the waste pile is redrawn in this branch; the board branch above
                    // redraws nothing.
                    RenderPile(wastePile, new ValueCapture(Constants.GetInt(12698), (Rank)Constants.GetInt(12702)), ResourceStrings.ReadString(12561));
                    typedLetters = "";
                }
            }
        }
        /// <summary>
        /// The joker test becomes 0 or 1 and is compared with a constant, so the constant selects
        /// jokers or non-jokers. Any other value makes this false for every card.
        /// </summary>
        private static bool MatchesJokerFlag1(ValueCapture e) {
            return (CardUtilities.IsJoker(e) ? 1 : 0) == Constants.GetInt(12706);
        }
        /// <summary>
        /// Returns the card's target rank unchanged; SelectTarget2 has the same body.
        /// </summary>
        private static Rank SelectTarget1(ValueCapture e) {
            return e.GetTarget();
        }
        private static bool IsJokerCard1(ValueCapture e) {
            return CardUtilities.IsJoker(e);
        }
        private static Rank SelectTarget2(ValueCapture e) {
            return e.GetTarget();
        }
        /// <summary>
        /// Only cards whose target rank has the constant's numeric value get the joker test. Every
        /// other card gets a fixed answer from a second constant, so all of them are accepted or
        /// rejected together.
        /// </summary>
        private static bool MatchesRankAndJoker1(ValueCapture e) {
            if ((int)e.GetTarget() == Constants.GetInt(12710)) {
                return (CardUtilities.IsJoker(e) ? 1 : 0) == Constants.GetInt(12714);
            }
            else {
                return Constants.GetInt(12718) != 0;
            }
        }
        /// <summary>
        /// Every numbered SelectValue method in this file returns GetInitialValue and does nothing
        /// else, so they are interchangeable.
        /// </summary>
        private static int SelectValue1(ValueCapture e) {
            return e.GetInitialValue();
        }
        private static bool MatchesRankAndJoker2(ValueCapture e) {
            if ((int)e.GetTarget() == Constants.GetInt(12722)) {
                return (CardUtilities.IsJoker(e) ? 1 : 0) == Constants.GetInt(12726);
            }
            else {
                return Constants.GetInt(12730) != 0;
            }
        }
        private static int SelectValue2(ValueCapture e) {
            return e.GetInitialValue();
        }
        /// <summary>
        /// Compares with default(Rank), the enum member whose underlying value is zero, while the
        /// other rank checks compare with a constant.
        /// </summary>
        private static bool MatchesRankAndJoker3(ValueCapture e) {
            if (e.GetTarget() == default(Rank)) {
                return (CardUtilities.IsJoker(e) ? 1 : 0) == Constants.GetInt(12734);
            }
            else {
                return Constants.GetInt(12738) != 0;
            }
        }
        private static int SelectValue3(ValueCapture e) {
            return e.GetInitialValue();
        }
        private static bool MatchesRankAndJoker4(ValueCapture e) {
            if ((int)e.GetTarget() == Constants.GetInt(12742)) {
                return (CardUtilities.IsJoker(e) ? 1 : 0) == Constants.GetInt(12746);
            }
            else {
                return Constants.GetInt(12750) != 0;
            }
        }
        private static int SelectValue4(ValueCapture e) {
            return e.GetInitialValue();
        }
        private static int SelectValue5(ValueCapture e) {
            return e.GetInitialValue();
        }
        private static int SelectValue6(ValueCapture e) {
            return e.GetInitialValue();
        }
        private static bool MatchesJokerFlag2(ValueCapture e) {
            return (CardUtilities.IsJoker(e) ? 1 : 0) == Constants.GetInt(12754);
        }
        private static int SelectValue7(ValueCapture e) {
            return e.GetInitialValue();
        }
        private static int SelectValue8(ValueCapture e) {
            return e.GetInitialValue();
        }
        private static bool MatchesJokerFlag3(ValueCapture e) {
            return (CardUtilities.IsJoker(e) ? 1 : 0) == Constants.GetInt(12758);
        }
        private static int SelectValue9(ValueCapture e) {
            return e.GetInitialValue();
        }
        private static int SelectValue10(ValueCapture e) {
            return e.GetInitialValue();
        }
        private static int SelectValue11(ValueCapture e) {
            return e.GetInitialValue();
        }
        /// <summary>
        /// This is an instance method because it reads currentPlayer. A card whose target differs
        /// from the current player gets the joker test, and a card targeting the current player
        /// gets the fixed answer.
        /// </summary>
        private bool MatchesOtherPlayer1(ValueCapture e) {
            if (e.GetTarget() != currentPlayer) {
                return (CardUtilities.IsJoker(e) ? 1 : 0) == Constants.GetInt(12762);
            }
            else {
                return Constants.GetInt(12766) != 0;
            }
        }
        private static int SelectValue12(ValueCapture e) {
            return e.GetInitialValue();
        }
        private static int SelectValue13(ValueCapture e) {
            return e.GetInitialValue();
        }
        private static bool MatchesJokerFlag4(ValueCapture e) {
            return (CardUtilities.IsJoker(e) ? 1 : 0) == Constants.GetInt(12770);
        }
        private static int SelectValue14(ValueCapture e) {
            return e.GetInitialValue();
        }
        /// <summary>
        /// Returns the joker flag directly for other players' targets, with no constant in between.
        /// It therefore differs from MatchesOtherPlayer1 only when that method's constant is not 1.
        /// </summary>
        private bool MatchesOtherPlayer2(ValueCapture e) {
            if (e.GetTarget() != currentPlayer) {
                return CardUtilities.IsJoker(e);
            }
            else {
                return Constants.GetInt(12774) != 0;
            }
        }
        private static int SelectValue15(ValueCapture e) {
            return e.GetInitialValue();
        }
        /// <summary>
        /// Same body as IsJokerCard1 and IsJokerCard3.
        /// </summary>
        private static bool IsJokerCard2(ValueCapture e) {
            return CardUtilities.IsJoker(e);
        }
        /// <summary>
        /// Mirrors the other-player checks: the joker test applies only when the target equals
        /// currentPlayer, so the result can change between calls as currentPlayer changes.
        /// </summary>
        private bool MatchesCurrentPlayer1(ValueCapture e) {
            if (e.GetTarget() == currentPlayer) {
                return (CardUtilities.IsJoker(e) ? 1 : 0) == Constants.GetInt(12778);
            }
            else {
                return Constants.GetInt(12782) != 0;
            }
        }
        private static int SelectValue16(ValueCapture e) {
            return e.GetInitialValue();
        }
        private bool MatchesCurrentPlayer2(ValueCapture e) {
            if (e.GetTarget() == currentPlayer) {
                return (CardUtilities.IsJoker(e) ? 1 : 0) == Constants.GetInt(12786);
            }
            else {
                return Constants.GetInt(12790) != 0;
            }
        }
        private static int SelectValue17(ValueCapture e) {
            return e.GetInitialValue();
        }
        private static bool MatchesJokerFlag5(ValueCapture e) {
            return (CardUtilities.IsJoker(e) ? 1 : 0) == Constants.GetInt(12794);
        }
        private static int SelectValue18(ValueCapture e) {
            return e.GetInitialValue();
        }
        private static int SelectValue19(ValueCapture e) {
            return e.GetInitialValue();
        }
        private bool MatchesCurrentPlayer3(ValueCapture e) {
            if (e.GetTarget() == currentPlayer) {
                return (CardUtilities.IsJoker(e) ? 1 : 0) == Constants.GetInt(12798);
            }
            else {
                return Constants.GetInt(12802) != 0;
            }
        }
        private static int SelectValue20(ValueCapture e) {
            return e.GetInitialValue();
        }
        private static int SelectValue21(ValueCapture e) {
            return e.GetInitialValue();
        }
        private static int SelectValue22(ValueCapture e) {
            return e.GetInitialValue();
        }
        private bool MatchesCurrentPlayer4(ValueCapture e) {
            if (e.GetTarget() == currentPlayer) {
                return (CardUtilities.IsJoker(e) ? 1 : 0) == Constants.GetInt(12806);
            }
            else {
                return Constants.GetInt(12810) != 0;
            }
        }
        private static int SelectValue23(ValueCapture e) {
            return e.GetInitialValue();
        }
        /// <summary>
        /// Same shape as MatchesOtherPlayer1, with its own pair of constants.
        /// </summary>
        private bool MatchesOtherPlayer3(ValueCapture e) {
            if (e.GetTarget() != currentPlayer) {
                return (CardUtilities.IsJoker(e) ? 1 : 0) == Constants.GetInt(12814);
            }
            else {
                return Constants.GetInt(12818) != 0;
            }
        }
        private static int SelectValue24(ValueCapture e) {
            return e.GetInitialValue();
        }
        private static int SelectValue25(ValueCapture e) {
            return e.GetInitialValue();
        }
        private bool MatchesCurrentPlayer5(ValueCapture e) {
            if (e.GetTarget() == currentPlayer) {
                return (CardUtilities.IsJoker(e) ? 1 : 0) == Constants.GetInt(12822);
            }
            else {
                return Constants.GetInt(12826) != 0;
            }
        }
        private static int SelectValue26(ValueCapture e) {
            return e.GetInitialValue();
        }
        private static bool IsJokerCard3(ValueCapture e) {
            return CardUtilities.IsJoker(e);
        }
        private bool MatchesCurrentPlayer6(ValueCapture e) {
            if (e.GetTarget() == currentPlayer) {
                return (CardUtilities.IsJoker(e) ? 1 : 0) == Constants.GetInt(12830);
            }
            else {
                return Constants.GetInt(12834) != 0;
            }
        }
        private static int SelectValue27(ValueCapture e) {
            return e.GetInitialValue();
        }
        /// <summary>
        /// Last of the current-player checks. As in the others, a constant other than 0 or 1 in the
        /// joker comparison makes the matching branch reject every card.
        /// </summary>
        private bool MatchesCurrentPlayer7(ValueCapture e) {
            if (e.GetTarget() == currentPlayer) {
                return (CardUtilities.IsJoker(e) ? 1 : 0) == Constants.GetInt(12838);
            }
            else {
                return Constants.GetInt(12842) != 0;
            }
        }
    }
}
