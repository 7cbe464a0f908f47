using System;

namespace App
{
    public sealed partial class GamePage3 : System.Windows.Controls.Page
    {
        /// <summary>
        /// The predicates PickRandomPlayer creates once and caches, one per player checked.
        /// </summary>
        private Func<ValueCapture, bool> CardTest15;
        private Func<ValueCapture, bool> CardTest16;
        private Func<ValueCapture, bool> CardTest17;
        private Func<ValueCapture, bool> CardTest18;

        /// <summary>
        /// The scope that the Scope fields of the match filters point at; nothing reads it.
        /// </summary>
        private sealed class OffsetFilter
        {
        }

        private sealed partial class CellState
        {
            /// <summary>
            /// A card of the expected kind that is not a joker.
            /// </summary>
            public bool IsMatchingKind(ValueCapture e)
            {
                return e.GetTarget() == ExpectedKind && !CardUtilities.IsJoker(e);
            }
        }

        /// <summary>
        /// State of the filters that look for a card of one kind, chosen by ChooseStep when no
        /// better card is found: it accepts the cards of Kind that are not jokers.
        /// </summary>
        private abstract class KindState
        {
            public Rank Kind;

            protected bool IsOfKind(ValueCapture e)
            {
                return e.GetTarget() == Kind && !CardUtilities.IsJoker(e);
            }
        }

        private sealed class ChildKindFilter : KindState
        {
            public CellState Parent;

            public bool IsChildMatch(ValueCapture e)
            {
                return IsOfKind(e);
            }
        }

        private sealed class ChoiceState : KindState
        {
            public ChildKindFilter Child;
            public CellState Parent;

            public bool IsNestedMatch(ValueCapture e)
            {
                return IsOfKind(e);
            }
        }

        /// <summary>
        /// The second card of a round: Anchor is the card led.
        /// </summary>
        private sealed class FrontState
        {
            public ValueCapture Anchor;

            /// <summary>
            /// A card that follows the led suit.
            /// </summary>
            public bool IsSiblingMatch(ValueCapture e)
            {
                return e.Matches(Anchor);
            }
        }

        private sealed class BranchState : KindState
        {
            public FrontState Sibling;

            public bool IsSiblingKindMatch(ValueCapture e)
            {
                return IsOfKind(e);
            }
        }

        private sealed class ParentSiblingFilter : KindState
        {
            public BranchState Parent;
            public FrontState Sibling;

            public bool IsParentSiblingMatch(ValueCapture e)
            {
                return IsOfKind(e);
            }
        }

        private sealed class ColumnState : KindState
        {
            public FrontState Sibling;

            public bool IsSiblingKindCheck(ValueCapture e)
            {
                return IsOfKind(e);
            }
        }

        /// <summary>
        /// The third card of a round: Anchor is the card led and Other the second card.
        /// </summary>
        private sealed class ExitState
        {
            public GamePage3 Owner;
            public ValueCapture Anchor;
            public ValueCapture Other;

            /// <summary>
            /// A card that follows the first card on the table that is not a joker.
            /// </summary>
            public bool IsAnchoredAt(ValueCapture e)
            {
                return e.Matches(CardUtilities.IsJoker(Anchor) ? Other : Anchor);
            }

            /// <summary>
            /// A card that follows the led suit.
            /// </summary>
            public bool IsAnchoredBefore(ValueCapture e)
            {
                return e.Matches(Anchor);
            }

            /// <summary>
            /// A card of the led suit higher than both cards on the table.
            /// </summary>
            public bool IsAfterBothAnchors(ValueCapture e)
            {
                return e.Matches(Anchor) && e.GetInitialValue() > Anchor.GetInitialValue() && e.GetInitialValue() > Other.GetInitialValue();
            }

            /// <summary>
            /// A card of the owner's own suit higher than the second card.
            /// </summary>
            public bool IsAfterOwnerAnchor(ValueCapture e)
            {
                return e.GetTarget() == Owner.currentPlayer && !CardUtilities.IsJoker(e) && e.GetInitialValue() > Other.GetInitialValue();
            }
        }

        private sealed class ChildPositionFilter : KindState
        {
            public ExitState Inner;

            public bool IsChildPositionMatch(ValueCapture e)
            {
                return IsOfKind(e);
            }
        }

        private sealed class PositionKindFilter : KindState
        {
            public ExitState Inner;

            public bool IsPositionKindMatch(ValueCapture e)
            {
                return IsOfKind(e);
            }
        }

        private sealed class PositionTagFilter : KindState
        {
            public ExitState Inner;

            public bool IsPositionTagMatch(ValueCapture e)
            {
                return IsOfKind(e);
            }
        }

        private sealed class PositionValueFilter : KindState
        {
            public ExitState Inner;

            public bool IsPositionValueMatch(ValueCapture e)
            {
                return IsOfKind(e);
            }
        }

        /// <summary>
        /// The last card of a round: Anchor is the card led and Limit the third card.
        /// </summary>
        private sealed class DetourState
        {
            public GamePage3 Owner;
            public ValueCapture Anchor;
            public ValueCapture Limit;

            /// <summary>
            /// A card that follows the led card, or the third card when a joker was led.
            /// </summary>
            public bool IsInRange(ValueCapture e)
            {
                return e.Matches(CardUtilities.IsJoker(Anchor) ? Limit : Anchor);
            }

            /// <summary>
            /// A card that follows the led suit.
            /// </summary>
            public bool IsInRangeOfSibling(ValueCapture e)
            {
                return e.Matches(Anchor);
            }

            /// <summary>
            /// A card of the owner's own suit higher than the third card.
            /// </summary>
            public bool IsBeyondLimit(ValueCapture e)
            {
                return e.GetTarget() == Owner.currentPlayer && !CardUtilities.IsJoker(e) && e.GetInitialValue() > Limit.GetInitialValue();
            }
        }

        /// <summary>
        /// Bound is the strongest card on the table.
        /// </summary>
        private sealed class RangeOrderFilter
        {
            public DetourState Range;
            public ValueCapture Bound;

            /// <summary>
            /// A card of the bound's suit that beats it.
            /// </summary>
            public bool IsRangeOrderMatch(ValueCapture e)
            {
                return e.Matches(Bound) && e.GetInitialValue() > Bound.GetInitialValue();
            }
        }

        private sealed class JumpState : KindState
        {
            public DetourState Range;

            public bool IsRangeSetMatch(ValueCapture e)
            {
                return IsOfKind(e);
            }
        }

        private sealed class LoopState : KindState
        {
            public DetourState Range;

            public bool IsRangeKindMatch(ValueCapture e)
            {
                return IsOfKind(e);
            }
        }

        private sealed class RangeTagFilter : KindState
        {
            public DetourState Range;

            public bool IsRangeTagMatch(ValueCapture e)
            {
                return IsOfKind(e);
            }
        }

        private sealed class RangeValueFilter : KindState
        {
            public DetourState Range;

            public bool IsRangeValueMatch(ValueCapture e)
            {
                return IsOfKind(e);
            }
        }
    }
}
