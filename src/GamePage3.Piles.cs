using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;


namespace App
{
    /// <summary>
    /// A game page that shows the four piles of the table as rows of clickable card buttons.
    /// </summary>
    public sealed partial class GamePage3 : Page
    {
        /// <summary>
        /// Returns the keys of the three other seats, in turn order, following the given seat key.
        /// </summary>
        private string[] GetRotatedNames(string key)
        {
            // Any key other than A, B or C, including null, is treated as D.
            string[] result = new string[3];
            if (key == "A")
            {
                result[0] = "B"; result[1] = "C"; result[2] = "D";
            }
            else if (key == "B")
            {
                result[0] = "C"; result[1] = "D"; result[2] = "A";
            }
            else if (key == "C")
            {
                result[0] = "D"; result[1] = "A"; result[2] = "B";
            }
            else
            {
                result[0] = "A"; result[1] = "B"; result[2] = "C";
            }
            return result;
        }
        /// <summary>
        /// Returns the four piles in the order seen from the given seat key.
        /// </summary>
        private Deck[] GetRotatedPiles(string key)
        {
            // Each seat shifts the same cycle of north, east, board, waste one place to the left.
            // Keys other than A, B or C fall to the D order.
            Deck[] result = new Deck[4];
            if (key == "A")
            {
                result[0] = northPile; result[1] = eastPile; result[2] = board; result[3] = wastePile;
            }
            else if (key == "B")
            {
                result[0] = eastPile; result[1] = board; result[2] = wastePile; result[3] = northPile;
            }
            else if (key == "C")
            {
                result[0] = board; result[1] = wastePile; result[2] = northPile; result[3] = eastPile;
            }
            else
            {
                result[0] = wastePile; result[1] = northPile; result[2] = eastPile; result[3] = board;
            }
            return result;
        }
        /// <summary>
        /// Finds how many seats the second key lies after the first key in turn order.
        /// </summary>
        private int GetRotationOffset(string pileKey, string otherKey)
        {
            int offset = 0;
            switch (pileKey)
            {
                case "A":
                    switch (otherKey)
                    {
                        case "A": offset = 0; break;
                        case "B": offset = 1; break;
                        case "C": offset = 2; break;
                        case "D": offset = 3; break;
                    }
                    break;
                case "B":
                    switch (otherKey)
                    {
                        case "B": offset = 0; break;
                        case "C": offset = 1; break;
                        case "D": offset = 2; break;
                        case "A": offset = 3; break;
                    }
                    break;
                case "C":
                    switch (otherKey)
                    {
                        case "C": offset = 0; break;
                        case "D": offset = 1; break;
                        case "A": offset = 2; break;
                        case "B": offset = 3; break;
                    }
                    break;
                case "D":
                    switch (otherKey)
                    {
                        case "D": offset = 0; break;
                        case "A": offset = 1; break;
                        case "B": offset = 2; break;
                        case "C": offset = 3; break;
                    }
                    break;
            }
            return offset;
        }

        /// <summary>
        /// Returns the key of the seat that follows the given one.
        /// </summary>
        public string GetNextKey(string key)
        {
            // key.Equals throws on a null key. Any other unknown key maps to "A", which closes the
            // cycle D to A.
            if (key.Equals("A"))
            {
                return "B";
            }
            if (key.Equals("B"))
            {
                return "C";
            }
            if (key.Equals("C"))
            {
                return "D";
            }
            return "A";
        }

        /// <summary>
        /// Finds and returns the button that belongs to the given seat key.
        /// </summary>
        private Button GetButtonFor(string key)
        {
            // Seat D and any unknown key share fallbackButton.
            if (key == "A")
            {
                return pauseButton;
            }
            if (key == "C")
            {
                return hintButton;
            }
            if (key == "B")
            {
                return menuButton;
            }
            return fallbackButton;
        }

        /// <summary>
        /// Shows the top card on the seat's button and the remaining cards of the pile on the card buttons.
        /// </summary>
        private void RenderPile(Deck deck, ValueCapture topCard, string pileKey)
        {
            Button bCurrent = GetButtonFor(pileKey);
            ValueCapture cell;
            Image unknownSquare;
            // A card equal to (0, Unset) means there is no top card, and the seat's button then
            // keeps its previous content and visibility.
            if (!CardUtilities.CardsEqual(topCard, new ValueCapture(0, Rank.Unset)))
            {
                cell = new ValueCapture(topCard.GetInitialValue(), topCard.GetTarget());
                unknownSquare = new Image();
                unknownSquare.SetValue(Image.SourceProperty, new BitmapImage(new Uri(CardUtilities.FormatCard(cell), UriKind.Relative)));
                bCurrent.Content = unknownSquare;
                bCurrent.Visibility = Visibility.Visible;
            }
            int indent = 0;
            //based on the seat, the pile starts at a different button
            switch (pileKey)
            {
                case "A": indent = 0; break;
                case "C": indent = 2; break;
                case "D": indent = 3; break;
                case "B": indent = 1; break;
            }
            int originalIndent = 0;
            int iterator = 0;
            // A pile never spans more than three buttons: each card steps the index by 4, so seat
            // B, with indent 1, fills buttons 1, 5 and 9. The sixteen deck slots are scanned, but
            // only undealt cards take a button, with no gaps between them.
            for (int i = 0; i < 16; i++)
            {
                if (!deck.IsDealt(i))
                {
                    cell = new ValueCapture(deck.GetCard(i).GetInitialValue(), deck.GetCard(i).GetTarget());
                    //the own pile, or every pile when the option is on, shows the card faces
                    if (pileKey == "C" || SettingsStore.OptionTen)
                    {
                        cardImages[indent + iterator].SetValue(Image.SourceProperty, new BitmapImage(new Uri(CardUtilities.FormatCard(cell), UriKind.Relative)));
                    }
                    else
                    {
                        cardImages[indent + iterator].SetValue(Image.SourceProperty, new BitmapImage(new Uri("Images/back.png", UriKind.Relative)));
                    }
                    //add members to the arrays
                    cardButtons[indent + iterator].Content = cardImages[indent + iterator];
                    cardButtons[indent + iterator].Tag = cell;
                    if (pileKey == "C")
                    {
                        // The matching card in the own pile gets a top margin of 240 and every
                        // other card 210. Both branches set the margin, so a card placed by an
                        // earlier call never keeps the old value.
                        if (SettingsStore.OptionTwo && CardUtilities.CardsEqual(cell, lastCell))
                        {
                            cardButtons[indent + iterator].Margin = new Thickness(cardButtons[indent + iterator].Margin.Left, 230 + 10, cardButtons[indent + iterator].Margin.Right, cardButtons[indent + iterator].Margin.Bottom);
                        }
                        else
                        {
                            cardButtons[indent + iterator].Margin = new Thickness(cardButtons[indent + iterator].Margin.Left, 230 - 20, cardButtons[indent + iterator].Margin.Right, cardButtons[indent + iterator].Margin.Bottom);
                        }
                    }
                    iterator += 4;
                    originalIndent = iterator;
                }
            }
            //the buttons left over from a short pile are hidden
            for (int i = originalIndent; i < 12; i += 4)
            {
                cardButtons[indent + i].Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Returns the offset that belongs to the given rank.
        /// </summary>
        private int GetSuitOffset(Rank rank)
        {
            int offset = 0;
            Rank current = rank;
            // Rank.Unset maps to fourthSuitOffset, and any rank not listed here gives 0.
            switch (current)
            {
                case Rank.Third:
                    offset = elapsedSeconds;
                    break;
                case Rank.First:
                    offset = hintCount;
                    break;
                case Rank.Second:
                    offset = thirdSuitOffset;
                    break;
                case Rank.Unset:
                    offset = fourthSuitOffset;
                    break;
            }
            return offset;
        }
        /// <summary>
        /// Returns the pair offset for the seats A and C and the default offset for the others.
        /// </summary>
        private int GetPairOffset(string key)
        {
            // A and C form one pair and get pairOffset. Every other key, including unknown ones,
            // gets defaultOffset, and a null key throws.
            if (key.Equals("A") || key.Equals("C"))
            {
                return pairOffset;
            }
            return defaultOffset;
        }
        /// <summary>
        /// Decides which of three played cards wins. Jokers and cards of the current rank
        /// score highest, cards that don't follow the first card's rank get a fixed score.
        /// </summary>
        private int GetLargestIndex(ValueCapture first, ValueCapture second, ValueCapture third)
        {
            // Scores: a joker or a card whose target equals currentPlayer scores 1000 or more, and
            // any other first card scores its plain value.
            int firstScore;
            if (CardUtilities.IsJoker(first))
            {
                firstScore = 1000;
            }
            else if (first.GetTarget() == currentPlayer)
            {
                firstScore = first.GetInitialValue() + 1000;
            }
            else
            {
                firstScore = first.GetInitialValue();
            }
            //same check here
            int secondScore;
            if (CardUtilities.IsJoker(second))
            {
                secondScore = 1000;
            }
            else if (second.GetTarget() == currentPlayer)
            {
                secondScore = second.GetInitialValue() + 1000;
            }
            else if (second.GetTarget() == first.GetTarget())
            {
                secondScore = second.GetInitialValue();
            }
            else
            {
                secondScore = 2000;
            }
            //same check here
            int thirdScore;
            if (CardUtilities.IsJoker(third))
            {
                thirdScore = 1000;
            }
            else if (third.GetTarget() == currentPlayer)
            {
                thirdScore = third.GetInitialValue() + 1000;
            }
            else if (third.GetTarget() == first.GetTarget())
            {
                thirdScore = third.GetInitialValue();
            }
            else
            {
                thirdScore = 3000;
            }


            // The checks run from first to third, so on a tie the earlier card wins. For example,
            // two jokers as first and second both score 1000, and the first is picked.
            int max;//choosing the one card out of the 3
            if (firstScore == System.Math.Max(firstScore, System.Math.Max(secondScore, thirdScore)))
            {
                max = 0;//first
            }
            else if (secondScore == System.Math.Max(firstScore, System.Math.Max(secondScore, thirdScore)))
            {
                max = 1;//second
            }
            else
            {
                max = 2;//third
            }
            return max;
        }
    }
}
