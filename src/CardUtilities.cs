/*
 * Static helpers for playing cards held as ValueCapture objects, each pairing an integer rank
 * value with a Rank-typed suit. They build a fixed deck, turn cards into text and back, compare
 * cards and pick suits. Numeric parameters come from Constants.Get and display text from
 * ResourceStrings.ReadString, and each text pair (RankName/ParseRank, SuitName/ParseSuit) shares
 * the same string ids, so changing one side means changing the other. Bad input is reported
 * through ShowNextMessage, which needs Messages and MainDialog assigned first; GetRandom lazily
 * shares one Random with RandomOtherSuit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace App
{
    /// <summary>
    /// Holds only static members and state, so every caller in the process shares the same random
    /// source, dialog and message queue.
    /// </summary>
    public sealed class CardUtilities
    {
        /// <summary>
        /// Read once from Constants when the type initializes; being a public static field, any
        /// later assignment is seen by every reader.
        /// </summary>
        public static int Limit = Constants.Get(15110);
        /// <summary>
        /// Left null until GetRandom first runs; assigning a seeded instance before that makes
        /// RandomOtherSuit repeatable.
        /// </summary>
        public static System.Random RandomSource;

        public static System.Windows.Threading.DispatcherTimer RefreshTimer;
        public static System.Windows.Threading.DispatcherTimer AutoCloseTimer;
        /// <summary>
        /// Filled in and shown by ShowNextMessage; must be non-null before a queued message is
        /// displayed, or that call throws NullReferenceException.
        /// </summary>
        public static ConfirmationDialog MainDialog;
        /// <summary>
        /// Queue of combined "title, separator, text" entries that ShowNextMessage appends to and
        /// later splits apart again; it must be created before any call to ShowNextMessage,
        /// including the ones made from FormatCard and ParseSuit.
        /// </summary>
        public static List<string> Messages;

        /// <summary>
        /// Creates the Random on first call and returns that same instance on every later call.
        /// </summary>
        public static System.Random GetRandom()
        {
            if (RandomSource == null)
            {
                RandomSource = new System.Random();
            }
            return RandomSource;
        }

        /// <summary>
        /// Builds the deck in one fixed sequence: a Deck sized or keyed by one constant, then 52
        /// SetCard calls. Each call reads three consecutive Constants ids four apart, a rank value,
        /// a value cast to Rank for the suit, and a third argument for SetCard, so the ids advance
        /// by 12 per card. Adding or reordering a card means keeping that pattern.
        /// </summary>
        public static Deck CreateDeck()
        {
            Deck deck = new
                Deck(Constants.Get(14274));

            deck.SetCard(
                new ValueCapture(Constants.Get(14278), 
                (Rank) Constants.Get(14282)), Constants.Get(14286));
            deck.SetCard(
                new ValueCapture(Constants.Get(14290), 
                (Rank) Constants.Get(14294)), Constants.Get(14298));
            deck.SetCard(
                new ValueCapture(Constants.Get(14302), 
                (Rank) Constants.Get(14306)), Constants.Get(14310));
            deck.SetCard(
                new ValueCapture(Constants.Get(14314), 
                (Rank) Constants.Get(14318)), Constants.Get(14322));
            deck.SetCard(
                new ValueCapture(Constants.Get(14326), 
                (Rank) Constants.Get(14330)), Constants.Get(14334));
            deck.SetCard(
                new ValueCapture(Constants.Get(14338), 
                (Rank) Constants.Get(14342)), Constants.Get(14346));
            deck.SetCard(
                new ValueCapture(Constants.Get(14350), 
                (Rank) Constants.Get(14354)), Constants.Get(14358));
            deck.SetCard(
                new ValueCapture(Constants.Get(14362), 
                (Rank) Constants.Get(14366)), Constants.Get(14370));
            deck.SetCard(
                new ValueCapture(Constants.Get(14374), 
                (Rank) Constants.Get(14378)), Constants.Get(14382));
            deck.SetCard(
                new ValueCapture(Constants.Get(14386), 
                (Rank) Constants.Get(14390)), Constants.Get(14394));
            deck.SetCard(
                new ValueCapture(Constants.Get(14398), 
                (Rank) Constants.Get(14402)), Constants.Get(14406));
            deck.SetCard(
                new ValueCapture(Constants.Get(14410), 
                (Rank) Constants.Get(14414)), Constants.Get(14418));
            deck.SetCard(
                new ValueCapture(Constants.Get(14422), 
                (Rank) Constants.Get(14426)), Constants.Get(14430));
            deck.SetCard(
                new ValueCapture(Constants.Get(14434), 
                (Rank) Constants.Get(14438)), Constants.Get(14442));
            deck.SetCard(
                new ValueCapture(Constants.Get(14446), 
                (Rank) Constants.Get(14450)), Constants.Get(14454));
            deck.SetCard(
                new ValueCapture(Constants.Get(14458), 
                (Rank) Constants.Get(14462)), Constants.Get(14466));
            deck.SetCard(
                new ValueCapture(Constants.Get(14470), 
                (Rank) Constants.Get(14474)), Constants.Get(14478));
            deck.SetCard(
                new ValueCapture(Constants.Get(14482), 
                (Rank) Constants.Get(14486)), Constants.Get(14490));
            deck.SetCard(
                new ValueCapture(Constants.Get(14494), 
                (Rank) Constants.Get(14498)), Constants.Get(14502));
            deck.SetCard(
                new ValueCapture(Constants.Get(14506), 
                (Rank) Constants.Get(14510)), Constants.Get(14514));
            deck.SetCard(
                new ValueCapture(Constants.Get(14518), 
                (Rank) Constants.Get(14522)), Constants.Get(14526));
            deck.SetCard(
                new ValueCapture(Constants.Get(14530), 
                (Rank) Constants.Get(14534)), Constants.Get(14538));
            deck.SetCard(
                new ValueCapture(Constants.Get(14542), 
                (Rank) Constants.Get(14546)), Constants.Get(14550));
            deck.SetCard(
                new ValueCapture(Constants.Get(14554), 
                (Rank) Constants.Get(14558)), Constants.Get(14562));
            deck.SetCard(
                new ValueCapture(Constants.Get(14566), 
                (Rank) Constants.Get(14570)), Constants.Get(14574));
            deck.SetCard(
                new ValueCapture(Constants.Get(14578), 
                (Rank) Constants.Get(14582)), Constants.Get(14586));
            deck.SetCard(
                new ValueCapture(Constants.Get(14590), 
                (Rank) Constants.Get(14594)), Constants.Get(14598));
            deck.SetCard(
                new ValueCapture(Constants.Get(14602), 
                (Rank) Constants.Get(14606)), Constants.Get(14610));
            deck.SetCard(
                new ValueCapture(Constants.Get(14614), 
                (Rank) Constants.Get(14618)), Constants.Get(14622));
            deck.SetCard(
                new ValueCapture(Constants.Get(14626), 
                (Rank) Constants.Get(14630)), Constants.Get(14634));
            deck.SetCard(
                new ValueCapture(Constants.Get(14638), 
                (Rank) Constants.Get(14642)), Constants.Get(14646));
            deck.SetCard(
                new ValueCapture(Constants.Get(14650), 
                (Rank) Constants.Get(14654)), Constants.Get(14658));
            deck.SetCard(
                new ValueCapture(Constants.Get(14662), 
                (Rank) Constants.Get(14666)), Constants.Get(14670));
            deck.SetCard(
                new ValueCapture(Constants.Get(14674), 
                (Rank) Constants.Get(14678)), Constants.Get(14682));
            deck.SetCard(
                new ValueCapture(Constants.Get(14686), 
                (Rank) Constants.Get(14690)), Constants.Get(14694));
            deck.SetCard(
                new ValueCapture(Constants.Get(14698), 
                (Rank) Constants.Get(14702)), Constants.Get(14706));
            deck.SetCard(
                new ValueCapture(Constants.Get(14710), 
                (Rank) Constants.Get(14714)), Constants.Get(14718));
            deck.SetCard(
                new ValueCapture(Constants.Get(14722), 
                (Rank) Constants.Get(14726)), Constants.Get(14730));
            deck.SetCard(
                new ValueCapture(Constants.Get(14734), 
                (Rank) Constants.Get(14738)), Constants.Get(14742));
            deck.SetCard(
                new ValueCapture(Constants.Get(14746), 
                (Rank) Constants.Get(14750)), Constants.Get(14754));
            deck.SetCard(
                new ValueCapture(Constants.Get(14758), 
                (Rank) Constants.Get(14762)), Constants.Get(14766));
            deck.SetCard(
                new ValueCapture(Constants.Get(14770), 
                (Rank) Constants.Get(14774)), Constants.Get(14778));
            deck.SetCard(
                new ValueCapture(Constants.Get(14782), 
                (Rank) Constants.Get(14786)), Constants.Get(14790));
            deck.SetCard(
                new ValueCapture(Constants.Get(14794), 
                (Rank) Constants.Get(14798)), Constants.Get(14802));
            deck.SetCard(
                new ValueCapture(Constants.Get(14806), 
                (Rank) Constants.Get(14810)), Constants.Get(14814));
            deck.SetCard(
                new ValueCapture(Constants.Get(14818), 
                (Rank) Constants.Get(14822)), Constants.Get(14826));
            deck.SetCard(
                new ValueCapture(Constants.Get(14830), 
                (Rank) Constants.Get(14834)), Constants.Get(14838));
            deck.SetCard(
                new ValueCapture(Constants.Get(14842), 
                (Rank) Constants.Get(14846)), Constants.Get(14850));
            deck.SetCard(
                new ValueCapture(Constants.Get(14854), 
                (Rank) Constants.Get(14858)), Constants.Get(14862));
            deck.SetCard(
                new ValueCapture(Constants.Get(14866), 
                (Rank) Constants.Get(14870)), Constants.Get(14874));
            deck.SetCard(
                new ValueCapture(Constants.Get(14878), 
                (Rank) Constants.Get(14882)), Constants.Get(14886));
            deck.SetCard(
                new ValueCapture(Constants.Get(14890), 
                (Rank) Constants.Get(14894)), Constants.Get(14898));
            // Each call returns a new Deck, since nothing here caches it.
            return deck;
        }

        /// <summary>
        /// Chooses a per-suit suffix string to append to the rank text, then returns a fixed-width
        /// slice of that combined text between a prefix and a closing string. Only the four named
        /// Rank members are accepted; any other value queues a message and throws.
        /// </summary>
        public static string FormatCard(ValueCapture card)
        {
            string name;
            switch (card.GetTarget())
            {
                case Rank.Third:
                    name = 
                        RankName(card.GetInitialValue()) + 
                        ResourceStrings.ReadString(20139);
                    break;
                case Rank.First:
                    name = 
                        RankName(card.GetInitialValue()) + 
                        ResourceStrings.ReadString(20144);
                    break;
                case Rank.Unset:
                    name = 
                        RankName(card.GetInitialValue()) + 
                        ResourceStrings.ReadString(20149);
                    break;
                case Rank.Second:
                    name = 
                        RankName(card.GetInitialValue()) + 
                        ResourceStrings.ReadString(20154);
                    break;
                // The message title reuses string 20159, the same id RankName returns for its
                // highest named rank. ShowNextMessage only queues the entry when both parts are
                // non-empty, and the exception is thrown either way.
                default:
                    ShowNextMessage(ResourceStrings.ReadString(20159),
                    card.GetInitialValue().ToString());
                    throw new System.Exception(ResourceStrings.ReadString(20162));
            }
            // Substring throws ArgumentOutOfRangeException when the combined name is shorter than
            // the start plus the length taken from Constants, so short rank names must still reach
            // that width.
            return ResourceStrings.ReadString(20189) + 
            name.Substring(Constants.Get(14902), Constants.Get(14906)) + ResourceStrings.ReadString(20254);
        }

        /// <summary>
        /// Tests three constant suit values in order and returns the fourth string for every other
        /// value, including values outside the enum, so unlike FormatCard it never throws.
        /// </summary>
        public static string DescribeSuit(Rank suit)
        {
            if (suit.Equals((Rank) Constants.Get(14910)))
            {
                return ResourceStrings.ReadString(6735);
            }
            else if (suit.Equals((Rank) Constants.Get(14914)))
            {
                return ResourceStrings.ReadString(6992);
            }
            else if (suit.Equals((Rank) Constants.Get(14918)))
            {
                return ResourceStrings.ReadString(6818);
            }
            else
            {
                return ResourceStrings.ReadString(6907);
            }
        }
        
        /// <summary>
        /// Ranks at or below one threshold are printed as plain digits. Larger ranks are shifted by
        /// a base constant and must land on offsets 0 to 3: for example rank = base + 2 gives
        /// offset 2 and string 20269. Anything else, including a negative offset when the threshold
        /// and base leave a gap, throws.
        /// </summary>
        public static string RankName(int rank)
        {
            if (rank <= Constants.Get(14922))
            {
                return rank.ToString();
            }
            int offset = rank - Constants.Get(14926);
            switch (offset)
            {
                case 0:
                    return ResourceStrings.ReadString(20263);
                case 1:
                    return ResourceStrings.ReadString(20266);
                case 2:
                    return ResourceStrings.ReadString(20269);
                case 3:
                    return ResourceStrings.ReadString(20159);
                default:
                    throw new System.Exception(ResourceStrings.ReadString(20272));
            }
        }
        /// <summary>
        /// Inverse of RankName, checking the same four string ids in the same order. Any other text
        /// goes to Convert.ToInt32, which throws FormatException for non-digits and
        /// OverflowException for values beyond int, and returns 0 for null.
        /// </summary>
        public static int ParseRank(string text)
        {
            if (text == ResourceStrings.ReadString(20263))
            {
                return Constants.Get(14930);
            }
            if (text == ResourceStrings.ReadString(20266))
            {
                return Constants.Get(14934);
            }
            if (text == ResourceStrings.ReadString(20269))
            {
                return Constants.Get(14938);
            }
            if (text == ResourceStrings.ReadString(20159))
            {
                return Constants.Get(14942);
            }
            return System.Convert.ToInt32(text);
        }
        
        /// <summary>
        /// Joins rank text, a separator string and SuitName; an unknown suit yields an empty suit
        /// part here rather than the exception FormatCard raises.
        /// </summary>
        public static string CardName(ValueCapture card)
        {
            string  name = RankName(card.GetInitialValue());

            name += ResourceStrings.ReadString(20313) + 
                        SuitName(card.GetTarget());
            return name;
        }
        /// <summary>
        /// Splits the same text twice, each time on a one-character separator built from Constants,
        /// taking one piece as the rank and another as the suit. If the separator is absent and the
        /// index taken is above zero, the Split indexing throws IndexOutOfRangeException.
        /// </summary>
        public static ValueCapture ParseCard(string text)
        {
            string rankText = text;
            // Array elements not set below stay '\0', so a size above one would also split on NUL
            // characters.
            char[] rankSeparators = new char[Constants.Get(14946)];
            rankSeparators[Constants.Get(14950)] = (char) Constants.Get(14954);
            // ParseRank may throw for text that is neither a named rank nor a number.
            int rank = ParseRank(rankText.Split(rankSeparators)[Constants.Get(14958)]);
            string suitText = text;
            char[] suitSeparators = new char[Constants.Get(14962)];
            suitSeparators[Constants.Get(14966)] = (char) Constants.Get(14970);
            // An unrecognised suit piece does not throw; ParseSuit returns its default value after
            // queuing a message.
            Rank suit = ParseSuit(suitText.Split(suitSeparators)[Constants.Get(14974)]);
            return new ValueCapture(rank, suit);
        }
        /// <summary>
        /// Both the rank value and the integer suit value must match their constants to get the
        /// first result; every other card gets the second result.
        /// </summary>
        public static bool IsJoker(ValueCapture card)
        {
            if (card.GetInitialValue() == Constants.Get(14978))
            {
                if ((int)card.GetTarget() == Constants.Get(14982))
                {
                    return Constants.Get(14986) != 0;
                }
            }
            return Constants.Get(14990) != 0;
        }
        /// <summary>
        /// Compares by suit and rank value, not by reference, so two separately built cards with
        /// equal parts compare as equal. The null cases are settled first so the getters are never
        /// called on null.
        /// </summary>
        public static bool CardsEqual(ValueCapture first, ValueCapture second)
        {
            // When only first is null, control falls through to the next check, which handles the
            // one-null case.
            if (first == null)
            {
                if (second == null)
                {
                    return Constants.Get(14994) != 0;
                } 
            }
            if (first == null || second == null)
            {
                return Constants.Get(14998) != 0;
            }
            if (first.GetTarget() == second.GetTarget())
            {
                if (first.GetInitialValue() == second.GetInitialValue())
                {
                    return Constants.Get(15002) != 0;
                }
            }
            return Constants.Get(15006) != 0;
        }
        
        /// <summary>
        /// The four named Rank members map to strings that ParseSuit and ShowNextMessage also look
        /// for; any other value returns the empty string without an error.
        /// </summary>
        public static string SuitName(Rank suit)
        {
            string name = "";

            switch (suit)
            {
                case Rank.Third:
                    name = ResourceStrings.ReadString(20316);
                    break;
                case Rank.First:
                    name = ResourceStrings.ReadString(20329);
                    break;
                case Rank.Unset:
                    name = ResourceStrings.ReadString(20346);
                    break;
                case Rank.Second:
                    name = ResourceStrings.ReadString(20357);
                    break;
            }
            return name; 
        }
        /// <summary>
        /// Starts from a default constant and replaces it only when the text equals one of the four
        /// SuitName strings. String == is ordinal and case-sensitive, so "Hearts" style text in a
        /// different case falls back to the default.
        /// </summary>
        public static Rank ParseSuit(string text)
        {
            Rank suit = (Rank) Constants.Get(15010);
            if (text == ResourceStrings.ReadString(20316))
            {
                suit = (Rank) Constants.Get(15014);
            }
            else if (text == ResourceStrings.ReadString(20329))
            {
                suit = (Rank) Constants.Get(15018);
            }
            else if (text == ResourceStrings.ReadString(20346))
            {
                suit = (Rank) Constants.Get(15022);
            }
            else if (text == ResourceStrings.ReadString(20357))
            {
                suit = (Rank) Constants.Get(15026);
            }
            // When the result equals this sentinel constant, the offending text is queued as a
            // message, but the value is still returned for the caller to handle.
            if ((int) suit == Constants.Get(15030))
            {
                ShowNextMessage(ResourceStrings.ReadString(20370), text);
            }
            return suit;
        }
        /// <summary>
        /// Maps each of the four named members to a constant partner; any other value gets the
        /// initial constant.
        /// </summary>
        public static Rank SuitPartner(Rank suit)
        {

            Rank partner = (Rank) Constants.Get(15034);
            switch (suit)
            {
                case Rank.Third:
                    partner = (Rank) Constants.Get(15038);
                    break;
                case Rank.First:
                    partner = (Rank) Constants.Get(15042);
                    break;
                case Rank.Second:
                    partner = (Rank) Constants.Get(15046);
                    break;
                case Rank.Unset:
                    partner = (Rank) Constants.Get(15050);
                    break;
            }
            return partner;
        }
        /// <summary>
        /// Exact, case-sensitive matches on three labels; anything else returns the empty string,
        /// and a null label throws NullReferenceException because Equals is called on it.
        /// </summary>
        public static string MapLabel(string label)
        {
            string mapped = "";
            if (label.Equals(ResourceStrings.ReadString(8103)))
            {
                mapped = ResourceStrings.ReadString(20375);
            }
            else if (label.Equals(ResourceStrings.ReadString(8090)))
            {
                mapped = ResourceStrings.ReadString(20392);
            }
            else if (label.Equals(ResourceStrings.ReadString(20413)))
            {
                mapped = ResourceStrings.ReadString(20430);
            }
            return mapped;
        }
        
        /// <summary>
        /// Random.Next excludes its upper bound, so the first pick lies in [lower, upper). When it
        /// equals the given suit, the value is stepped by a constant and wrapped by a modulus until
        /// it differs. For example, with a step of 1 and a modulus of 4, a pick of 3 that matches
        /// becomes 4 % 4 = 0.
        /// </summary>
        public static Rank RandomOtherSuit(Rank suit)
        {
            int value = GetRandom().Next(Constants.Get(15054),
            Constants.Get(15058));

            Rank other = (Rank) value;
            
            while (other == suit)
            {
                value = value + Constants.Get(15062);
                value = value % Constants.Get(15066);
                other = (Rank) value; 
            }
            return other;
        }
        
        /// <summary>
        /// Appends the new entry only when both parts are non-empty; a null part passes the check
        /// and concatenates as empty. Then, only while DialogAccepted is false, it shows the first
        /// queued entry and drops one entry. If the queue is empty at that point, First throws
        /// InvalidOperationException.
        /// </summary>
        public static void ShowNextMessage(string title, string text)
        {
            if (title != "")
            {
                if (text != "")
                {
                    Messages.Add(title + ResourceStrings.ReadString(6638) + text);
                }
            }
            if (!ConfirmationDialog.DialogAccepted)
            {
                // The same first entry is split twice with separate separator arrays to recover
                // its title and its text parts.
                string first = Messages.First();
                char[] titleSeparators = new char[Constants.Get(15070)];
                titleSeparators[Constants.Get(15074)] = (char)Constants.Get(15078);
                string messageTitle = first.Split(titleSeparators)[Constants.Get(15082)];
                string second = Messages.First();
                char[] textSeparators = new char[Constants.Get(15086)];
                textSeparators[Constants.Get(15090)] = (char)Constants.Get(15094);
                string messageText = second.Split(textSeparators)[Constants.Get(15098)];
                
                MainDialog.Title = messageTitle;
                // Each of the four suit-name strings from SuitName is swapped for a display
                // string, chained so that each later Replace works on the output of the earlier
                // ones.
                MainDialog.MessageText.Text = messageText.Replace(ResourceStrings.ReadString(20316), ResourceStrings.ReadString(20455))
                    .Replace(ResourceStrings.ReadString(20329), ResourceStrings.ReadString(20458))
                        .Replace(ResourceStrings.ReadString(20346), ResourceStrings.ReadString(20461))
                            .Replace(ResourceStrings.ReadString(20357), ResourceStrings.ReadString(20464));
                MainDialog.Show();
                // Sets the shared gate from a constant; when it ends up true, later calls only
                // queue their entries until other code clears the flag.
                ConfirmationDialog.DialogAccepted = Constants.Get(15102) != 0;
                
                // Drops an entry by a constant index after showing it; the index must stay below
                // the queue's count or RemoveAt throws ArgumentOutOfRangeException.
                Messages.RemoveAt(Constants.Get(15106));
            }
        }
        
    }
}
