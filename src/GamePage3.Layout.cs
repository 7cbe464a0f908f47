/*
 * Builds the game board when the page is constructed. The constructor stores the four decks and
 * the other arguments in fields, then sets the page's starting counters and flags from Constants.
 * It creates four control buttons and one button-and-image pair per card, all placed on
 * BoardCanvas. The card pairs share the cardButtons and cardImages arrays, with each of four loops
 * covering its own index range. Afterwards it colours four text blocks by matching mode against
 * resource strings, optionally adds the restart button, and starts the shared refresh timer. When
 * OptionEight is set, it also writes a line of text through IsolatedFileReader.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Threading;

namespace App
{
    public sealed partial class GamePage3 : Page
    {
        /// <summary>
        /// The mode string seeds several fields. The target card is kept as lastCell and also picks
        /// out the matching board card when OptionTwo is on.
        /// </summary>
        public GamePage3(Deck north, Deck waste, Deck east, Deck boardDeck, Rank player, string mode, ValueCapture target)
        {
            // The two arrays are sized from separate constants. Every index that the four card
            // loops below reach must fit in both arrays.
            cardButtons = new Button[Constants.GetInt(13038)];
            cardImages = new Image[Constants.GetInt(13042)];
            restartButton = new Button();
            backImage = new Image();
            blinkSteps = new List<ValueCapture>();
            buttonNames = new List<string>();
            saveSlotName = ResourceStrings.ReadString(19252);
            // InitializeComponent has to run before the next lines, because ErrorSound, FlipSound,
            // BonusSound, ErrorSound2, BoardCanvas and the text blocks are elements it creates
            // from the page markup. Before this call they are null.
            InitializeComponent();
            // Each media element gets a Uri built from a resource string, with the UriKind cast
            // from a constant.
            ErrorSound.Source = new Uri(ResourceStrings.ReadString(11634), (UriKind)Constants.GetInt(13046));
            FlipSound.Source = new Uri(ResourceStrings.ReadString(11713), (UriKind)Constants.GetInt(13050));
            BonusSound.Source = new Uri(ResourceStrings.ReadString(11796), (UriKind)Constants.GetInt(13054));
            ErrorSound2.Source = new Uri(ResourceStrings.ReadString(11883), (UriKind)Constants.GetInt(13058));
            this.northPile = north;
            this.board = boardDeck;
            this.eastPile = east;
            this.wastePile = waste;
            this.currentPlayer = player;
            // The same mode string goes into previousCode, activeMode and hintMessage. The colour
            // and restart-button checks further down test hintMessage, so they see the
            // constructor's mode argument.
            this.previousCode = mode;
            this.activeMode = mode;
            this.hintMessage = mode;
            this.lastCell = target;
            this.lastMoveDescription = hintMessage;
            tableauHeights = new int[Constants.GetInt(13062)];
            // In a chained assignment the rightmost value is assigned to each target in turn. So
            // four entries of tableauHeights, at constant indices, all get the same starting
            // value.
            tableauHeights[Constants.GetInt(13066)] = tableauHeights[Constants.GetInt(13070)] = tableauHeights[Constants.GetInt(13074)] = tableauHeights[Constants.GetInt(13078)] = Constants.GetInt(13082);
            blinkFinished = Constants.GetInt(13086) != 0;
            // Four counters start from one shared value, and the next line gives the two offsets
            // another.
            elapsedSeconds = fourthSuitOffset = thirdSuitOffset = hintCount = Constants.GetInt(13090);
            pairOffset = defaultOffset = Constants.GetInt(13094);
            blinkIndex = Constants.GetInt(13098);
            typedLetters = "";
            dragCurrent = player;
            // Random.Next(n) returns a value from 0 up to n - 1. The cast therefore yields one of
            // the first n Rank values.
            lastPosition = (Rank)CardUtilities.GetRandom().Next(Constants.GetInt(13102));
            gameOver = Constants.GetInt(13106) != 0;
            isPaused = Constants.GetInt(13110) != 0;
            dealCycle = Constants.GetInt(13114);
            // The four control buttons take their size, margin and visibility from constants. They
            // are added to the canvas before any card, so with equal ZIndex the cards draw on top
            // of them.
            hintButton = new Button();
            hintButton.Width = Constants.GetDouble(13118);
            hintButton.Height = Constants.GetDouble(13126);
            hintButton.Margin = new Thickness(Constants.GetDouble(13134), Constants.GetDouble(13142), Constants.GetDouble(13150), Constants.GetDouble(13158));
            hintButton.Visibility = (Visibility)Constants.GetInt(13166);
            BoardCanvas.Children.Add(hintButton);
            fallbackButton = new Button();
            fallbackButton.Width = Constants.GetDouble(13170);
            fallbackButton.Height = Constants.GetDouble(13178);
            fallbackButton.Margin = new Thickness(Constants.GetDouble(13186), Constants.GetDouble(13194), Constants.GetDouble(13202), Constants.GetDouble(13210));
            fallbackButton.Visibility = (Visibility)Constants.GetInt(13218);
            BoardCanvas.Children.Add(fallbackButton);
            pauseButton = new Button();
            pauseButton.Width = Constants.GetDouble(13222);
            pauseButton.Height = Constants.GetDouble(13230);
            pauseButton.Margin = new Thickness(Constants.GetDouble(13238), Constants.GetDouble(13246), Constants.GetDouble(13254), Constants.GetDouble(13262));
            pauseButton.Visibility = (Visibility)Constants.GetInt(13270);
            BoardCanvas.Children.Add(pauseButton);
            menuButton = new Button();
            menuButton.Width = Constants.GetDouble(13274);
            menuButton.Height = Constants.GetDouble(13282);
            menuButton.Margin = new Thickness(Constants.GetDouble(13290), Constants.GetDouble(13298), Constants.GetDouble(13306), Constants.GetDouble(13314));
            menuButton.Visibility = (Visibility)Constants.GetInt(13322);
            BoardCanvas.Children.Add(menuButton);
            /* Buttons */
            for (int i = Constants.GetInt(13326), offset = Constants.GetInt(13330); i < Constants.GetInt(13394); i += Constants.GetInt(13386), offset += Constants.GetInt(13390))
            {
                // A new button and image are made for every index. Each image is placed inside its
                // button, so clicks on the card reach the button.
                cardButtons[i] = new Button();
                cardImages[i] = new Image();
                // The card's initial value and target are copied into a new ValueCapture, which
                // FormatCard turns into the image path.
                ValueCapture currentCard = new ValueCapture(north.GetCard(i).GetInitialValue(), north.GetCard(i).GetTarget());
                // With OptionTen set, the north cards show their faces. Otherwise each north card
                // shows the same image from resource string 559.
                if (SettingsStore.OptionTen)
                {
                    cardImages[i].SetValue(Image.SourceProperty, new BitmapImage(new Uri(CardUtilities.FormatCard(currentCard), (UriKind)Constants.GetInt(13334))));
                }
                else
                {
                    cardImages[i].SetValue(Image.SourceProperty, new BitmapImage(new Uri(ResourceStrings.ReadString(559), (UriKind)Constants.GetInt(13338))));
                }
                cardButtons[i].Content = cardImages[i];
                cardButtons[i].Width = Constants.GetDouble(13342);
                cardButtons[i].Height = Constants.GetDouble(13350);
                // The horizontal position grows with offset, and offset advances by a fixed step
                // on each pass. The k-th card's left margin is therefore the base constant plus
                // the starting offset plus k times the step. Only the left edge moves, so these
                // cards form a row.
                cardButtons[i].Margin = new Thickness(Constants.GetInt(13358) + offset, Constants.GetDouble(13362), Constants.GetDouble(13370), Constants.GetDouble(13378));
                BoardCanvas.Children.Add(cardButtons[i]);
            }
            // Board cards always show their face, whatever OptionTen says.
            for (int i = Constants.GetInt(13398), offset = Constants.GetInt(13402); i < Constants.GetInt(13526); i += Constants.GetInt(13518), offset += Constants.GetInt(13522))
            {
                cardButtons[i] = new Button();
                cardImages[i] = new Image();
                // The deck index is i minus a constant, so each deck is read from its own start
                // while i runs through this loop's slice of the shared arrays. The two subtracted
                // constants must be equal, or the value and the target would come from different
                // cards.
                ValueCapture currentCard = new ValueCapture(boardDeck.GetCard(i - Constants.GetInt(13406)).GetInitialValue(), boardDeck.GetCard(i - Constants.GetInt(13410)).GetTarget());
                cardImages[i].SetValue(Image.SourceProperty, new BitmapImage(new Uri(CardUtilities.FormatCard(currentCard), (UriKind)Constants.GetInt(13414))));
                cardButtons[i].Content = cardImages[i];
                // Only board buttons carry their card in Tag, so handlers can read the
                // ValueCapture directly from a board button.
                cardButtons[i].Tag = currentCard;
                cardButtons[i].Width = Constants.GetDouble(13418);
                cardButtons[i].Height = Constants.GetDouble(13426);
                cardButtons[i].Margin = new Thickness(Constants.GetInt(13434) + offset, Constants.GetDouble(13438), Constants.GetDouble(13446), Constants.GetDouble(13454));
                // Either branch replaces the margin set just above, so this choice decides where
                // the board card finally sits. When OptionTwo is on and the card equals target
                // under CardsEqual, it gets its own margin; every other board card gets the
                // default one.
                if (SettingsStore.OptionTwo && CardUtilities.CardsEqual(currentCard, target))
                {
                    cardButtons[i].Margin = new Thickness(Constants.GetInt(13462) + offset, Constants.GetDouble(13466), Constants.GetDouble(13474), Constants.GetDouble(13482));
                }
                else
                {
                    cardButtons[i].Margin = new Thickness(Constants.GetInt(13490) + offset, Constants.GetDouble(13494), Constants.GetDouble(13502), Constants.GetDouble(13510));
                }
                BoardCanvas.Children.Add(cardButtons[i]);
            }
            // Waste cards follow the same face-or-back rule as the north cards.
            for (int i = Constants.GetInt(13530), offset = Constants.GetInt(13534); i < Constants.GetInt(13606); i += Constants.GetInt(13598), offset += Constants.GetInt(13602))
            {
                cardButtons[i] = new Button();
                cardImages[i] = new Image();
                ValueCapture currentCard = new ValueCapture(waste.GetCard(i - Constants.GetInt(13538)).GetInitialValue(), waste.GetCard(i - Constants.GetInt(13542)).GetTarget());
                if (SettingsStore.OptionTen)
                {
                    cardImages[i].SetValue(Image.SourceProperty, new BitmapImage(new Uri(CardUtilities.FormatCard(currentCard), (UriKind)Constants.GetInt(13546))));
                }
                else
                {
                    cardImages[i].SetValue(Image.SourceProperty, new BitmapImage(new Uri(ResourceStrings.ReadString(559), (UriKind)Constants.GetInt(13550))));
                }
                cardButtons[i].Content = cardImages[i];
                cardButtons[i].Width = Constants.GetDouble(13554);
                cardButtons[i].Height = Constants.GetDouble(13562);
                // Here offset is added to the top margin rather than the left, so the waste cards
                // stack down a column.
                cardButtons[i].Margin = new Thickness(Constants.GetDouble(13570), Constants.GetInt(13578) + offset, Constants.GetDouble(13582), Constants.GetDouble(13590));
                BoardCanvas.Children.Add(cardButtons[i]);
            }
            for (int i = Constants.GetInt(13610), offset = Constants.GetInt(13614); i < Constants.GetInt(13686); i += Constants.GetInt(13678), offset += Constants.GetInt(13682))
            {
                cardButtons[i] = new Button();
                cardImages[i] = new Image();
                // The east deck is indexed the same way, with i shifted back by a constant to the
                // deck's own start.
                ValueCapture currentCard = new ValueCapture(east.GetCard(i - Constants.GetInt(13618)).GetInitialValue(), east.GetCard(i - Constants.GetInt(13622)).GetTarget());
                if (SettingsStore.OptionTen)
                {
                    cardImages[i].SetValue(Image.SourceProperty, new BitmapImage(new Uri(CardUtilities.FormatCard(currentCard), (UriKind)Constants.GetInt(13626))));
                }
                else
                {
                    cardImages[i].SetValue(Image.SourceProperty, new BitmapImage(new Uri(ResourceStrings.ReadString(559), (UriKind)Constants.GetInt(13630))));
                }
                cardButtons[i].Content = cardImages[i];
                cardButtons[i].Width = Constants.GetDouble(13634);
                cardButtons[i].Height = Constants.GetDouble(13642);
                // The east cards also step vertically, using their own base and step constants.
                cardButtons[i].Margin = new Thickness(Constants.GetDouble(13650), Constants.GetInt(13658) + offset, Constants.GetDouble(13662), Constants.GetDouble(13670));
                BoardCanvas.Children.Add(cardButtons[i]);
            }
            /**/
            if (hintMessage.Equals(ResourceStrings.ReadString(12541)))
            {
                // Each of the four text blocks gets one ARGB brush when hintMessage equals its
                // resource string, and a second brush otherwise. At most one of the four resource
                // strings can match the current mode at a time.
                NameText3.Foreground = new SolidColorBrush(Color.FromArgb((byte)Constants.GetInt(13690), (byte)Constants.GetInt(13694), (byte)Constants.GetInt(13698), (byte)Constants.GetInt(13702)));
            }
            else
            {
                NameText3.Foreground = new SolidColorBrush(Color.FromArgb((byte)Constants.GetInt(13706), (byte)Constants.GetInt(13710), (byte)Constants.GetInt(13714), (byte)Constants.GetInt(13718)));
            }
            if (hintMessage.Equals(ResourceStrings.ReadString(12552)))
            {
                BestTimeText.Foreground = new SolidColorBrush(Color.FromArgb((byte)Constants.GetInt(13722), (byte)Constants.GetInt(13726), (byte)Constants.GetInt(13730), (byte)Constants.GetInt(13734)));
            }
            else
            {
                BestTimeText.Foreground = new SolidColorBrush(Color.FromArgb((byte)Constants.GetInt(13738), (byte)Constants.GetInt(13742), (byte)Constants.GetInt(13746), (byte)Constants.GetInt(13750)));
            }
            if (hintMessage.Equals(ResourceStrings.ReadString(12570)))
            {
                NameText4.Foreground = new SolidColorBrush(Color.FromArgb((byte)Constants.GetInt(13754), (byte)Constants.GetInt(13758), (byte)Constants.GetInt(13762), (byte)Constants.GetInt(13766)));
            }
            else
            {
                NameText4.Foreground = new SolidColorBrush(Color.FromArgb((byte)Constants.GetInt(13770), (byte)Constants.GetInt(13774), (byte)Constants.GetInt(13778), (byte)Constants.GetInt(13782)));
            }
            if (hintMessage.Equals(ResourceStrings.ReadString(12561)))
            {
                MovesText.Foreground = new SolidColorBrush(Color.FromArgb((byte)Constants.GetInt(13786), (byte)Constants.GetInt(13790), (byte)Constants.GetInt(13794), (byte)Constants.GetInt(13798)));
            }
            else
            {
                MovesText.Foreground = new SolidColorBrush(Color.FromArgb((byte)Constants.GetInt(13802), (byte)Constants.GetInt(13806), (byte)Constants.GetInt(13810), (byte)Constants.GetInt(13814)));
            }
            // The restart button made at the start of the constructor is replaced here by a new
            // Button. Only this one receives an image and layout.
            restartButton = new Button();
            Image restartButtonImg = new Image();
            // The button's image path comes from DescribeSuit applied to the player's Rank.
            restartButtonImg.SetValue(Image.SourceProperty, new BitmapImage(new Uri(CardUtilities.DescribeSuit(player), (UriKind)Constants.GetInt(13818))));
            restartButton.Content = restartButtonImg;
            restartButton.Width = Constants.GetDouble(13822);
            restartButton.Height = Constants.GetDouble(13830);
            restartButton.Margin = new Thickness(Constants.GetDouble(13838), Constants.GetDouble(13846), Constants.GetDouble(13854), Constants.GetDouble(13862));
            // The restart button is built either way, but it is added to the canvas only when
            // OptionTwo is off or the mode matches resource string 12570.
            if (!SettingsStore.OptionTwo || hintMessage == ResourceStrings.ReadString(12570))
            {
                BoardCanvas.Children.Add(restartButton);
            }
            // RefreshTimer is reached through CardUtilities rather than this page. Every tick
            // calls this page's dispatcherTimer_Tick until the timer is stopped or replaced.
            CardUtilities.RefreshTimer = new DispatcherTimer();
            CardUtilities.RefreshTimer.Tick += new EventHandler(dispatcherTimer_Tick);
            if (SettingsStore.OptionSeven)
            {
                // With OptionSeven set, SettingsStore.Level fills the milliseconds argument of the
                // days, hours, minutes, seconds, milliseconds TimeSpan constructor. A higher Level
                // therefore makes the ticks slower.
                CardUtilities.RefreshTimer.Interval = new TimeSpan(Constants.GetInt(13870), Constants.GetInt(13874), Constants.GetInt(13878), Constants.GetInt(13882), SettingsStore.Level);
            }
            else
            {
                CardUtilities.RefreshTimer.Interval = new TimeSpan(Constants.GetInt(13886), Constants.GetInt(13890), Constants.GetInt(13894), Constants.GetInt(13898), Constants.GetInt(13902));
            }
            CardUtilities.RefreshTimer.Start();
            // AutoCloseTimer is created and wired to dispatcherTimerBlink_Tick but not started
            // here. Whatever starts it controls when the blink handler first runs.
            CardUtilities.AutoCloseTimer = new DispatcherTimer();
            CardUtilities.AutoCloseTimer.Tick += new EventHandler(dispatcherTimerBlink_Tick);
            CardUtilities.AutoCloseTimer.Interval = new TimeSpan(Constants.GetInt(13906), Constants.GetInt(13910), Constants.GetInt(13914), Constants.GetInt(13918), Constants.GetInt(13922));
            FoundationCountText.Text = ResourceStrings.ReadString(19277);
            // The label shows a resource prefix followed by the current ConfigStore.Score in its
            // default ToString form.
            DealCountText.Text = ResourceStrings.ReadString(19296) + ConfigStore.Score.ToString();
            if (SettingsStore.OptionEight)
            {
                // The array slots are filled through constant indices, so the final text follows
                // those indices rather than the order of these lines.
                string[] fileParts = new string[Constants.GetInt(13926)];
                fileParts[Constants.GetInt(13930)] = System.Environment.NewLine;
                fileParts[Constants.GetInt(13934)] = ResourceStrings.ReadString(19313);
                fileParts[Constants.GetInt(13938)] = System.Environment.NewLine;
                fileParts[Constants.GetInt(13942)] = ResourceStrings.ReadString(19332);
                fileParts[Constants.GetInt(13946)] = CardUtilities.SuitName(player);
                fileParts[Constants.GetInt(13950)] = System.Environment.NewLine;
                // The joined parts are passed to Placeholder together with saveSlotName, which was
                // set from resource string 19252 at the start of the constructor.
                IsolatedFileReader.Placeholder(string.Concat(fileParts), saveSlotName);
            }
        }
    }
}
