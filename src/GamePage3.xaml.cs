/*
 * Connects this page's named XAML elements to fields, then handles card-button clicks and hover. A
 * click reads the ValueCapture in the button's Tag. It may reject the click with a message.
 * Otherwise it records the move in blinkSteps and buttonNames, updates which suits the board
 * enables or locks, renders it, advances activeMode and passes up to the last four moves to
 * PlayCue. The hover handlers raise or lower a button by 50 pixels between fixed top margins.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;

using System.Windows.Shapes;
using System.Windows.Browser;
using System.Windows.Media.Animation;
using System.Windows.Resources;
using System.Linq;

namespace App
{
    public sealed partial class GamePage3 : Page
    {
        /// <summary>
        /// The initialized flag makes repeat calls return at once, so the XAML is loaded and the
        /// fields are assigned only once; a name that FindName cannot find leaves its field null.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent()
        {
            if (this.initialized)
            {
                return;
            }
            this.initialized = true;
            System.Windows.Application.LoadComponent(this, new Uri("/CSApp;component/ObsaTecTestPage.xaml", System.UriKind.Relative));
            this.RootGrid = (Grid)base.FindName("LayoutRoot");

            this.BoardCanvas = (Canvas)base.FindName("b");
            this.Slot1 = (Rectangle)base.FindName("Border2");
            this.Slot2 = (Rectangle)base.FindName("Border4");
            this.Foundation1Slot = (Rectangle)base.FindName("Border3");

            this.Foundation2Slot = (Rectangle)base.FindName("Border5");
            this.Foundation3Slot = (Rectangle)base.FindName("Border6");
            this.Foundation4Slot = (Rectangle)base.FindName("Border7");

            this.Slot7 = (Rectangle)base.FindName("Border8");
            this.Slot8 = (Rectangle)base.FindName("Border9");

            this.HighlightEllipse = (Ellipse)base.FindName("playerButton");

            this.ScoreText = (TextBlock)base.FindName("playerHealthBar");
            this.TimeText = (TextBlock)base.FindName("playerScoreBar");

            this.DragOverlay = (Rectangle)base.FindName("Border10");


            this.MovesText = (TextBlock)base.FindName("btnRed");
            this.BestTimeText = (TextBlock)base.FindName("btnBlue");
            this.NameText3 = (TextBlock)base.FindName("btnLandrabbit");
            this.NameText4 = (TextBlock)base.FindName("btnYellow");
            this.HintText = (TextBlock)base.FindName("btnGreen");

            this.ErrorSound = (MediaElement)base.FindName("ColorRed");
            this.FlipSound = (MediaElement)base.FindName("ColorBlue");
            this.BonusSound = (MediaElement)base.FindName("ColorYellow");
            this.ErrorSound2 = (MediaElement)base.FindName("ColorGreen");

            this.DealCountText = (TextBlock)base.FindName("btn_SoundOn");
            this.FoundationCountText = (TextBlock)base.FindName("btnRestart");
            this.MaskEllipse = (Ellipse)base.FindName("speedButton");

            this.NewGameButton = (Button)base.FindName("start");

            this.BoardFrame = (Rectangle)base.FindName("TestPageBackgroundGrid");
        }


        /// <summary>
        /// Called when the the user selects one of the colours
        /// </summary>
        /// <param name="sender">The button that was pressed</param>
        /// <param name="e">mouse click event data</param>
        private void OnBtnClick(object sender, RoutedEventArgs e)
        {
            // This happens before any check, so the mask is already shown when a rejected click
            // returns early below.
            MaskEllipse.Visibility = Visibility.Visible;

            Button clickedButton = (Button) sender;

            // retrieves the card stored in the button's 'Tag'
            ValueCapture playerPressed = (ValueCapture)clickedButton.Tag;

            // When OptionTwo is set, the turn is forced to Rank.Fourth before any checks run, unless
            // the game is over.
            if(SettingsStore.OptionTwo){
            
                if(!gameOver){
            
                    currentPlayer = Rank.Fourth;
                
                }
            
            }


            // Zero means no earlier move is consulted; a positive value counts back from the end
            // of blinkSteps, so with 5 entries and repeatMove 2, index 3 (second from the end) is
            // read.
            int repeatMove = GetRotationOffset(previousCode, activeMode);


            ValueCapture temp;

            if (repeatMove != 0)
            {
                if (!CardUtilities.IsJoker(playerPressed))
                {
                    // ElementAt throws if repeatMove exceeds the number of recorded moves.
                    temp = blinkSteps.ElementAt(blinkSteps.Count() - repeatMove);

                    // q holds the ranks of board cards that pass MatchesJokerFlag1. It is
                    // enumerated lazily at each Contains call.
                    IEnumerable<Rank> q = board.GetCards(true).Where(MatchesJokerFlag1).Select(SelectTarget1);
                    // After a joker move, if currentPlayer's rank is still among the board cards
                    // passing MatchesJokerFlag1, only a card targeting currentPlayer is accepted.
                    if (CardUtilities.IsJoker(temp))
                    {
                        if (q.Contains(currentPlayer))
                        {
                            if (playerPressed.GetTarget() != currentPlayer)
                            {
                                CardUtilities.ShowNextMessage("Hold on!", "Your " + CardUtilities.SuitName(currentPlayer) + " is still on the move!");
                                return;
                            }

                        }
                    }

                    // After a non-joker move whose target is still in q, only a card with that
                    // same target is accepted.
                    if (!CardUtilities.IsJoker(temp))
                    {
                        if (q.Contains(temp.GetTarget()))
                        {
                            if (playerPressed.GetTarget() != temp.GetTarget())
                            {
                                IEnumerable<Rank> canMove = board.GetCards(true).Where(IsJokerCard1).Select(SelectTarget2);
                                if (canMove.Count() != 0)
                                {
                                    CardUtilities.ShowNextMessage("Hold on!", "Your " + CardUtilities.SuitName(temp.GetTarget()) + " is still on the move!");
                                    return;
                                }
                                else
                                {
                                    CardUtilities.ShowNextMessage("Hold on!", "Your " + CardUtilities.SuitName(temp.GetTarget()) + " is still on the move!");
                                    return;
                                }


                            }

                        }
                    }
                }
            }

            // A new ValueCapture is recorded, so the history holds its own object rather than the
            // button's Tag.
            ValueCapture nextMove = new ValueCapture(playerPressed.GetInitialValue(), playerPressed.GetTarget());

            // Once a move is accepted, these three handlers are removed from every card button, so
            // these methods handle no further clicks or hovers on them.
            for (int i = 0; i < cardButtons.Length; i++)
            {
                cardButtons[i].MouseEnter -= OnMouseEnter;
                cardButtons[i].Click -= OnBtnClick;
                cardButtons[i].MouseLeave -= OnMouseLeave;
            }
            if (repeatMove > 0)
            {
                // This is the same earlier move checked above, read before nextMove is appended.
                ValueCapture recordMove = blinkSteps.ElementAt(blinkSteps.Count() - repeatMove);
                if (CardUtilities.IsJoker(recordMove))
                    if (nextMove.GetTarget() != currentPlayer)
                    {

                        board.SetSuitEnabled(currentPlayer);

                    }
                if (!CardUtilities.IsJoker(recordMove))
                    if (recordMove.GetTarget() != nextMove.GetTarget())
                    {
                        board.SetSuitEnabled(recordMove.GetTarget());
                    }

            }


            // The suit is locked only when it differs from currentPlayer and the initial value is
            // positive; zero or negative leaves it unlocked.
            if (nextMove.GetTarget() != currentPlayer)
            {

                if (nextMove.GetInitialValue() > 0)
                {
                    board.SetSuitLocked(nextMove.GetTarget());
                }
            }
            board.MarkDealt(nextMove);
            // blinkSteps and buttonNames each gain one entry per accepted move and stay the same
            // length.
            blinkSteps.Add(nextMove);
            buttonNames.Add(activeMode);


            RenderPile(board, nextMove, activeMode);
            // The mode advances only after RenderPile, so the move is drawn under the mode it was
            // made in.
            activeMode = GetNextKey(activeMode);

            // PlayCue gets the last repeatMove+1 moves, oldest first, with nextMove last and null
            // padding. For repeatMove 2 it gets Count-3, Count-2, then nextMove at Count-1. Any
            // value of 3 or more takes the four-move branch.
            if (repeatMove == 0)
            {
                PlayCue(board, repeatMove, nextMove, null, null, null);
            }
            else if (repeatMove == 1)
            {
                PlayCue(board, repeatMove, blinkSteps.ElementAt(blinkSteps.Count() - 2), nextMove, null, null);
            }
            else if (repeatMove == 2)
            {
                PlayCue(board, repeatMove, blinkSteps.ElementAt(blinkSteps.Count() - 3), blinkSteps.ElementAt(blinkSteps.Count() - 2), nextMove, null);
            }
            else
            {
                PlayCue(board, repeatMove, blinkSteps.ElementAt(blinkSteps.Count() - 4), blinkSteps.ElementAt(blinkSteps.Count() - 3), blinkSteps.ElementAt(blinkSteps.Count() - 2), nextMove);
            }

            // blinkIndex is reset to 1 when the advanced mode equals previousCode.
            if (activeMode.Equals(previousCode))
            {
                blinkIndex = 1;
            }

            // Stopping before starting makes the timer's interval count again from this click.
            CardUtilities.RefreshTimer.Stop();
            CardUtilities.RefreshTimer.Start();


            // This is reached only on the accepted path; every rejection returns before it.
            blinkFinished = true;
        }

        /// <summary>
        /// Called whenthe mouse enters the bounds of a button
        /// </summary>
        /// <param name="sender">Button that has had the mouse enter its bounds</param>
        /// <param name="e">Mouse emter event data</param>
        private void OnMouseEnter(object sender, MouseEventArgs e)
        {
            Button hoveredButton = (Button)sender;

            // set mouse cursor
            hoveredButton.Cursor = Cursors.Hand;

            // moves rectange up 50 pixel
            if (hoveredButton.Margin.Top == 534 || hoveredButton.Margin.Top == 584)
            {
                // The margin is compared exactly, so only tops of 534 or 584 move up, to 484 or
                // 534; any other margin is left as is.
                hoveredButton.Margin = new Thickness(hoveredButton.Margin.Left, hoveredButton.Margin.Top - 50, hoveredButton.Margin.Right, hoveredButton.Margin.Bottom);
            }
        }

        /// <summary>
        /// Called when the mouse leaves the bounds of a button
        /// </summary>
        /// <param name="sender">Button instance that the was the scope that the mouse has left</param>
        /// <param name="e">Mouse leave event instance</param>
        private void OnMouseLeave(object sender, MouseEventArgs e)
        {
            Button hoveredButton = (Button)sender;

            // revert mouse cursor back to original state
            hoveredButton.Cursor = null;
            // moves rectangle down 50 pixels
            if (hoveredButton.Margin.Top == 484 || hoveredButton.Margin.Top == 534)
            {
                // This mirrors OnMouseEnter: a top of 484 returns to 534 and 534 to 584, so a rest
                // position at 534 also drops when the mouse leaves.
                hoveredButton.Margin = new Thickness(hoveredButton.Margin.Left, hoveredButton.Margin.Top + 50, hoveredButton.Margin.Right, hoveredButton.Margin.Bottom);
            }
        }
    }
}
