/*
 * Builds and refreshes a board of card buttons on the Board panel. BuildBoard fills the shared
 * buttons and images arrays with four runs of buttons: two spaced horizontally through the left
 * margin and two spaced vertically through the top margin. All of them start with one fixed image.
 * BuildBoard then creates cancelButton and adds it to the board only under certain conditions.
 * ArrangeTiles later updates the run chosen by a seat: it sets the seat's own button to the played
 * card, fills slots from that seat's offset, and resets the unused slots after them. BuildBoard
 * must run first, because ArrangeTiles indexes into the arrays it fills.
 */
namespace App
{
    public sealed partial class GamePage2 : System.Windows.Controls.Page
    {
        /// <summary>
        /// Refreshes one seat's run of buttons. It sets the seat's own button to the played card,
        /// picks the run by seat, fills up to count slots from the board or with the fixed image,
        /// and then resets every slot after the last one filled.
        /// </summary>
        void ArrangeTiles(ValueCapture card, string seat, int count)
        {
            System.Windows.Controls.Button button = GetButtonFor(seat);

            // A card equal to the fixed card built from two constants leaves the seat's button
            // untouched; any other card replaces the button's content with its image and sets its
            // visibility.
            if (!CardUtilities.CardsEqual(card, new ValueCapture(Constants.GetInt32(5354) , (Rank)Constants.GetInt32(5358))))
            {
                // The card is rebuilt from its initial value and target so that
                // CardUtilities.FormatCard can produce the image URI string from it.
                ValueCapture playedCard = new ValueCapture(card.GetInitialValue(), card.GetTarget());
                System.Windows.Controls.Image image = new System.Windows.Controls.Image();
                image.SetValue(System.Windows.Controls.Image.SourceProperty, new System.Windows.Media.Imaging.BitmapImage(new System.Uri(CardUtilities.FormatCard(playedCard), (System.UriKind)Constants.GetInt32(5362))));
                button.Content = image;
                button.Visibility = (System.Windows.Visibility)Constants.GetInt32(5366);

            }
            // This default offset stays in use when the seat matches none of the four compared
            // ids; otherwise each id selects the start of its own block in buttons and images.
            int offset = Constants.GetInt32(5370);
            if (seat == ResourceStrings.ReadString(3082))
            {
                offset = Constants.GetInt32(5374);
            }
            else if (seat == ResourceStrings.ReadString(3102))
            {
                offset = Constants.GetInt32(5378);
            }
            else if (seat == ResourceStrings.ReadString(5788))
            {
                offset = Constants.GetInt32(5382);
            }
            else if (seat == ResourceStrings.ReadString(3093))
            {
                offset = Constants.GetInt32(5386);
            }
            // For this seat the count argument is ignored and replaced by a constant, so the loop
            // walks a fixed number of board positions.
            if (seat == ResourceStrings.ReadString(3102))
            {
                count = Constants.GetInt32(5390);
            }
            // Holds the slot after the last one filled. If the loop body never reaches the slot
            // step, the reset loop below starts from this initial value instead.
            int nextSlot = Constants.GetInt32(5394);
            // index walks board positions while slot walks buttons. slot only advances at the end
            // of the body, so a continue skips a position without using a slot, and later cards
            // pack into consecutive slots.
            for (int index = Constants.GetInt32(5398), slot = Constants.GetInt32(5402); index < count; index += Constants.GetInt32(5446))
            {
                // Only a slot whose visibility equals this one constant is switched to the other
                // value; slots already in another state keep it.
                if ((int)buttons[offset + slot].Visibility == Constants.GetInt32(5406))
                {
                    buttons[offset + slot].Visibility = (System.Windows.Visibility)Constants.GetInt32(5410);
                }
                if (seat == ResourceStrings.ReadString(3102))
                {
                    // Positions the board reports as dealt are skipped, and no slot is consumed
                    // for them.
                    if (board.IsDealt(index))
                    {
                        continue;
                    }
                    // The button's Tag keeps the card its image shows, so the button itself
                    // carries which card it displays.
                    ValueCapture shownCard = new ValueCapture(board.GetCard(index).GetInitialValue(), board.GetCard(index).GetTarget());
                    images[offset + slot].SetValue(System.Windows.Controls.Image.SourceProperty, new System.Windows.Media.Imaging.BitmapImage(new System.Uri(CardUtilities.FormatCard(shownCard), (System.UriKind)Constants.GetInt32(5414))));
                    buttons[offset + slot].Tag = shownCard;
                }
                else
                {
                    // Seats other than the board seat get the same fixed image source that
                    // BuildBoard gives every slot, so their cards' faces are not shown.
                    images[offset + slot].SetValue(System.Windows.Controls.Image.SourceProperty, new System.Windows.Media.Imaging.BitmapImage(new System.Uri(ResourceStrings.ReadString(559), (System.UriKind)Constants.GetInt32(5418))));
                }
                buttons[offset + slot].Content = images[offset + slot];
                if (seat == ResourceStrings.ReadString(3102))
                {
                    ValueCapture dealtCard = new ValueCapture(board.GetCard(index).GetInitialValue(), board.GetCard(index).GetTarget());
                    // Only the top margin changes. It takes one constant when columns is above a
                    // threshold and the card equals currentCard, and a different one otherwise, so
                    // the matching card sits at a different height from the rest.
                    if (columns > Constants.GetInt32(5422) && CardUtilities.CardsEqual(dealtCard, currentCard))
                    {
                        buttons[offset + slot].Margin = new System.Windows.Thickness(buttons[offset + slot].Margin.Left, Constants.GetDouble(5426), buttons[offset + slot].Margin.Right, buttons[offset + slot].Margin.Bottom);
                    }
                    else
                    {
                        buttons[offset + slot].Margin = new System.Windows.Thickness(buttons[offset + slot].Margin.Left, Constants.GetDouble(5434), buttons[offset + slot].Margin.Right, buttons[offset + slot].Margin.Bottom);
                    }

                }
                slot += Constants.GetInt32(5442);
                // Updated on every slot step, so after the loop it points just past the last slot
                // filled. For example, three undealt cards with a zero start and a step of one
                // leave it at 3.
                nextSlot = slot;
            }
            // Resets the slots from nextSlot up to a fixed bound, so slots filled by an earlier
            // call with a larger count don't keep their old state. offset plus this bound must
            // stay within the arrays.
            for (int remaining = nextSlot; remaining < Constants.GetInt32(5458); remaining += Constants.GetInt32(5454))
            {
                buttons[offset + remaining].Visibility = (System.Windows.Visibility)Constants.GetInt32(5450);
            }
        }
        
        /// <summary>
        /// Creates every board button with the fixed image, size and margin for its run. value,
        /// seat and showCancel only decide whether the cancel button is placed on Board.
        /// </summary>
        public void BuildBoard(int value, string seat, bool showCancel)
        {
            int firstRowIndex = Constants.GetInt32(5462);
            // First horizontal run: each step fills the next index between constant bounds and
            // adds firstRowOffset to the left margin, spacing the buttons sideways.
            for (int firstRowOffset = Constants.GetInt32(5466); firstRowIndex < Constants.GetInt32(5530); firstRowIndex += Constants.GetInt32(5522), firstRowOffset += Constants.GetInt32(5526))
            {
                buttons[firstRowIndex] = new System.Windows.Controls.Button();
                images[firstRowIndex] = new System.Windows.Controls.Image();
                images[firstRowIndex].SetValue(System.Windows.Controls.Image.SourceProperty, new System.Windows.Media.Imaging.BitmapImage(new System.Uri(ResourceStrings.ReadString(559), (System.UriKind)Constants.GetInt32(5470))));
                buttons[firstRowIndex].Content = images[firstRowIndex];
                buttons[firstRowIndex].Width = Constants.GetDouble(5474);
                buttons[firstRowIndex].Height = Constants.GetDouble(5482);
                buttons[firstRowIndex].Margin = new System.Windows.Thickness(Constants.GetInt32(5490) + firstRowOffset, Constants.GetDouble(5494), Constants.GetDouble(5502), Constants.GetDouble(5510));
                buttons[firstRowIndex].Visibility = (System.Windows.Visibility)Constants.GetInt32(5518);
                Board.Children.Add(buttons[firstRowIndex]);
            }
            // Second horizontal run, built the same way over its own index range and with its own
            // top margin.
            for (int secondRowIndex = Constants.GetInt32(5534), secondRowOffset = Constants.GetInt32(5538); secondRowIndex < Constants.GetInt32(5602); secondRowIndex += Constants.GetInt32(5594), secondRowOffset += Constants.GetInt32(5598))
            {
                buttons[secondRowIndex] = new System.Windows.Controls.Button();
                images[secondRowIndex] = new System.Windows.Controls.Image();
                images[secondRowIndex].SetValue(System.Windows.Controls.Image.SourceProperty, new System.Windows.Media.Imaging.BitmapImage(new System.Uri(ResourceStrings.ReadString(559), (System.UriKind)Constants.GetInt32(5542))));
                buttons[secondRowIndex].Content = images[secondRowIndex];
                buttons[secondRowIndex].Width = Constants.GetDouble(5546);
                buttons[secondRowIndex].Height = Constants.GetDouble(5554);
                buttons[secondRowIndex].Margin = new System.Windows.Thickness(Constants.GetInt32(5562) + secondRowOffset, Constants.GetDouble(5566), Constants.GetDouble(5574), Constants.GetDouble(5582));
                buttons[secondRowIndex].Visibility = (System.Windows.Visibility)Constants.GetInt32(5590);
                Board.Children.Add(buttons[secondRowIndex]);
            }
            // First vertical run: the offset goes into the top margin instead, which stacks these
            // buttons downward.
            for (int firstColumnIndex = Constants.GetInt32(5606), firstColumnOffset = Constants.GetInt32(5610); firstColumnIndex < Constants.GetInt32(5674); firstColumnIndex += Constants.GetInt32(5666), firstColumnOffset += Constants.GetInt32(5670))
            {
                buttons[firstColumnIndex] = new System.Windows.Controls.Button();
                images[firstColumnIndex] = new System.Windows.Controls.Image();
                images[firstColumnIndex].SetValue(System.Windows.Controls.Image.SourceProperty, new System.Windows.Media.Imaging.BitmapImage(new System.Uri(ResourceStrings.ReadString(559), (System.UriKind)Constants.GetInt32(5614))));
                buttons[firstColumnIndex].Content = images[firstColumnIndex];
                buttons[firstColumnIndex].Width = Constants.GetDouble(5618);
                buttons[firstColumnIndex].Height = Constants.GetDouble(5626);
                buttons[firstColumnIndex].Margin = new System.Windows.Thickness(Constants.GetDouble(5634), Constants.GetInt32(5642) + firstColumnOffset, Constants.GetDouble(5646), Constants.GetDouble(5654));
                buttons[firstColumnIndex].Visibility = (System.Windows.Visibility)Constants.GetInt32(5662);
                Board.Children.Add(buttons[firstColumnIndex]);
            }
            // Second vertical run, stacked the same way over its own index range and left margin.
            for (int secondColumnIndex = Constants.GetInt32(5678), secondColumnOffset = Constants.GetInt32(5682); secondColumnIndex < Constants.GetInt32(5746); secondColumnIndex += Constants.GetInt32(5738), secondColumnOffset += Constants.GetInt32(5742))
            {
                buttons[secondColumnIndex] = new System.Windows.Controls.Button();
                images[secondColumnIndex] = new System.Windows.Controls.Image();
                images[secondColumnIndex].SetValue(System.Windows.Controls.Image.SourceProperty, new System.Windows.Media.Imaging.BitmapImage(new System.Uri(ResourceStrings.ReadString(559), (System.UriKind)Constants.GetInt32(5686))));
                buttons[secondColumnIndex].Content = images[secondColumnIndex];
                buttons[secondColumnIndex].Width = Constants.GetDouble(5690);
                buttons[secondColumnIndex].Height = Constants.GetDouble(5698);
                buttons[secondColumnIndex].Margin = new System.Windows.Thickness(Constants.GetDouble(5706), Constants.GetInt32(5714) + secondColumnOffset, Constants.GetDouble(5718), Constants.GetDouble(5726));
                buttons[secondColumnIndex].Visibility = (System.Windows.Visibility)Constants.GetInt32(5734);
                Board.Children.Add(buttons[secondColumnIndex]);
            }
            cancelButton = new System.Windows.Controls.Button();
            System.Windows.Controls.Image suitImage = new System.Windows.Controls.Image();
            // The cancel button's image comes from CardUtilities.DescribeSuit applied to
            // expectedTag rather than from a card.
            suitImage.SetValue(System.Windows.Controls.Image.SourceProperty, new System.Windows.Media.Imaging.BitmapImage(new System.Uri(CardUtilities.DescribeSuit(expectedTag), (System.UriKind)Constants.GetInt32(5750))));
            cancelButton.Content = suitImage;
            cancelButton.Width = Constants.GetDouble(5754);
            cancelButton.Height = Constants.GetDouble(5762);
            cancelButton.Margin = new System.Windows.Thickness(Constants.GetDouble(5770), Constants.GetDouble(5778), Constants.GetDouble(5786), Constants.GetDouble(5794));
            // The button is placed on Board when value is below a constant, when seat is the same
            // seat id that ArrangeTiles fills from the board, or when showCancel is set. Otherwise
            // it is created and assigned to cancelButton but not shown.
            if (value < Constants.GetInt32(5802) || seat == ResourceStrings.ReadString(3102) || showCancel)
            {
                Board.Children.Add(cancelButton);
            }
        }
    }
}
