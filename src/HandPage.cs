/*
 * A WPF page that lays out a row of card buttons, lets the player click one, then draws four cards
 * from a deck and picks the best by sorting on two normalized keys. It colours the label tied to
 * the winner, reveals the four card faces and stores a result text. Later, btnProceed_Click turns
 * part of that text into a GamePage. The constructor must run InitializeComponent before
 * SetupCards, because SetupCards writes to named elements that the XAML load supplies. The two
 * handlers share resultText and firstCard, so btnProceed_Click depends on OnbtnClick having run
 * first.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Linq;
using System.Collections.Generic;

namespace App
{
    public sealed class HandPage : Page
    {
        /// <summary>
        /// Guard for InitializeComponent. Later calls return early only once this flag has been set
        /// true.
        /// </summary>
        bool contentLoaded;
        internal Grid MainGrid;
        internal StackPanel InfoPanel;
        internal Canvas CardCanvas;
        internal Label TitleLabel, SubtitleLabel;
        internal Label Slot1Label;
        internal Button ThirdCardButton;
        internal Label ScoreLabel;
        internal Button FourthCardButton;
        internal Label Slot3Label;
        internal Button FirstCardButton;
        internal Label Slot4Label;
        internal Button SecondCardButton;
        internal Label Slot2Label;
        internal Button ProceedButton;
        internal Label ResultLabel, HintLabel;

        /// <summary>
        /// Set only in OnbtnClick. It stays null until a card is picked, and btnProceed_Click would
        /// then fail on Split.
        /// </summary>
        private string resultText;

        /// <summary>
        /// The first of the four cards drawn on a click. Its face is shown on FirstCardButton.
        /// </summary>
        private ValueCapture firstCard;

        /// <summary>
        /// The initializer builds a deck, but the constructor always replaces it with
        /// CardUtilities.CreateDeck.
        /// </summary>
        private Deck deck = new Deck(Constants.GetInt32(364));

        /// <summary>
        /// Filled by SetupCards. The loop index there must stay below this length, or the
        /// assignment throws IndexOutOfRangeException.
        /// </summary>
        private Button[] cardButtons = new Button[Constants.GetInt32(368)];

        /// <summary>
        /// Sets the global InstallRecord.Host phase and halts any running refresh timer before
        /// building the deck and the card row.
        /// </summary>
        public HandPage()
        {
            InitializeComponent();
            
            
            InstallRecord.Host = (Phase)Constants.GetInt32(372);

            // The null check lets construction proceed when no timer was ever created.
            if (CardUtilities.RefreshTimer != null)
                CardUtilities.RefreshTimer.Stop();

            
                deck = CardUtilities.CreateDeck();
            

            // Must follow InitializeComponent, since it writes to TitleLabel, SubtitleLabel and
            // CardCanvas.
            this.SetupCards();

        }

        ///<Summary>InitializeComponent</Summary>
        [System.Diagnostics.DebuggerNonUserCode]
        public void InitializeComponent()
        {
            if (contentLoaded) return;
            contentLoaded = Constants.GetInt32(0) != 0;
            
            Application.LoadComponent(this, new Uri(ResourceStrings.ReadString(1), (UriKind)Constants.GetInt32(4)));
            this.MainGrid
                           = ((Grid)(this.FindName(ResourceStrings.ReadString(88))));
            this.InfoPanel
                = ((StackPanel)(this.FindName(ResourceStrings.ReadString(109))));
            this.CardCanvas
                = ((Canvas)(this.FindName(ResourceStrings.ReadString(132))));
            this.TitleLabel
                                = ((Label)(this.FindName(ResourceStrings.ReadString(139))));
            this.SubtitleLabel
                                = ((Label)(this.FindName(ResourceStrings.ReadString(168))));
            this.Slot1Label
                                = ((Label)(this.FindName(ResourceStrings.ReadString(197))));
            this.ThirdCardButton
                                   = ((Button)(this.FindName(ResourceStrings.ReadString(228))));
            this.ScoreLabel
                                = ((Label)(this.FindName(ResourceStrings.ReadString(245))));
            this.FourthCardButton
                                   = ((Button)(this.FindName(ResourceStrings.ReadString(262))));
            this.Slot3Label
                                = ((Label)(this.FindName(ResourceStrings.ReadString(277))));
            this.FirstCardButton
                                   = ((Button)(this.FindName(ResourceStrings.ReadString(292))));
            this.Slot4Label
                                = ((Label)(this.FindName(ResourceStrings.ReadString(309))));
            this.SecondCardButton
                                   = ((Button)(this.FindName(ResourceStrings.ReadString(326))));
            this.Slot2Label
                                = ((Label)(this.FindName(ResourceStrings.ReadString(341))));
            this.ProceedButton
                                   = ((Button)(this.FindName(ResourceStrings.ReadString(356))));
            this.ResultLabel
                                = ((Label)(this.FindName(ResourceStrings.ReadString(377))));
            this.HintLabel
                                                    = ((Label)(this.FindName(ResourceStrings.ReadString(398))));
        }

        /// <summary>
        /// Sets the heading text, then creates card buttons on CardCanvas. Every button shows an
        /// image from the same resource URI and has the same size and hover and click handlers.
        /// </summary>
        private void SetupCards()
        {
            TitleLabel.Content = ResourceStrings.ReadString(421);
            SubtitleLabel.Content = ResourceStrings.ReadString(464);


            Image[] btnImage = new Image[Constants.GetInt32(8)];
            int i = Constants.GetInt32(12);
            int j = Constants.GetInt32(16);
            // Variable i indexes both cardButtons and btnImage, so btnImage must be at least as
            // long as the range i covers.
            while (i < Constants.GetInt32(76))
            {
                this.cardButtons[i] = new Button();
                btnImage[i] = new Image();
                btnImage[i].SetValue(Image.SourceProperty, new BitmapImage(new Uri(ResourceStrings.ReadString(559), (UriKind)Constants.GetInt32(20))));
                this.cardButtons[i].Content = btnImage[i];
                this.cardButtons[i].Width = Constants.GetDouble(24);
                this.cardButtons[i].Height = Constants.GetDouble(32);
                // Variable j grows by its own step each pass, so each button's left margin lies
                // one step further right than the previous one.
                this.cardButtons[i].Margin = new Thickness(Constants.GetInt32(40) + j, Constants.GetDouble(44), Constants.GetDouble(52), Constants.GetDouble(60));
                // These three handlers are the ones OnbtnClick later detaches.
                this.cardButtons[i].MouseEnter += new System.Windows.Input.MouseEventHandler(this.OnMouseEnter);
                this.cardButtons[i].Click += new System.Windows.RoutedEventHandler(this.OnbtnClick);
                this.cardButtons[i].MouseLeave += new System.Windows.Input.MouseEventHandler(this.OnMouseLeave);
                CardCanvas.Children.Add(this.cardButtons[i]);

                i += Constants.GetInt32(68);
                j += Constants.GetInt32(72);
            }
        }

        /// <summary>
        /// Handles a pick. It detaches the handlers, draws four cards, ranks them, highlights the
        /// slot label tied to the best card and shows all four faces. The clicked sender is not
        /// used to choose which card wins.
        /// </summary>
        private void OnbtnClick(object sender, RoutedEventArgs e1)
        {

            int i = Constants.GetInt32(80);
            int j = Constants.GetInt32(84);
            // Detaching the handlers from the buttons this loop visits stops a second click from
            // drawing again. Removal with a new delegate works because delegates on the same
            // method and target compare equal.
            while (i < Constants.GetInt32(96))
            {
                this.cardButtons[i].MouseEnter -= new System.Windows.Input.MouseEventHandler(this.OnMouseEnter);
                this.cardButtons[i].Click -= new System.Windows.RoutedEventHandler(this.OnbtnClick);
                this.cardButtons[i].MouseLeave -= new System.Windows.Input.MouseEventHandler(this.OnMouseLeave);
                i += Constants.GetInt32(88);
                j += Constants.GetInt32(92);
            }



            Button btn = (Button)sender;
            Image btnImage = new Image();


                // Four separate draws, each taking its own constant argument.
                firstCard = deck.Draw(Constants.GetInt32(100));
                ValueCapture otherCard1 = deck.Draw(Constants.GetInt32(104));
                ValueCapture otherCard2 = deck.Draw(Constants.GetInt32(108));
                ValueCapture otherCard3 = deck.Draw(Constants.GetInt32(112));

                var scoreSortedList = new List<ValueCapture>();
                scoreSortedList.Add(firstCard);
                scoreSortedList.Add(otherCard1);
                scoreSortedList.Add(otherCard2);
                scoreSortedList.Add(otherCard3);
                
                // OrderBy is stable. Cards that tie on both keys keep the order they were added
                // in: firstCard, otherCard1, otherCard2, otherCard3.
                var scoreSortedListResult =
                    scoreSortedList.OrderBy(e => InitialOrderKey(e))
                    .ThenBy(e => TargetOrderKey(e));

                // Last yields the card with the highest keys. On a full tie the later-added card
                // wins; for example, if otherCard1 and otherCard3 tie at the top, otherCard3 is
                // chosen.
                var bestCard = scoreSortedListResult.Last();



                // The checks run in order otherCard1, otherCard2, otherCard3. A best card that
                // CardsEqual matches to several cards takes the first match. Anything unmatched,
                // including firstCard, falls to the Slot4Label branch.
                if (CardUtilities.CardsEqual(bestCard, otherCard1))
                {
                    this.resultText = ResourceStrings.ReadString(640);
                    ScoreLabel.Foreground = new SolidColorBrush(Color.FromArgb((byte)Constants.GetInt32(116), (byte)Constants.GetInt32(120), (byte)Constants.GetInt32(124), (byte)Constants.GetInt32(128))); 
                }
                else if (CardUtilities.CardsEqual(bestCard, otherCard2))
                {
                    this.resultText = ResourceStrings.ReadString(687);
                    Slot2Label.Foreground = new SolidColorBrush(Color.FromArgb((byte)Constants.GetInt32(132), (byte)Constants.GetInt32(136), (byte)Constants.GetInt32(140), (byte)Constants.GetInt32(144)));
                }
                else if (CardUtilities.CardsEqual(bestCard, otherCard3))
                {
                    this.resultText = ResourceStrings.ReadString(710);
                    Slot3Label.Foreground = new SolidColorBrush(Color.FromArgb((byte)Constants.GetInt32(148), (byte)Constants.GetInt32(152), (byte)Constants.GetInt32(156), (byte)Constants.GetInt32(160))); 
                }
                else
                {
                    this.resultText = ResourceStrings.ReadString(733);
                    Slot4Label.Foreground = new SolidColorBrush(Color.FromArgb((byte)Constants.GetInt32(164), (byte)Constants.GetInt32(168), (byte)Constants.GetInt32(172), (byte)Constants.GetInt32(176))); 
                }

                // Each element's Visibility is cast from a stored integer, switching the page from
                // the picking layout to the results layout.
                Slot1Label.Visibility = (Visibility)Constants.GetInt32(180);
                Slot4Label.Visibility = (Visibility)Constants.GetInt32(184);
                FirstCardButton.Visibility = (Visibility)Constants.GetInt32(188);
                Slot2Label.Visibility = (Visibility)Constants.GetInt32(192);
                SecondCardButton.Visibility = (Visibility)Constants.GetInt32(196);
                ScoreLabel.Visibility = (Visibility)Constants.GetInt32(200);
                ThirdCardButton.Visibility = (Visibility)Constants.GetInt32(204);
                Slot3Label.Visibility = (Visibility)Constants.GetInt32(208);
                FourthCardButton.Visibility = (Visibility)Constants.GetInt32(212);
                ResultLabel.Visibility = (Visibility)Constants.GetInt32(216);
                ProceedButton.Visibility = (Visibility)Constants.GetInt32(220);

                // The result text joined with a fixed suffix. The Split in btnProceed_Click works
                // on resultText alone, without this suffix.
                ResultLabel.Content = this.resultText + ResourceStrings.ReadString(768);

                // Faces map to buttons as firstCard→First, otherCard2→Second, otherCard1→Third,
                // otherCard3→Fourth. This differs from the label mapping above, so both must be
                // kept in step when either is changed.
                Image[] cardImages = new Image[Constants.GetInt32(224)];
                cardImages[Constants.GetInt32(228)] = new Image();
                cardImages[Constants.GetInt32(232)].SetValue(Image.SourceProperty, new BitmapImage(new Uri(CardUtilities.FormatCard(firstCard), (UriKind)Constants.GetInt32(236))));
                FirstCardButton.Content = cardImages[Constants.GetInt32(240)];
                cardImages[Constants.GetInt32(244)] = new Image();
                cardImages[Constants.GetInt32(248)].SetValue(Image.SourceProperty, new BitmapImage(new Uri(CardUtilities.FormatCard(otherCard2), (UriKind)Constants.GetInt32(252))));
                SecondCardButton.Content = cardImages[Constants.GetInt32(256)];
                cardImages[Constants.GetInt32(260)] = new Image();
                cardImages[Constants.GetInt32(264)].SetValue(Image.SourceProperty, new BitmapImage(new Uri(CardUtilities.FormatCard(otherCard1), (UriKind)Constants.GetInt32(268))));
                ThirdCardButton.Content = cardImages[Constants.GetInt32(272)];
                cardImages[Constants.GetInt32(276)] = new Image();
                cardImages[Constants.GetInt32(280)].SetValue(Image.SourceProperty, new BitmapImage(new Uri(CardUtilities.FormatCard(otherCard3), (UriKind)Constants.GetInt32(284))));
                FourthCardButton.Content = cardImages[Constants.GetInt32(288)];
                  

            
                
                }

        /// <summary>
        /// Sets a hand cursor and shifts the button by reducing its top margin by a constant.
        /// </summary>
        private void OnMouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Button btn = (Button)sender;
            btn.Cursor = System.Windows.Input.Cursors.Hand;
            btn.Margin = new Thickness(btn.Margin.Left, btn.Margin.Top - Constants.GetDouble(292), btn.Margin.Right, btn.Margin.Bottom);
        }
        /// <summary>
        /// Raises the top margin by its own constant, undoing the enter shift by that amount.
        /// </summary>
        private void OnMouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Button btn = (Button)sender;
            btn.Cursor = System.Windows.Input.Cursors.Hand;
            btn.Margin = new Thickness(btn.Margin.Left, btn.Margin.Top + Constants.GetDouble(300), btn.Margin.Right, btn.Margin.Bottom);
        }
        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
        }

        /// <summary>
        /// Remaps one specific value to another and passes every other value through unchanged.
        /// </summary>
        private int Normalize(int value)
        {
            if (value == Constants.GetInt32(308))
                return Constants.GetInt32(312);                 
            else
                return value;
        }
        /// <summary>
        /// Maps the default Rank and two specific ranks to their own keys. All other ranks share
        /// one key, so they tie in the first sort and are ordered only by the target key.
        /// </summary>
        private int Normalize(Rank rank)
        {
            if (rank == default(Rank))
                return Constants.GetInt32(316);
            if ((int)rank == Constants.GetInt32(320))
                return Constants.GetInt32(324);
            if ((int)rank == Constants.GetInt32(328))
                return Constants.GetInt32(332);
            return Constants.GetInt32(336);
        }

        
        /// <summary>
        /// Builds the next page from one piece of resultText, split on a single separator
        /// character, plus two integer arguments.
        /// </summary>
        private void btnProceed_Click(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            string result = resultText;
            // The array holds the single separator character used by Split.
            char[] separators = new char[Constants.GetInt32(340)];
            separators[Constants.GetInt32(344)] = (char)Constants.GetInt32(348);
            GamePage gamePage
                = new GamePage(result.Split(separators)[Constants.GetInt32(352)], Constants.GetInt32(356), Constants.GetInt32(360));
            // Replacing Content swaps this page's whole visual tree for the GamePage.
            this.Content = gamePage;
        }

        /// <summary>
        /// The primary sort key comes from the card's initial value, and TargetOrderKey below
        /// breaks ties using its target, both normalized through the overloads above.
        /// </summary>
        private int InitialOrderKey(ValueCapture e)
        {
            return Normalize(e.GetInitialValue());
        }

        private int TargetOrderKey(ValueCapture e)
        {
            return Normalize(e.GetTarget());
        }

        }  
    }
