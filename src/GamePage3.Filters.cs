/*
 * Card predicates nested in GamePage3. Each Matches sends jokers, found by CardUtilities.IsJoker,
 * to a flag read from Constants, and compares every other card with the stored card by GetTarget.
 * The first three filters are alike apart from the constant they read, while MatchFilterFour also
 * asks its owning page for a suit offset. The public fields must be set before Matches sees a
 * non-joker card.
 */
using System.Windows;
using System.Windows.Controls;

namespace App
{
    public sealed partial class GamePage3 : Page
{
    private sealed class MatchFilterOne
    {
        public OffsetFilter Scope;
        public ValueCapture Reference;
        public MatchFilterOne()
        {
        }

        public bool Matches(ValueCapture card)
        {
            if (!CardUtilities.IsJoker(card))
                return card.GetTarget() == Reference.GetTarget();
            return Constants.ReadInt32(15654) != 0;
        }
    }

    private sealed class MatchFilterTwo
    {
        public OffsetFilter Scope;
        public ValueCapture Reference;
        public MatchFilterTwo()
        {
        }

        public bool Matches(ValueCapture card)
        {
            if (!CardUtilities.IsJoker(card))
                return card.GetTarget() == Reference.GetTarget();
            return Constants.ReadInt32(15658) != 0;
        }
    }

    private sealed class MatchFilterThree
    {
        public OffsetFilter Scope;
        public ValueCapture Reference;
        public MatchFilterThree()
        {
        }

        public bool Matches(ValueCapture card)
        {
            if (!CardUtilities.IsJoker(card))
                return card.GetTarget() == Reference.GetTarget();
            return Constants.ReadInt32(15662) != 0;
        }
    }

    private sealed class MatchFilterFour
    {
        public GamePage3 Owner;
        public ValueCapture Anchor;
        public MatchFilterFour()
        {
        }

        public bool Matches(ValueCapture card)
        {
            // A non-joker with the anchor's target matches only if its initial value equals the
            // owner's suit offset for that target; one with another target falls through to the
            // joker constant.
            if (!CardUtilities.IsJoker(card))
            {
                if (card.GetTarget() == Anchor.GetTarget())
                    return card.GetInitialValue() == Owner.GetSuitOffset(Anchor.GetTarget());
            }
            return Constants.ReadInt32(15666) != 0;
        }
    }
}
}
