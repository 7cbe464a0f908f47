/*
 * Builds a card board for the page and holds the rules of a four-state cycle used for turns and
 * scoring. BuildLayout rebuilds the shared board field from the current board's sorted cards. It
 * then adds one image button per slot, plus a suit button, to the Board panel. NextChoice sets the
 * cycle order of four resource strings, and GetOpponents, CountStepsBetween and ResolveWinner all
 * follow that order. ResolveOutcome and GetButtonFor instead match states by direct comparison.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Browser;

namespace App
{
    public sealed partial class GamePage2 : Page
    {
        /// <summary>
        /// Rebuilds board from the current board's cards and then draws it. The clickable flag
        /// decides whether card buttons get hover and click handlers; the suit button never gets
        /// any.
        /// </summary>
        private void BuildLayout(bool clickable)
        {
            Deck newBoard = new Deck(Constants.GetInt(5030));
            ValueCapture[] cards = board.GetCards(Constants.GetInt(5034) != 0);
            bool addExtraCard = Constants.GetInt(5038) != 0;
            ValueCapture[] selectedCards = cards;
            // This is a deferred LINQ query, so it is evaluated in the foreach below over the
            // cards read from the old board, ordered by tag and then by kind only.
            var sortedCards = from card in selectedCards orderby GetItemTag(card), GetItemKindOnly(card) select card;
            int y = Constants.GetInt(5042);

            foreach (ValueCapture item in sortedCards)
            {
                // A card that matches both the configured value and the configured target is left
                // out of the new deck. Meeting it also resets addExtraCard from the 5054 setting,
                // so whether the extra card is appended depends on whether this card was present.
                if (item.GetInitialValue() == Constants.GetInt(5046) && (int)item.GetTarget() == Constants.GetInt(5050))
                {
                    addExtraCard = Constants.GetInt(5054) != 0;
                    continue;
                }
                // Kept cards go into successive slots, with y advancing by a fixed step per card,
                // so a skipped card leaves no gap.
                newBoard.SetCard(item, y);
                y += Constants.GetInt(5058);
            }
            if (addExtraCard)
            {
                // The extra card takes the slot right after the last kept card.
                newBoard.SetCard(new ValueCapture(Constants.GetInt(5062), (Rank)Constants.GetInt(5066)), y);
            }
            // The shared field is replaced only once the new deck is complete. The button loop
            // below reads from newBoard, so the deck and the drawn buttons agree.
            board = newBoard;

            Button[] btnArr = new Button[Constants.GetInt(5070)];
            Image[] imageArr = new Image[Constants.GetInt(5074)];
            Button suitButton = new Button();
            Image suitImage = new Image();
            int i = Constants.GetInt(5078);
            int Xlocation = Constants.GetInt(5082);

            // Slot indices run from the start constant up to the end constant. Both arrays must be
            // long enough for every index reached, or the assignments throw
            // IndexOutOfRangeException.
            while (i < Constants.GetInt(5142))
            {
                btnArr[i] = new Button();
                imageArr[i] = new Image();
                // Builds a fresh ValueCapture from the slot's value and target, which
                // CardUtilities.FormatCard turns into the image URI.
                ValueCapture card = new ValueCapture(newBoard.GetCard(i).GetInitialValue(), newBoard.GetCard(i).GetTarget());
                imageArr[i].SetValue(Image.SourceProperty, new BitmapImage(new Uri(CardUtilities.FormatCard(card), (UriKind)Constants.GetInt(5086))));
                btnArr[i].Content = imageArr[i];
                // Tag stores the slot index as a string, the only per-button link back to its deck
                // slot.
                btnArr[i].Tag = i.ToString();
                btnArr[i].Width = Constants.GetDouble(5090);
                btnArr[i].Height = Constants.GetDouble(5098);
                // Only the left margin varies between buttons, since Xlocation moves by a fixed
                // step per slot.
                btnArr[i].Margin = new Thickness(Constants.GetInt(5106) + Xlocation, Constants.GetDouble(5110), Constants.GetDouble(5118), Constants.GetDouble(5126));

                if (clickable)
                {
                    btnArr[i].MouseEnter += new MouseEventHandler(OnMouseEnter);
                    btnArr[i].Click += new RoutedEventHandler(OnBtnClickWin);
                    btnArr[i].MouseLeave += new MouseEventHandler(OnMouseLeave);
                    btnArr[i].Cursor = Cursors.Hand;
                }
                this.Board.Children.Add(btnArr[i]);
                i += Constants.GetInt(5134);
                Xlocation += Constants.GetInt(5138);
            }

            // The suit image comes from expectedTag rather than from any card, and this button
            // gets no handlers.
            suitImage.SetValue(Image.SourceProperty, new BitmapImage(new Uri(CardUtilities.DescribeSuit(expectedTag), (UriKind)Constants.GetInt(5146))));
            suitButton.Content = suitImage;
            suitButton.Width = Constants.GetDouble(5150);
            suitButton.Height = Constants.GetDouble(5158);
            suitButton.Margin = new Thickness(Constants.GetDouble(5166), Constants.GetDouble(5174), Constants.GetDouble(5182), Constants.GetDouble(5190));
            this.Board.Children.Add(suitButton);
        }

        /// <summary>
        /// States 3082 and 3102 always lose a fixed amount. For any other state, newPos is kept
        /// when it is an exact multiple of the 5202 divisor and reduced by a fixed amount
        /// otherwise.
        /// </summary>
        public int AdjustPoints(string newState, int newPos)
        {
            if (newState == ResourceStrings.ReadString(3082) || newState == ResourceStrings.ReadString(3102))
            {
                return newPos - Constants.GetInt(5198);
            }
            if (newPos % Constants.GetInt(5202) == 0)
                return newPos;
            else
                return newPos - Constants.GetInt(5206);
        }

        /// <summary>
        /// Returns the three states other than myState, in NextChoice order starting just after it.
        /// Any state not among the first three is handled as the fourth (5788), so its opponents
        /// are 3082, 3093 and 3102.
        /// </summary>
        public string[] GetOpponents(string myState)
        {
            string[] retVal = new string[Constants.GetInt(5210)];

            if (myState == ResourceStrings.ReadString(3082))
            {
                retVal[Constants.GetInt(5214)] = ResourceStrings.ReadString(3093);
                retVal[Constants.GetInt(5218)] = ResourceStrings.ReadString(3102);
                retVal[Constants.GetInt(5222)] = ResourceStrings.ReadString(5788);
            }
            else if (myState == ResourceStrings.ReadString(3093))
            {
                retVal[Constants.GetInt(5226)] = ResourceStrings.ReadString(3102);
                retVal[Constants.GetInt(5230)] = ResourceStrings.ReadString(5788);
                retVal[Constants.GetInt(5234)] = ResourceStrings.ReadString(3082);
            }
            else if (myState == ResourceStrings.ReadString(3102))
            {
                retVal[Constants.GetInt(5238)] = ResourceStrings.ReadString(5788);
                retVal[Constants.GetInt(5242)] = ResourceStrings.ReadString(3082);
                retVal[Constants.GetInt(5246)] = ResourceStrings.ReadString(3093);
            }
            else
            {
                retVal[Constants.GetInt(5250)] = ResourceStrings.ReadString(3082);
                retVal[Constants.GetInt(5254)] = ResourceStrings.ReadString(3093);
                retVal[Constants.GetInt(5258)] = ResourceStrings.ReadString(3102);
            }
            return retVal;
        }

        /// <summary>
        /// Defines the cycle 3082, then 3093, then 3102, then 5788, then back to 3082. Any string
        /// not among the first three, including the fourth state, maps to 3082. A null state throws
        /// NullReferenceException at the first Equals call.
        /// </summary>
        public string NextChoice(string state)
        {
            if (state.Equals(ResourceStrings.ReadString(3082)))
                return ResourceStrings.ReadString(3093);
            else if ((state.Equals(ResourceStrings.ReadString(3093))))
                return ResourceStrings.ReadString(3102);
            else if (state.Equals(ResourceStrings.ReadString(3102)))
                return ResourceStrings.ReadString(5788);
            return ResourceStrings.ReadString(3082);
        }

        /// <summary>
        /// Counts the NextChoice steps from fromState to toState, then takes the same number of
        /// steps starting from state 3102 and returns where it lands. For example, going from 3082
        /// to 3102 takes two NextChoice calls. The first loop ends only if toState is reached by
        /// repeated NextChoice, which holds when toState is one of the four states or equals
        /// fromState.
        /// </summary>
        public string ResolveWinner(string fromState, string toState)
        {
            string xState = fromState;
            string yState = toState;

            int y = Constants.GetInt(5262);
            while (xState != yState)
            {
                xState = NextChoice(xState);
                y += Constants.GetInt(5266);
            }


            string ret = ResourceStrings.ReadString(3102);
            // This loop runs while index is below y, so how many moves it makes depends on the
            // counter's start and step constants as well as on the distance.
            for (int index = Constants.GetInt(5270); index < y; index += Constants.GetInt(5274))
            {
                ret = NextChoice(ret);
            }
            return ret;
        }

        /// <summary>
        /// Performs the same walk as the first half of ResolveWinner and returns only the counter.
        /// The same reachability rule decides whether the loop ends.
        /// </summary>
        public int CountStepsBetween(string fromState, string toState)
        {
            string xState = fromState;
            string yState = toState;

            int rotateValue = Constants.GetInt(5278);
            while (xState != yState)
            {
                xState = NextChoice(xState);
                rotateValue += Constants.GetInt(5282);
            }
            return rotateValue;
        }

        /// <summary>
        /// A fixed lookup over all 16 ordered pairs of the four states. If either string is not one
        /// of them, the 5286 default is returned.
        /// </summary>
        private int ResolveOutcome(string fromState, string toState)
        {
            Int32 ret = Constants.GetInt(5286);
            if (fromState == ResourceStrings.ReadString(3082))
            {
                if (toState == ResourceStrings.ReadString(3082))
                    ret = Constants.GetInt(5290);
                else if (toState == ResourceStrings.ReadString(3093))
                    ret = Constants.GetInt(5294);
                else if (toState == ResourceStrings.ReadString(3102))
                    ret = Constants.GetInt(5298);
                else if (toState == ResourceStrings.ReadString(5788))
                    ret = Constants.GetInt(5302);
            }
            else if (fromState == ResourceStrings.ReadString(3093))
            {
                if (toState == ResourceStrings.ReadString(3093))
                    ret = Constants.GetInt(5306);
                else if (toState == ResourceStrings.ReadString(3102))
                    ret = Constants.GetInt(5310);
                else if (toState == ResourceStrings.ReadString(5788))
                    ret = Constants.GetInt(5314);
                else if (toState == ResourceStrings.ReadString(3082))
                    ret = Constants.GetInt(5318);
            }
            else if (fromState == ResourceStrings.ReadString(3102))
            {
                if (toState == ResourceStrings.ReadString(3102))
                    ret = Constants.GetInt(5322);
                else if (toState == ResourceStrings.ReadString(5788))
                    ret = Constants.GetInt(5326);
                else if (toState == ResourceStrings.ReadString(3082))
                    ret = Constants.GetInt(5330);
                else if (toState == ResourceStrings.ReadString(3093))
                    ret = Constants.GetInt(5334);
            }
            else if (fromState == ResourceStrings.ReadString(5788))
            {
                if (toState == ResourceStrings.ReadString(5788))
                    ret = Constants.GetInt(5338);
                else if (toState == ResourceStrings.ReadString(3082))
                    ret = Constants.GetInt(5342);
                else if (toState == ResourceStrings.ReadString(3093))
                    ret = Constants.GetInt(5346);
                else if (toState == ResourceStrings.ReadString(3102))
                    ret = Constants.GetInt(5350);
            }

            return ret;
        }
        /// <summary>
        /// Maps a state to its button: 3082 to firstChoiceButton, 3102 to secondChoiceButton and
        /// 3093 to exitButton. The fourth state and any other string map to fallbackButton.
        /// </summary>
        private Button GetButtonFor(string state)
        {
            if (state == ResourceStrings.ReadString(3082))
                return firstChoiceButton;
            else if (state == ResourceStrings.ReadString(3102))
                return secondChoiceButton;
            else if (state == ResourceStrings.ReadString(3093))
                return exitButton;
            else
                return fallbackButton;
        }
    }
}
