namespace App
{
    /// <summary>
    /// A card: an immutable pair of a value (its rank number) and a suit.
    /// </summary>
    public sealed class ValueCapture
    {
        private readonly int value;
        private readonly Rank suit;

        public ValueCapture(int value, Rank suit)
        {
            this.value = value;
            this.suit = suit;
        }

        public int GetInitialValue()
        {
            return value;
        }

        public Rank GetTarget()
        {
            return suit;
        }

        /// <summary>
        /// The card's identity, as CardUtilities.CardsEqual compares it.
        /// </summary>
        public ValueCapture GetPosition()
        {
            return this;
        }

        /// <summary>
        /// True when this card is not a joker and has the suit of other.
        /// </summary>
        public bool Matches(ValueCapture other)
        {
            if (!CardUtilities.IsJoker(this))
                return suit == other.GetTarget();
            return false;
        }

        /// <summary>
        /// True when this card is other or its neighbour, one value up or down in the same suit.
        /// </summary>
        public bool IsAligned(ValueCapture other)
        {
            return CardUtilities.CardsEqual(this, other)
                || CardUtilities.CardsEqual(new ValueCapture(value - 1, suit), other)
                || CardUtilities.CardsEqual(new ValueCapture(value + 1, suit), other);
        }
    }
}
