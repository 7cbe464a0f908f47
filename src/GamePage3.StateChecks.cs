/*
 * Supplies GamePage3 with small tests and readers over a ValueCapture. The ReadCode methods return
 * the capture's initial value as is. The CheckState methods compare the capture's target with the
 * page's currentPlayer field. Depending on that, they either match the capture's joker flag
 * against a looked-up constant or return whether a second looked-up constant is nonzero. The
 * IsStateMatch methods compare the target, cast to int, with a constant, and the two nested scope
 * classes run the CheckState test against a Rank they hold instead of currentPlayer.
 */
namespace App {
    using System.Windows;
    using System.Windows.Browser;
    using App;
    
    
    public sealed partial class GamePage3 : System.Windows.Controls.Page {
        
        /// <summary>
        /// Passes the capture's initial value through unchanged. ReadCode02 to ReadCode38 have this
        /// same body, each as a separate method, so editing one leaves the others as they are.
        /// </summary>
        private static int ReadCode01(ValueCapture e) {
            return e.GetInitialValue();
        }
        private static int ReadCode02(ValueCapture e) {
            return e.GetInitialValue();
        }
        /// <summary>
        /// Applies the joker test only when the capture's target is not currentPlayer; for the
        /// current player the answer comes from a constant alone and the card is never examined.
        /// CheckState04, 06, 08, 12, 14, 17 and 19 share this not-equal guard while the rest test
        /// equality, so check the operator before reusing one.
        /// </summary>
        private bool CheckState01(ValueCapture e) {
            if ((e.GetTarget() != this.currentPlayer)) {
                // The joker flag becomes 1 or 0 so it can be compared with the integer lookup. If
                // IsJoker is true the result is 1 == GetValue(12846), which holds only when that
                // lookup returns 1; a non-joker needs a lookup of 0. Any other returned value
                // makes the method false for both kinds of card.
                return (((CardUtilities.IsJoker(e) ? 1 : 0) == Constants.GetValue(12846)));
            }
            // Any nonzero lookup counts as true, so every capture whose target equals
            // currentPlayer gets the same answer here.
            return (Constants.GetValue(12850) != 0);
        }
        private static int ReadCode03(ValueCapture e) {
            return e.GetInitialValue();
        }
        private static int ReadCode04(ValueCapture e) {
            return e.GetInitialValue();
        }
        /// <summary>
        /// The reverse of CheckState01: the joker comparison runs when the target equals
        /// currentPlayer, and every other target gets the nonzero test on the second constant.
        /// </summary>
        private bool CheckState02(ValueCapture e) {
            if ((e.GetTarget() == this.currentPlayer)) {
                return (((CardUtilities.IsJoker(e) ? 1 : 0) == Constants.GetValue(12854)));
            }
            return (Constants.GetValue(12858) != 0);
        }
        private static int ReadCode05(ValueCapture e) {
            return e.GetInitialValue();
        }
        private static int ReadCode06(ValueCapture e) {
            return e.GetInitialValue();
        }
        private static int ReadCode07(ValueCapture e) {
            return e.GetInitialValue();
        }
        /// <summary>
        /// Same shape as CheckState02 with its own pair of keys. The two lookups are independent,
        /// so the joker branch and the fallback branch can give opposite answers.
        /// </summary>
        private bool CheckState03(ValueCapture e) {
            if ((e.GetTarget() == this.currentPlayer)) {
                return (((CardUtilities.IsJoker(e) ? 1 : 0) == Constants.GetValue(12862)));
            }
            return (Constants.GetValue(12866) != 0);
        }
        private static int ReadCode08(ValueCapture e) {
            return e.GetInitialValue();
        }
        private static int ReadCode09(ValueCapture e) {
            return e.GetInitialValue();
        }
        /// <summary>
        /// Not-equal guard like CheckState01; only the two constant keys differ.
        /// </summary>
        private bool CheckState04(ValueCapture e) {
            if ((e.GetTarget() != this.currentPlayer)) {
                return (((CardUtilities.IsJoker(e) ? 1 : 0) == Constants.GetValue(12870)));
            }
            return (Constants.GetValue(12874) != 0);
        }
        private static int ReadCode10(ValueCapture e) {
            return e.GetInitialValue();
        }
        private static int ReadCode11(ValueCapture e) {
            return e.GetInitialValue();
        }
        private bool CheckState05(ValueCapture e) {
            if ((e.GetTarget() == this.currentPlayer)) {
                return (((CardUtilities.IsJoker(e) ? 1 : 0) == Constants.GetValue(12878)));
            }
            return (Constants.GetValue(12882) != 0);
        }
        private static int ReadCode12(ValueCapture e) {
            return e.GetInitialValue();
        }
        private bool CheckState06(ValueCapture e) {
            if ((e.GetTarget() != this.currentPlayer)) {
                return (((CardUtilities.IsJoker(e) ? 1 : 0) == Constants.GetValue(12886)));
            }
            return (Constants.GetValue(12890) != 0);
        }
        private static int ReadCode13(ValueCapture e) {
            return e.GetInitialValue();
        }
        private static int ReadCode14(ValueCapture e) {
            return e.GetInitialValue();
        }
        private bool CheckState07(ValueCapture e) {
            if ((e.GetTarget() == this.currentPlayer)) {
                return (((CardUtilities.IsJoker(e) ? 1 : 0) == Constants.GetValue(12894)));
            }
            return (Constants.GetValue(12898) != 0);
        }
        private static int ReadCode15(ValueCapture e) {
            return e.GetInitialValue();
        }
        private bool CheckState08(ValueCapture e) {
            if ((e.GetTarget() != this.currentPlayer)) {
                return (((CardUtilities.IsJoker(e) ? 1 : 0) == Constants.GetValue(12902)));
            }
            return (Constants.GetValue(12906) != 0);
        }
        private static int ReadCode16(ValueCapture e) {
            return e.GetInitialValue();
        }
        private static int ReadCode17(ValueCapture e) {
            return e.GetInitialValue();
        }
        private bool CheckState09(ValueCapture e) {
            if ((e.GetTarget() == this.currentPlayer)) {
                return (((CardUtilities.IsJoker(e) ? 1 : 0) == Constants.GetValue(12910)));
            }
            return (Constants.GetValue(12914) != 0);
        }
        private static int ReadCode18(ValueCapture e) {
            return e.GetInitialValue();
        }
        /// <summary>
        /// Returns the joker flag directly, with no target or constant check. IsValidOnly02 has the
        /// same body.
        /// </summary>
        private static bool IsValidOnly01(ValueCapture e) {
            return CardUtilities.IsJoker(e);
        }
        /// <summary>
        /// CheckState10 and CheckState11 both use the equality guard with separate keys, so they
        /// can differ only through what their lookups return.
        /// </summary>
        private bool CheckState10(ValueCapture e) {
            if ((e.GetTarget() == this.currentPlayer)) {
                return (((CardUtilities.IsJoker(e) ? 1 : 0) == Constants.GetValue(12918)));
            }
            return (Constants.GetValue(12922) != 0);
        }
        private static int ReadCode19(ValueCapture e) {
            return e.GetInitialValue();
        }
        private bool CheckState11(ValueCapture e) {
            if ((e.GetTarget() == this.currentPlayer)) {
                return (((CardUtilities.IsJoker(e) ? 1 : 0) == Constants.GetValue(12926)));
            }
            return (Constants.GetValue(12930) != 0);
        }
        private static int ReadCode20(ValueCapture e) {
            return e.GetInitialValue();
        }
        private static int ReadCode21(ValueCapture e) {
            return e.GetInitialValue();
        }
        /// <summary>
        /// Not-equal guard: the joker comparison applies to captures aimed anywhere but
        /// currentPlayer.
        /// </summary>
        private bool CheckState12(ValueCapture e) {
            if ((e.GetTarget() != this.currentPlayer)) {
                return (((CardUtilities.IsJoker(e) ? 1 : 0) == Constants.GetValue(12934)));
            }
            return (Constants.GetValue(12938) != 0);
        }
        private static int ReadCode22(ValueCapture e) {
            return e.GetInitialValue();
        }
        private static int ReadCode23(ValueCapture e) {
            return e.GetInitialValue();
        }
        private bool CheckState13(ValueCapture e) {
            if ((e.GetTarget() == this.currentPlayer)) {
                return (((CardUtilities.IsJoker(e) ? 1 : 0) == Constants.GetValue(12942)));
            }
            return (Constants.GetValue(12946) != 0);
        }
        private static int ReadCode24(ValueCapture e) {
            return e.GetInitialValue();
        }
        private static int ReadCode25(ValueCapture e) {
            return e.GetInitialValue();
        }
        private static int ReadCode26(ValueCapture e) {
            return e.GetInitialValue();
        }
        private bool CheckState14(ValueCapture e) {
            if ((e.GetTarget() != this.currentPlayer)) {
                return (((CardUtilities.IsJoker(e) ? 1 : 0) == Constants.GetValue(12950)));
            }
            return (Constants.GetValue(12954) != 0);
        }
        private static int ReadCode27(ValueCapture e) {
            return e.GetInitialValue();
        }
        private static int ReadCode28(ValueCapture e) {
            return e.GetInitialValue();
        }
        private bool CheckState15(ValueCapture e) {
            if ((e.GetTarget() == this.currentPlayer)) {
                return (((CardUtilities.IsJoker(e) ? 1 : 0) == Constants.GetValue(12958)));
            }
            return (Constants.GetValue(12962) != 0);
        }
        private static int ReadCode29(ValueCapture e) {
            return e.GetInitialValue();
        }
        private bool CheckState16(ValueCapture e) {
            if ((e.GetTarget() == this.currentPlayer)) {
                return (((CardUtilities.IsJoker(e) ? 1 : 0) == Constants.GetValue(12966)));
            }
            return (Constants.GetValue(12970) != 0);
        }
        private static int ReadCode30(ValueCapture e) {
            return e.GetInitialValue();
        }
        private static int ReadCode31(ValueCapture e) {
            return e.GetInitialValue();
        }
        private bool CheckState17(ValueCapture e) {
            if ((e.GetTarget() != this.currentPlayer)) {
                return (((CardUtilities.IsJoker(e) ? 1 : 0) == Constants.GetValue(12974)));
            }
            return (Constants.GetValue(12978) != 0);
        }
        private static int ReadCode32(ValueCapture e) {
            return e.GetInitialValue();
        }
        private static int ReadCode33(ValueCapture e) {
            return e.GetInitialValue();
        }
        private bool CheckState18(ValueCapture e) {
            if ((e.GetTarget() == this.currentPlayer)) {
                return (((CardUtilities.IsJoker(e) ? 1 : 0) == Constants.GetValue(12982)));
            }
            return (Constants.GetValue(12986) != 0);
        }
        private static int ReadCode34(ValueCapture e) {
            return e.GetInitialValue();
        }
        /// <summary>
        /// Not-equal guard; for currentPlayer the result rests only on GetValue(12994) being
        /// nonzero.
        /// </summary>
        private bool CheckState19(ValueCapture e) {
            if ((e.GetTarget() != this.currentPlayer)) {
                return (((CardUtilities.IsJoker(e) ? 1 : 0) == Constants.GetValue(12990)));
            }
            return (Constants.GetValue(12994) != 0);
        }
        private static int ReadCode35(ValueCapture e) {
            return e.GetInitialValue();
        }
        private static int ReadCode36(ValueCapture e) {
            return e.GetInitialValue();
        }
        private bool CheckState20(ValueCapture e) {
            if ((e.GetTarget() == this.currentPlayer)) {
                return (((CardUtilities.IsJoker(e) ? 1 : 0) == Constants.GetValue(12998)));
            }
            return (Constants.GetValue(13002) != 0);
        }
        private static int ReadCode37(ValueCapture e) {
            return e.GetInitialValue();
        }
        private static bool IsValidOnly02(ValueCapture e) {
            return CardUtilities.IsJoker(e);
        }
        /// <summary>
        /// Last of the currentPlayer checks, using the equality guard.
        /// </summary>
        private bool CheckState21(ValueCapture e) {
            if ((e.GetTarget() == this.currentPlayer)) {
                return (((CardUtilities.IsJoker(e) ? 1 : 0) == Constants.GetValue(13006)));
            }
            return (Constants.GetValue(13010) != 0);
        }
        private static int ReadCode38(ValueCapture e) {
            return e.GetInitialValue();
        }
        /// <summary>
        /// Static, so it cannot see currentPlayer. The target is cast to int and compared with a
        /// single lookup, with no joker test; IsStateMatch02 and IsStateMatch03 differ from this
        /// method only in the key.
        /// </summary>
        private static bool IsStateMatch01(ValueCapture e) {
            return ((int)(e.GetTarget()) == Constants.GetValue(13014));
        }
        private static bool IsStateMatch02(ValueCapture e) {
            return ((int)(e.GetTarget()) == Constants.GetValue(13018));
        }
        private static bool IsStateMatch03(ValueCapture e) {
            return ((int)(e.GetTarget()) == Constants.GetValue(13022));
        }
        /// <summary>
        /// Static form of the CheckState equality shape: the target, cast to int, is matched
        /// against a constant rather than currentPlayer, and then the same joker comparison or
        /// nonzero fallback follows.
        /// </summary>
        private static bool IsStateMatch04(ValueCapture e) {
            if (((int)(e.GetTarget()) == Constants.GetValue(13026))) {
                return (((CardUtilities.IsJoker(e) ? 1 : 0) == Constants.GetValue(13030)));
            }
            return (Constants.GetValue(13034) != 0);
        }
        /// <summary>
        /// Holds one Rank so that IsMatch can run the CheckState-style test against it instead of
        /// the page's currentPlayer.
        /// </summary>
        private sealed class PredicateScopeOne {
            
            /// <summary>
            /// Read on every IsMatch call rather than captured once, so it must be assigned before
            /// IsMatch runs. A later assignment changes the answer of every call after it.
            /// </summary>
            public Rank State;
            
            public bool IsMatch(ValueCapture e) {
                if ((e.GetTarget() == this.State)) {
                    // Keys 15434 and 15438 belong to this class alone and are not shared with
                    // PredicateScopeTwo, so the two classes can answer differently for the same
                    // State and capture.
                    return (((CardUtilities.IsJoker(e) ? 1 : 0) == Constants.GetValue(15434)));
                }
                return (Constants.GetValue(15438) != 0);
            }
        }
        
        /// <summary>
        /// Same field and test as PredicateScopeOne, kept as a separate class; only the constant
        /// keys inside IsMatch differ.
        /// </summary>
        private sealed class PredicateScopeTwo {
            
            public Rank State;
            
            public bool IsMatch(ValueCapture e) {
                if ((e.GetTarget() == this.State)) {
                    return (((CardUtilities.IsJoker(e) ? 1 : 0) == Constants.GetValue(15442)));
                }
                return (Constants.GetValue(15446) != 0);
            }
        }
        
        private sealed partial class CellState {
            
            /// <summary>
            /// Declared in this part of the nested partial CellState class; nothing in this file
            /// reads or writes it.
            /// </summary>
            public Rank ExpectedKind;
        }
    }
}
