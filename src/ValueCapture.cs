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
    }
}
