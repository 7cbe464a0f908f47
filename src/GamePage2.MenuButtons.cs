/*
 * Handles the page's menu and card buttons. Each handler parses the clicked button's Tag as an
 * integer and sets the button's enabled state from a configured constant, then works on the shared
 * Player, timeTimer, Board children, board cards and currentCard. OnbtnClick dispatches menu
 * actions, and its case 4 builds a row of image buttons on Board that are wired to OnbtnClick1.
 * Cases 4 and 5 both trim Board children above baseIndex. OnbtnClick1 and OnbtnClick2 map a Tag to
 * a card on board and store it in currentCard, then either show a joker image or report the card
 * through SendMessage.
 */
namespace App
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System;
    using System.Linq;

    public sealed partial class GamePage2 : Page
    {
        // CLASS METHODS

        private void OnbtnClick(object sender, RoutedEventArgs e)
        {
            // The cast throws InvalidCastException if this handler is attached to anything other
            // than a Button.
            Button senderButton = (Button)sender;
            senderButton.IsEnabled = Constants.GetInt(4750) != 0;

            // int.Parse throws FormatException for a non-numeric Tag, and a null Tag throws
            // NullReferenceException before parsing.
            int selectedAction = int.Parse(senderButton.Tag.ToString());

            // Only Tags 0 to 5 act; any other value leaves the switch with just the enabled-state
            // change applied.
            switch(selectedAction)
            {
                // Cases 0 to 3 differ only in the resource string sent, and each halts playback
                // and the timer first.
                case 0:

                    Player.Stop();
                    timeTimer.Stop();
                    SendMessage(ResourceStrings.ReadString(8687));
                    break;

                case 1:

                    Player.Stop();
                    timeTimer.Stop();
                    SendMessage(ResourceStrings.ReadString(8736));
                    break;

                case 2:

                    Player.Stop();
                    timeTimer.Stop();
                    SendMessage(ResourceStrings.ReadString(8791));
                    break;

                case 3:

                    Player.Stop();
                    timeTimer.Stop();
                    SendMessage(ResourceStrings.ReadString(8842));
                    break;

                case 4:

                    StatusText.Text = ResourceStrings.ReadString(8893);

                    // The count is taken before removal because each pass shrinks Board.Children.
                    // The loop counter only counts passes from baseIndex plus an offset up to that
                    // original count, and each pass removes near the end, so children at lower
                    // indices survive.
                    int cntCanvasBoard = Board.Children.Count();

                    for (int cntIdx = baseIndex + Constants.GetInt(4754); cntIdx < cntCanvasBoard; cntIdx += Constants.GetInt(4762))
                    {
                        Board.Children.RemoveAt(Board.Children.Count() - Constants.GetInt(4758));
                    }

                    // Above a column threshold, handlers are detached from buttons found a fixed
                    // distance back from the end, counting down; each of those children must be a
                    // Button or the cast throws.
                    if(columns > Constants.GetInt(4766))
                    {
                        for (int cntIdx = Constants.GetInt(4770); cntIdx > Constants.GetInt(4778); cntIdx -= Constants.GetInt(4774))
                        {
                            Button button = (Button)Board.Children.ElementAt(Board.Children.Count() - cntIdx);

                            // Removing with a freshly built delegate works because delegate
                            // equality compares target and method, not instance.
                            button.MouseEnter -= new MouseEventHandler(OnMouseEnter);
                            button.Click -= new RoutedEventHandler(OnbtnClick2);
                            button.MouseLeave -= new MouseEventHandler(OnMouseLeave);
                        }
                    }

                    Button[] buttons = new Button[Constants.GetInt(4782)];
                    Image[] images = new Image[Constants.GetInt(4786)];

                    // The index is advanced inside the body rather than in the header. cntTwo
                    // accumulates a horizontal offset, so each button's left margin grows by the
                    // step from 4850; with a step of 10, the third button would sit 20 units right
                    // of the first.
                    for (int cntIdx = Constants.GetInt(4790), cntTwo = Constants.GetInt(4794); cntIdx < Constants.GetInt(4854); )
                    {
                        buttons[cntIdx] = new Button();
                        images[cntIdx] = new Image();
                        images[cntIdx].SetValue(Image.SourceProperty, new BitmapImage(new Uri(ResourceStrings.ReadString(559), (UriKind)Constants.GetInt(4798))));
                        buttons[cntIdx].Content = images[cntIdx];
                        buttons[cntIdx].Width = Constants.GetDouble(4802);
                        buttons[cntIdx].Height = Constants.GetDouble(4810);
                        // The array index becomes the Tag, which OnbtnClick1 parses back and
                        // offsets to find the matching card.
                        buttons[cntIdx].Tag = cntIdx.ToString();
                        buttons[cntIdx].Margin = new Thickness(Constants.GetInt(4818) + cntTwo, Constants.GetDouble(4822), Constants.GetDouble(4830), Constants.GetDouble(4838));
                        buttons[cntIdx].MouseEnter += new MouseEventHandler(OnMouseEnter);
                        buttons[cntIdx].Click += new RoutedEventHandler(OnbtnClick1);
                        buttons[cntIdx].MouseLeave += new MouseEventHandler(OnMouseLeave);
                        Board.Children.Add(buttons[cntIdx]);

                        cntIdx += Constants.GetInt(4846);
                        cntTwo += Constants.GetInt(4850);
                    }
                    break;

                case 5:

                    Player.Stop();
                    timeTimer.Stop();

                    int cntCanvasBoardReset = Board.Children.Count();

                    // Unlike case 4, trimming starts at baseIndex itself, so the loop runs one
                    // pass for each child from baseIndex up to the original count.
                    for (int cntIdx = baseIndex; cntIdx < cntCanvasBoardReset; cntIdx += Constants.GetInt(4862))
                    {
                        Board.Children.RemoveAt(Board.Children.Count() - Constants.GetInt(4858));
                    }

                    SendMessage(ResourceStrings.ReadString(6243));
                    break;
            }
        }

        /// <summary>
        /// Handles the image buttons created in case 4 of OnbtnClick, stopping playback and the
        /// timer before revealing the card.
        /// </summary>
        private void OnbtnClick1(object sender, RoutedEventArgs e)
        {
            Player.Stop();
            timeTimer.Stop();

            Button senderButton = (Button)sender;
            senderButton.IsEnabled = Constants.GetInt(4866) != 0;

            int selectedAction = int.Parse(senderButton.Tag.ToString());
            // The Tag plus a constant offset gives the board card index. currentCard receives a
            // new ValueCapture built from the card's initial value and target, not the board's own
            // instance.
            ValueCapture selectedCard = board.GetCard(Constants.GetInt(4870) + selectedAction);
            currentCard = new ValueCapture(selectedCard.GetInitialValue(), selectedCard.GetTarget());


            // For a joker, the button's content becomes the card image and a fixed message is
            // shown; the method returns without calling SendMessage.
            if (CardUtilities.IsJoker(selectedCard))
            {
                Image imageChild = new Image();
                Uri uriCardImage = new Uri(CardUtilities.FormatCard(selectedCard), (UriKind)Constants.GetInt(4874));
                ImageSource imageSource = new BitmapImage(uriCardImage);
                imageChild.SetValue(Image.SourceProperty, imageSource);
                senderButton.Content = imageChild;

                CardUtilities.ShowNextMessage(ResourceStrings.ReadString(8974), ResourceStrings.ReadString(8993));
                return;
            }

            else
            {
                Rank rank = selectedCard.GetTarget();
                string title = ResourceStrings.ReadString(3809);

                // The pieces are joined with no separator, so the Environment.NewLine entry is
                // what puts the card-name part and the suit-name part on separate lines.
                string[] lines = new string[Constants.GetInt(4878)];
                lines[Constants.GetInt(4882)] = ResourceStrings.ReadString(9118);
                lines[Constants.GetInt(4886)] = CardUtilities.CardName(selectedCard);
                lines[Constants.GetInt(4890)] = ResourceStrings.ReadString(3881);
                lines[Constants.GetInt(4894)] = Environment.NewLine;
                lines[Constants.GetInt(4898)] = ResourceStrings.ReadString(3884);
                lines[Constants.GetInt(4902)] = CardUtilities.SuitName(selectedCard.GetTarget());
                lines[Constants.GetInt(4906)] = ResourceStrings.ReadString(3881);

                CardUtilities.ShowNextMessage(title, string.Concat(lines));

                // Reports the suit name of the selected card's target along with the card name of
                // currentCard.
                SendMessage(string.Concat(ResourceStrings.ReadString(9169),
                                          CardUtilities.SuitName(rank),
                                          ResourceStrings.ReadString(6638),
                                          CardUtilities.CardName(currentCard)));
            }
        }

        /// <summary>
        /// This is the click handler detached in case 4. It indexes board directly by Tag with no
        /// offset and leaves Player and timeTimer running.
        /// </summary>
        private void OnbtnClick2(object sender, RoutedEventArgs e)
        {
            Button senderButton = (Button)sender;
            senderButton.IsEnabled = Constants.GetInt(4910) != 0;

            int selectedAction = int.Parse(senderButton.Tag.ToString());

            ValueCapture selectedCard = board.GetCard(selectedAction);
            currentCard = new ValueCapture(selectedCard.GetInitialValue(), selectedCard.GetTarget());

            if (CardUtilities.IsJoker(selectedCard))
            {
                Image imageChild = new Image();
                Uri uriCardImage = new Uri(CardUtilities.FormatCard(selectedCard), (UriKind)Constants.GetInt(4914));
                ImageSource imageSource = new BitmapImage(uriCardImage);
                imageChild.SetValue(Image.SourceProperty, imageSource);
                senderButton.Content = imageChild;
                // The enabled state is set a second time after the content swap, this time from a
                // separate constant.
                senderButton.IsEnabled = Constants.GetInt(4918) != 0;
                CardUtilities.ShowNextMessage(ResourceStrings.ReadString(8974), ResourceStrings.ReadString(8993));
                return;
            }

            Rank rank = selectedCard.GetTarget();

            SendMessage(string.Concat(ResourceStrings.ReadString(9169),
                                      CardUtilities.SuitName(rank),
                                      ResourceStrings.ReadString(6638),
                                      CardUtilities.CardName(currentCard)));
        }

        private void OnBtnClickShuffleAgain(object sender, RoutedEventArgs e)
        {
            Player.Stop();
            timeTimer.Stop();

            Button senderButton = (Button)sender;
            senderButton.IsEnabled = Constants.GetInt(4922) != 0;

            int selectedAction = int.Parse(senderButton.Tag.ToString());

            // Tag 0 selects the first message, and any other integer Tag falls through to the
            // second.
            if(selectedAction == 0)
            {
                SendMessage(ResourceStrings.ReadString(9198));
                return;
            }

            SendMessage(ResourceStrings.ReadString(9253));
        }
    }
}
