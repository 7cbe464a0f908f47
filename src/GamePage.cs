/*
 * Runs one deal of a four-hand card game on a WPF page. The constructor builds a deck, DealCards
 * deals it into four Deck fields, and the mode string decides how the suit is chosen: a hand picks
 * it through ChooseSuit, or the player picks it through buttons. ShowHands then offers a
 * reshuffle, lets the player click a card drawn by ShowPlayerHand, or goes straight to
 * ShowSummary. OnBtnClickWin checks the clicked card against per-level rules and calls SwapCards
 * to exchange cards between pairs of hands. ShowSummary sorts all four hands and replaces the
 * page's Content with a GamePage3, while a reshuffle replaces Content with a new GamePage that
 * carries shuffleCount forward.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Navigation;

namespace App {

    /// <summary>
    /// Each handler moves the game forward in one of two ways: it rebuilds CardCanvas's children,
    /// or it assigns a new page to Content. The fields below carry the hands and the game's
    /// progress from one handler call to the next.
    /// </summary>
    public sealed class GamePage : Page {

        /// <summary>
        /// Source of all dealt cards; it is created in the constructor and reset in OnbtnClick
        /// before a reshuffle.
        /// </summary>
        Deck deck;
        /// <summary>
        /// One of the four hands filled by DealCards. Each mode string maps to one hand, and the
        /// same mapping appears again in ChooseSuit's partner check and in ShowSummary's marker
        /// search.
        /// </summary>
        Deck handOne;
        /// <summary>
        /// ShowPlayerHand replaces this with a sorted copy, so button Tags index this field in its
        /// sorted order.
        /// </summary>
        Deck playerHand;
        Deck handThree;
        Deck handTwo;
        /// <summary>
        /// A copy of playerHand, held in its own Deck and taken in ShowHands before any swap.
        /// ShowSummary compares against it to name the cards the player gained.
        /// </summary>
        Deck handSnapshot;
        /// <summary>
        /// Compared against resource strings to decide which hand chooses the suit and, in
        /// ChooseSuit, which hand is its partner.
        /// </summary>
        string mode;
        /// <summary>
        /// Passed into each new GamePage, so reshuffles accumulate across instances. Several checks
        /// stop offering or forcing a reshuffle once this reaches its limit constant.
        /// </summary>
        int shuffleCount;
        /// <summary>
        /// Counts accepted picks in OnBtnClickWin. It starts at zero, and the two-step level uses
        /// that to tell the first pick from the second.
        /// </summary>
        int swapCount;
        /// <summary>
        /// Set on the first accepted pick of the two-step level, so the second pick's filters can
        /// leave that card out.
        /// </summary>
        ValueCapture firstSwappedCard;
        ValueCapture secondSwappedCard;
        /// <summary>
        /// Selects which rule set ShowHands and OnBtnClickWin apply. The constructor forces it to a
        /// constant when OptionTwo is on.
        /// </summary>
        int level;
        /// <summary>
        /// Handed to GamePage3 when OptionTwo is on; a card click or ChooseSuit's random pick sets
        /// it.
        /// </summary>
        ValueCapture selectedCard;
        internal Grid RootGrid;
        internal Canvas CardCanvas;
        internal Label TitleLabel;
        internal Label InfoLabel;
        internal Label HintLabel;
        internal Label FooterLabel;
        /// <summary>
        /// InitializeComponent sets this from a constant; once it reads true, later calls return
        /// before loading.
        /// </summary>
        bool contentLoaded;
        /// <summary>
        /// Starts at a constant rank. DealCards, the suit buttons, card clicks and ChooseSuit
        /// overwrite it, and the swap rules filter cards by it.
        /// </summary>
        Rank chosenSuit = (Rank)Constants.GetInt(8722);

        /// <summary>
        /// Builds a fresh deck and deals at once, so each GamePage instance is one deal. A
        /// reshuffle constructs another instance with the same mode and level and a higher
        /// shuffleCount.
        /// </summary>
        public GamePage(string mode, int level, int shuffleCount) {
            // Must run first, because the labels assigned below exist only after the XAML is
            // loaded and found by name.
            this.InitializeComponent();
            this.TitleLabel.Content = ResourceStrings.ReadString(6295);
            // InfoLabel's text depends on OptionTwo, which also overrides the level below and
            // changes many later branches.
            if (SettingsStore.OptionTwo) {
                this.InfoLabel.Content = ResourceStrings.ReadString(6336);
            }
            else {
                this.InfoLabel.Content = ResourceStrings.ReadString(6490);
            }
            this.mode = mode;
            this.level = level;
            this.shuffleCount = shuffleCount;
            this.deck = CardUtilities.CreateDeck();
            // This runs after the level parameter was stored, so under OptionTwo the passed level
            // is ignored.
            if (SettingsStore.OptionTwo) {
                this.level = Constants.GetInt(8726);
            }
            // Dealing comes last because it needs deck, mode, level and shuffleCount already set.
            this.DealCards();
        }

        /// <summary>
        /// Creates the four hands, deals into them, then routes by mode. Three modes let a computer
        /// hand choose the suit through ChooseSuit. The fourth lets the player choose, unless
        /// OptionSeven makes ChooseSuit pick from the player's own hand.
        /// </summary>
        void DealCards() {
            this.handOne = new Deck(Constants.GetInt(6954));
            this.handTwo = new Deck(Constants.GetInt(6958));
            this.playerHand = new Deck(Constants.GetInt(6962));
            this.handThree = new Deck(Constants.GetInt(6966));
            // Each pass draws four cards and gives one to each hand in the fixed order handOne,
            // handTwo, playerHand, handThree, all at slot i. The hands therefore fill slot by
            // slot, like a round-robin deal.
            for (int i = Constants.GetInt(6970); i < Constants.GetInt(6994); i += Constants.GetInt(6990)) {
                this.handOne.SetCard(this.deck.Draw(Constants.GetInt(6974)), i);
                this.handTwo.SetCard(this.deck.Draw(Constants.GetInt(6978)), i);
                this.playerHand.SetCard(this.deck.Draw(Constants.GetInt(6982)), i);
                this.handThree.SetCard(this.deck.Draw(Constants.GetInt(6986)), i);
            }
            if (this.mode == ResourceStrings.ReadString(12541)) {
                // When ChooseSuit reshuffles, it has already replaced Content with a new GamePage
                // and returns a constant rank. If chosenSuit equals the constant tested next, this
                // page shows nothing more.
                this.chosenSuit = this.ChooseSuit(this.handOne);
                if ((int)this.chosenSuit == Constants.GetInt(6998)) {
                    return;
                }
                // The argument comes from a constant and decides whether ShowHands may check for
                // and offer the reshuffle prompt.
                this.ShowHands(Constants.GetInt(7002) != 0);
                return;
            }
            if (this.mode == ResourceStrings.ReadString(12552)) {
                this.chosenSuit = this.ChooseSuit(this.handThree);
                if ((int)this.chosenSuit == Constants.GetInt(7006)) {
                    return;
                }
                this.ShowHands(Constants.GetInt(7010) != 0);
                return;
            }
            if (this.mode == ResourceStrings.ReadString(12561)) {
                this.chosenSuit = this.ChooseSuit(this.handTwo);
                if ((int)this.chosenSuit == Constants.GetInt(7014)) {
                    return;
                }
                this.ShowHands(Constants.GetInt(7018) != 0);
                return;
            }
            if (this.mode == ResourceStrings.ReadString(12570)) {
                // With OptionSeven, the player's suit is picked automatically by the same scoring
                // the computer hands use.
                if (SettingsStore.OptionSeven) {
                    this.chosenSuit = this.ChooseSuit(this.playerHand);
                    if ((int)this.chosenSuit == Constants.GetInt(7022)) {
                        return;
                    }
                    this.ShowHands(Constants.GetInt(7026) != 0);
                    return;
                }
                // Otherwise the player sees their own cards as image buttons, laid out left to
                // right by adding a constant to leftMargin for each card.
                Button[] btnArr = new Button[Constants.GetInt(7030)];
                Image[] imageArr = new Image[Constants.GetInt(7034)];
                int index = Constants.GetInt(7038);
                int leftMargin = Constants.GetInt(7042);
                while (index < Constants.GetInt(7102)) {
                    btnArr[index] = new Button();
                    imageArr[index] = new Image();
                    // A new ValueCapture is built from the slot's value and target, and FormatCard
                    // turns it into the image URI for this button.
                    ValueCapture card = new ValueCapture(this.playerHand.GetCard(index).GetInitialValue(), this.playerHand.GetCard(index).GetTarget());
                    imageArr[index].SetValue(Image.SourceProperty, new BitmapImage(new Uri(CardUtilities.FormatCard(card), (UriKind)Constants.GetInt(7046))));
                    btnArr[index].Content = imageArr[index];
                    btnArr[index].Width = Constants.GetDouble(7050);
                    btnArr[index].Height = Constants.GetDouble(7058);
                    // The slot index is stored in Tag as a string; OnbtnClick2 parses it back to
                    // read the same slot of playerHand.
                    btnArr[index].Tag = index.ToString();
                    btnArr[index].Margin = new Thickness(Constants.GetInt(7066) + leftMargin, Constants.GetDouble(7070), Constants.GetDouble(7078), Constants.GetDouble(7086));
                    // These card buttons react to clicks only under OptionTwo, where a clicked
                    // card's target becomes the chosen suit.
                    if (SettingsStore.OptionTwo) {
                        btnArr[index].MouseEnter += new MouseEventHandler(OnMouseEnter);
                        btnArr[index].Click += new RoutedEventHandler(OnbtnClick2);
                        btnArr[index].MouseLeave += new MouseEventHandler(OnMouseLeave);
                    }
                    this.CardCanvas.Children.Add(btnArr[index]);
                    index += Constants.GetInt(7094);
                    leftMargin += Constants.GetInt(7098);
                }
                // Without OptionTwo the player chooses from the suit buttons below instead, so a
                // hint is shown.
                if (!SettingsStore.OptionTwo) {
                    this.HintLabel.Content = ResourceStrings.ReadString(6662);
                }
                // The images below are placed at constant indexes. Each button's Tag becomes its
                // array index, which OnbtnClick's switch uses to decide what the button does, so
                // an image and its case must share an index.
                Button[] btnArray = new Button[Constants.GetInt(7106)];
                Image[] imageArray = new Image[Constants.GetInt(7110)];
                for (int i = Constants.GetInt(7114); i < Constants.GetInt(7122); i += Constants.GetInt(7118)) {
                    btnArray[i] = new Button();
                    imageArray[i] = new Image();
                }
                imageArray[Constants.GetInt(7126)].SetValue(Image.SourceProperty, new BitmapImage(new Uri(ResourceStrings.ReadString(6735), (UriKind)Constants.GetInt(7130))));
                imageArray[Constants.GetInt(7134)].SetValue(Image.SourceProperty, new BitmapImage(new Uri(ResourceStrings.ReadString(6818), (UriKind)Constants.GetInt(7138))));
                imageArray[Constants.GetInt(7142)].SetValue(Image.SourceProperty, new BitmapImage(new Uri(ResourceStrings.ReadString(6907), (UriKind)Constants.GetInt(7146))));
                imageArray[Constants.GetInt(7150)].SetValue(Image.SourceProperty, new BitmapImage(new Uri(ResourceStrings.ReadString(6992), (UriKind)Constants.GetInt(7154))));
                imageArray[Constants.GetInt(7158)].SetValue(Image.SourceProperty, new BitmapImage(new Uri(ResourceStrings.ReadString(7077), (UriKind)Constants.GetInt(7162))));
                imageArray[Constants.GetInt(7166)].SetValue(Image.SourceProperty, new BitmapImage(new Uri(ResourceStrings.ReadString(7166), (UriKind)Constants.GetInt(7170))));
                Deck handCopy = new Deck(Constants.GetInt(7174));
                for (int i = Constants.GetInt(7178); i < Constants.GetInt(7186); i += Constants.GetInt(7182)) {
                    handCopy.SetCard(new ValueCapture(this.playerHand.GetCard(i).GetInitialValue(), this.playerHand.GetCard(i).GetTarget()), i);
                }
                ValueCapture[] copiedCards = handCopy.GetCards(Constants.GetInt(7190) != 0);
                // Matches cards whose value is one of three constants. A card equal to the third
                // matches, and a card equal to either of the first two matches according to the
                // flag constant; ChooseSuit applies the same test.
                var lowCards = copiedCards.Where(item => {
                    if (item.GetInitialValue() != Constants.GetInt(8558) && item.GetInitialValue() != Constants.GetInt(8562)) {
                        return item.GetInitialValue() == Constants.GetInt(8566);
                    }
                    return Constants.GetInt(8570) != 0;
                });
                int downBtnArrayIndex;
                // When nothing matched and reshuffles remain, the loop's end bound takes a
                // different constant. This changes how many buttons, and so which OnbtnClick
                // cases, are shown.
                if (lowCards.Count() == 0 && this.shuffleCount < Constants.GetInt(7194)) {
                    downBtnArrayIndex = Constants.GetInt(7198);
                }
                else {
                    downBtnArrayIndex = Constants.GetInt(7202);
                }
                // OptionTwo moves the start of the range and leaves out the buttons below it.
                int topBtnArrayIndex = Constants.GetInt(7206);
                if (SettingsStore.OptionTwo) {
                    topBtnArrayIndex = Constants.GetInt(7210);
                }
                int downMargin = Constants.GetInt(7214);
                // Buttons from the start index up to the end bound are shown, each shifted right
                // by downMargin. Buttons outside the range are created but never added to the
                // canvas.
                while (topBtnArrayIndex < downBtnArrayIndex) {
                    btnArray[topBtnArrayIndex].Content = imageArray[topBtnArrayIndex];
                    btnArray[topBtnArrayIndex].Tag = topBtnArrayIndex.ToString();
                    btnArray[topBtnArrayIndex].Width = Constants.GetDouble(7218);
                    btnArray[topBtnArrayIndex].Height = Constants.GetDouble(7226);
                    // The margins differ under OptionTwo, where the player's card buttons above
                    // are active as well.
                    if (SettingsStore.OptionTwo) {
                        btnArray[topBtnArrayIndex].Margin = new Thickness(Constants.GetInt(7234) + downMargin, Constants.GetDouble(7238), Constants.GetDouble(7246), Constants.GetDouble(7254));
                    }
                    else {
                        btnArray[topBtnArrayIndex].Margin = new Thickness(Constants.GetInt(7262) + downMargin, Constants.GetDouble(7266), Constants.GetDouble(7274), Constants.GetDouble(7282));
                    }
                    btnArray[topBtnArrayIndex].MouseEnter += new MouseEventHandler(OnMouseEnter);
                    btnArray[topBtnArrayIndex].Click += new RoutedEventHandler(OnbtnClick);
                    btnArray[topBtnArrayIndex].MouseLeave += new MouseEventHandler(OnMouseLeave);
                    this.CardCanvas.Children.Add(btnArray[topBtnArrayIndex]);
                    topBtnArrayIndex += Constants.GetInt(7290);
                    downMargin += Constants.GetInt(7294);
                }
            }
        }

        /// <summary>
        /// Handles the suit-choice buttons; the case is the button's array index parsed from Tag.
        /// Cases 0 to 3 set chosenSuit to a constant rank and go on to ShowHands. Case 4 lets the
        /// player draw the suit from a face-down card, and case 5 reshuffles.
        /// </summary>
        void OnbtnClick(object sender, RoutedEventArgs e) {
            Button btn = (Button)sender;
            int i = int.Parse(btn.Tag.ToString());
            switch (i) {
                case 0:
                    this.chosenSuit = (Rank)Constants.GetInt(7298);
                    this.ShowHands(Constants.GetInt(7302) != 0);
                    break;
                case 1:
                    this.chosenSuit = (Rank)Constants.GetInt(7306);
                    this.ShowHands(Constants.GetInt(7310) != 0);
                    break;
                case 2:
                    this.chosenSuit = (Rank)Constants.GetInt(7314);
                    this.ShowHands(Constants.GetInt(7318) != 0);
                    break;
                case 3:
                    this.chosenSuit = (Rank)Constants.GetInt(7322);
                    this.ShowHands(Constants.GetInt(7326) != 0);
                    break;
                case 4:
                    // Case 4 replaces the choice buttons with face-down card buttons; the clicked
                    // one reveals a card from playerHand in OnbtnClick1.
                    this.HintLabel.Content = ResourceStrings.ReadString(8893);
                    // The card buttons are unhooked while they are still on the canvas.
                    if (SettingsStore.OptionTwo) {
                        // Children are addressed by counting back from the end of the canvas.
                        // Removing a handler with a new delegate for the same method on the same
                        // instance matches the one added, because delegate equality compares
                        // target and method.
                        for (int i3 = Constants.GetInt(7342); i3 > Constants.GetInt(7350); i3 -= Constants.GetInt(7346)) {
                            var button = (Button)this.CardCanvas.Children.ElementAt(this.CardCanvas.Children.Count() - i3);
                            button.MouseEnter -= new MouseEventHandler(OnMouseEnter);
                            button.Click -= new RoutedEventHandler(OnbtnClick2);
                            button.MouseLeave -= new MouseEventHandler(OnMouseLeave);
                        }
                    }
                    // The count is read once before the loop, so the number of passes doesn't
                    // shrink as each pass removes a child from the end.
                    int count = this.CardCanvas.Children.Count();
                    for (int i2 = Constants.GetInt(7330); i2 < count; i2 += Constants.GetInt(7338)) {
                        this.CardCanvas.Children.RemoveAt(this.CardCanvas.Children.Count() - Constants.GetInt(7334));
                    }
                    Button[] btnArr = new Button[Constants.GetInt(7354)];
                    Image[] imageArr = new Image[Constants.GetInt(7358)];
                    int i4 = Constants.GetInt(7362);
                    int downMargin = Constants.GetInt(7366);
                    // Every face-down button gets the same back image from one resource string, so
                    // the cards look alike; Tag keeps each button's position.
                    while (i4 < Constants.GetInt(7426)) {
                        btnArr[i4] = new Button();
                        imageArr[i4] = new Image();
                        imageArr[i4].SetValue(Image.SourceProperty, new BitmapImage(new Uri(ResourceStrings.ReadString(559), (UriKind)Constants.GetInt(7370))));
                        btnArr[i4].Content = imageArr[i4];
                        btnArr[i4].Width = Constants.GetDouble(7374);
                        btnArr[i4].Height = Constants.GetDouble(7382);
                        btnArr[i4].Tag = i4.ToString();
                        btnArr[i4].Margin = new Thickness(Constants.GetInt(7390) + downMargin, Constants.GetDouble(7394), Constants.GetDouble(7402), Constants.GetDouble(7410));
                        btnArr[i4].MouseEnter += new MouseEventHandler(OnMouseEnter);
                        // OnbtnClick1 adds a constant to the Tag index, so these buttons point
                        // into playerHand from that offset rather than from its first slot.
                        btnArr[i4].Click += new RoutedEventHandler(OnbtnClick1);
                        btnArr[i4].MouseLeave += new MouseEventHandler(OnMouseLeave);
                        this.CardCanvas.Children.Add(btnArr[i4]);
                        i4 += Constants.GetInt(7418);
                        downMargin += Constants.GetInt(7422);
                    }
                    break;
                case 5:
                    // Case 5 counts the shuffle before building the new page, so the new
                    // instance's limit checks see the raised shuffleCount.
                    this.shuffleCount += Constants.GetInt(7430);
                    var count2 = this.CardCanvas.Children.Count();
                    for (int i2 = Constants.GetInt(7434); i2 < count2; i2 += Constants.GetInt(7442)) {
                        this.CardCanvas.Children.RemoveAt(this.CardCanvas.Children.Count() - Constants.GetInt(7438));
                    }
                    this.deck.Reset();
                    // The new GamePage builds its own deck through CreateDeck in its constructor
                    // and deals again with the same mode and level.
                    GamePage page = new GamePage(this.mode, this.level, this.shuffleCount);
                    base.Content = page;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Reveals the face-down card the player clicked and takes its suit. The card is
        /// playerHand's slot at a constant offset plus the Tag index. A joker is shown face up, its
        /// button is disabled and a message appears, so the player must click another; any other
        /// card sets chosenSuit, announces the card and its suit, and moves on to ShowHands.
        /// </summary>
        void OnbtnClick1(object sender, RoutedEventArgs e) {
            Button btn = (Button)sender;
            int i = int.Parse(btn.Tag.ToString());
            ValueCapture c = this.playerHand.GetCard(Constants.GetInt(7446) + i);
            // selectedCard is stored before the joker test, so a joker click also leaves it set;
            // under OptionTwo it later goes to GamePage3.
            this.selectedCard = new ValueCapture(c.GetInitialValue(), c.GetTarget());
            if (CardUtilities.IsJoker(c)) {
                System.Windows.Controls.Image imgChild = new System.Windows.Controls.Image();
                Uri image = new System.Uri(CardUtilities.FormatCard(c), (UriKind)Constants.GetInt(7450));
                System.Windows.Media.ImageSource imgSource = new System.Windows.Media.Imaging.BitmapImage(image);
                imgChild.SetValue(Image.SourceProperty, imgSource);
                btn.Content = imgChild;
                btn.IsEnabled = Constants.GetInt(7454) != 0;
                CardUtilities.ShowNextMessage(ResourceStrings.ReadString(8974), ResourceStrings.ReadString(8993));
                return;
            }
            this.chosenSuit = c.GetTarget();
            string title = ResourceStrings.ReadString(3809);
            // The message is joined from parts placed at constant indexes: an opening string, the
            // card name and a closing string, then a line break, then a line naming the suit from
            // SuitName.
            string[] parts = new string[Constants.GetInt(7458)];
            parts[Constants.GetInt(7462)] = ResourceStrings.ReadString(9118);
            parts[Constants.GetInt(7466)] = CardUtilities.CardName(c);
            parts[Constants.GetInt(7470)] = ResourceStrings.ReadString(3881);
            parts[Constants.GetInt(7474)] = Environment.NewLine;
            parts[Constants.GetInt(7478)] = ResourceStrings.ReadString(3884);
            parts[Constants.GetInt(7482)] = CardUtilities.SuitName(c.GetTarget());
            parts[Constants.GetInt(7486)] = ResourceStrings.ReadString(3881);
            CardUtilities.ShowNextMessage(title, string.Concat(parts));
            this.ShowHands(Constants.GetInt(7490) != 0);
        }

        /// <summary>
        /// Works like OnbtnClick1, but for DealCards' face-up card buttons. The Tag index reads
        /// playerHand directly with no offset, and a non-joker goes on to ShowHands without a
        /// message.
        /// </summary>
        void OnbtnClick2(object sender, RoutedEventArgs e) {
            Button btn = (Button)sender;
            int i = int.Parse(btn.Tag.ToString());
            ValueCapture c = this.playerHand.GetCard(i);
            this.selectedCard = new ValueCapture(c.GetInitialValue(), c.GetTarget());
            if (CardUtilities.IsJoker(c)) {
                System.Windows.Controls.Image imgChild = new System.Windows.Controls.Image();
                Uri image = new System.Uri(CardUtilities.FormatCard(c), (UriKind)Constants.GetInt(7494));
                System.Windows.Media.ImageSource imgSource = new System.Windows.Media.Imaging.BitmapImage(image);
                imgChild.SetValue(Image.SourceProperty, imgSource);
                btn.Content = imgChild;
                btn.IsEnabled = Constants.GetInt(7498) != 0;
                CardUtilities.ShowNextMessage(ResourceStrings.ReadString(8974), ResourceStrings.ReadString(8993));
                return;
            }
            this.chosenSuit = c.GetTarget();
            this.ShowHands(Constants.GetInt(7502) != 0);
        }

        /// <summary>
        /// Moves from choosing the suit to the play stage. In the player-chooses mode, without
        /// OptionSeven or OptionTwo and when allowSwap is set, it first checks that handOne holds
        /// the chosen suit; if it doesn't and reshuffles remain, a reshuffle is offered. Otherwise,
        /// above a level constant, it snapshots playerHand and shows it for picking; at or below
        /// that level it goes straight to ShowSummary.
        /// </summary>
        void ShowHands(bool allowSwap) {
            if (allowSwap) {
                if (this.mode == ResourceStrings.ReadString(12570) && !SettingsStore.OptionSeven && !SettingsStore.OptionTwo) {
                    ValueCapture[] firstCards = this.handOne.GetCards(Constants.GetInt(7506) != 0);
                    // A non-joker counts when its target equals chosenSuit, and jokers count by a
                    // flag constant. The lambda reads chosenSuit when Count runs, right after the
                    // suit was set.
                    var matchingCards = firstCards.Where(item => {
                        if (!CardUtilities.IsJoker(item)) {
                            return item.GetTarget() == this.chosenSuit;
                        }
                        return Constants.GetInt(8574) != 0;
                    });
                    if (matchingCards.Count() == 0 && this.shuffleCount < Constants.GetInt(7510)) {
                        int count = this.CardCanvas.Children.Count();
                        // Clears the canvas from the end, with the count taken once, before
                        // drawing the reshuffle prompt.
                        for (int i = Constants.GetInt(7514); i < count; i += Constants.GetInt(7522)) {
                            this.CardCanvas.Children.RemoveAt(this.CardCanvas.Children.Count() - Constants.GetInt(7518));
                        }
                        this.InfoLabel.Content = ResourceStrings.ReadString(7300);
                        // The player's hand is redrawn with a clickable flag from a constant; the
                        // two buttons added next choose between reshuffling and continuing.
                        this.ShowPlayerHand(Constants.GetInt(7526) != 0);
                        this.HintLabel.Content = ResourceStrings.ReadString(6662);
                        Button[] btnArray = new Button[Constants.GetInt(7530)];
                        Image[] imageArray = new Image[Constants.GetInt(7534)];
                        for (int i = Constants.GetInt(7538); i < Constants.GetInt(7546); i += Constants.GetInt(7542)) {
                            btnArray[i] = new Button();
                            imageArray[i] = new Image();
                        }
                        imageArray[Constants.GetInt(7550)].SetValue(Image.SourceProperty, new BitmapImage(new Uri(ResourceStrings.ReadString(7166), (UriKind)Constants.GetInt(7554))));
                        imageArray[Constants.GetInt(7558)].SetValue(Image.SourceProperty, new BitmapImage(new Uri(ResourceStrings.ReadString(7434), (UriKind)Constants.GetInt(7562))));
                        int topArrayIndex = Constants.GetInt(7566);
                        int downMargin = Constants.GetInt(7570);
                        // Both buttons call OnBtnClickShuffleAgain, which reads their array index
                        // from Tag: index 0 reshuffles and any other index continues.
                        while (topArrayIndex < Constants.GetInt(7626)) {
                            btnArray[topArrayIndex].Content = imageArray[topArrayIndex];
                            btnArray[topArrayIndex].Tag = topArrayIndex.ToString();
                            btnArray[topArrayIndex].Width = Constants.GetDouble(7574);
                            btnArray[topArrayIndex].Height = Constants.GetDouble(7582);
                            btnArray[topArrayIndex].Margin = new Thickness(Constants.GetInt(7590) + downMargin, Constants.GetDouble(7594), Constants.GetDouble(7602), Constants.GetDouble(7610));
                            btnArray[topArrayIndex].MouseEnter += new MouseEventHandler(OnMouseEnter);
                            btnArray[topArrayIndex].Click += new RoutedEventHandler(OnBtnClickShuffleAgain);
                            btnArray[topArrayIndex].MouseLeave += new MouseEventHandler(OnMouseLeave);
                            this.CardCanvas.Children.Add(btnArray[topArrayIndex]);
                            topArrayIndex += Constants.GetInt(7618);
                            downMargin += Constants.GetInt(7622);
                        }
                        return;
                    }
                }
            }
            // Above this level constant the player makes swaps, so the canvas is cleared before
            // the hand is redrawn.
            if (this.level > Constants.GetInt(7630)) {
                int count = this.CardCanvas.Children.Count();
                for (int i = Constants.GetInt(7634); i < count; i += Constants.GetInt(7642)) {
                    this.CardCanvas.Children.RemoveAt(this.CardCanvas.Children.Count() - Constants.GetInt(7638));
                }
                // The snapshot is a separate Deck filled with new ValueCapture objects, so later
                // SetCard calls on playerHand leave it unchanged for ShowSummary's comparison.
                this.handSnapshot = new Deck(Constants.GetInt(7646));
                for (int i = Constants.GetInt(7650); i < Constants.GetInt(7658); i += Constants.GetInt(7654)) {
                    this.handSnapshot.SetCard(new ValueCapture(this.playerHand.GetCard(i).GetInitialValue(), this.playerHand.GetCard(i).GetTarget()), i);
                }
                this.HintLabel.Content = "";
                // Each of four level constants has its own instruction text; a level that matches
                // none of them leaves InfoLabel as it was.
                if (this.level == Constants.GetInt(7662)) {
                    this.InfoLabel.Content = ResourceStrings.ReadString(12581);
                }
                if (this.level == Constants.GetInt(7666)) {
                    this.InfoLabel.Content = ResourceStrings.ReadString(12658);
                }
                if (this.level == Constants.GetInt(7670)) {
                    this.InfoLabel.Content = ResourceStrings.ReadString(12757);
                }
                if (this.level == Constants.GetInt(7674)) {
                    this.InfoLabel.Content = ResourceStrings.ReadString(12842);
                }
                this.ShowPlayerHand(Constants.GetInt(7678) != 0);
                return;
            }
            // Reached at or below the level constant, and whenever the handOne check above doesn't
            // stop the flow; the results are then shown without any swap.
            this.ShowSummary();
        }

        /// <summary>
        /// Index 0 counts a reshuffle and replaces Content with a new deal; the other button
        /// re-enters ShowHands with a flag from a constant.
        /// </summary>
        void OnBtnClickShuffleAgain(object sender, RoutedEventArgs e) {
            Button btn = (Button)sender;
            int i = int.Parse(btn.Tag.ToString());
            if (i == 0) {
                this.shuffleCount += Constants.GetInt(7682);
                GamePage page = new GamePage(this.mode, this.level, this.shuffleCount);
                base.Content = page;
                return;
            }
            this.ShowHands(Constants.GetInt(7686) != 0);
        }

        /// <summary>
        /// Applies the player's card pick for the current level. Each branch first validates the
        /// pick; a refused pick disables its button and shows a message, so the player must choose
        /// another. Accepted picks go through SwapCards, where ValueCaptures built from constants
        /// ask SwapCards to choose the card itself. Tag indexes match playerHand because
        /// ShowPlayerHand replaced it with the sorted deck these buttons were drawn from.
        /// </summary>
        void OnBtnClickWin(object sender, RoutedEventArgs e) {
            Button btn = (Button)sender;
            int i = int.Parse(btn.Tag.ToString());
            ValueCapture selected = this.playerHand.GetCard(i);
            if (this.level == Constants.GetInt(7690)) {
                ValueCapture[] cards = this.playerHand.GetCards(Constants.GetInt(7694) != 0);
                // Counts the cards sharing the selected card's target, with jokers counting by a
                // flag constant. When that count equals the tested constant and the pick is not a
                // joker, the pick is refused.
                var sameSuitCards = cards.Where(item => {
                    if (!CardUtilities.IsJoker(item)) {
                        return item.GetTarget() == selected.GetTarget();
                    }
                    return Constants.GetInt(15406) != 0;
                });
                if (sameSuitCards.Count() == Constants.GetInt(7698)) {
                    if (!CardUtilities.IsJoker(selected)) {
                        btn.IsEnabled = Constants.GetInt(7702) != 0;
                        CardUtilities.ShowNextMessage(ResourceStrings.ReadString(9328), ResourceStrings.ReadString(9371));
                        return;
                    }
                }
                // The player gives the selected card to handTwo and receives a card that SwapCards
                // picks from handTwo; handOne and handThree then trade cards picked on both sides.
                this.SwapCards(this.playerHand, this.handTwo, selected, new ValueCapture(Constants.GetInt(7706), (Rank)Constants.GetInt(7710)));
                this.SwapCards(this.handOne, this.handThree, new ValueCapture(Constants.GetInt(7714), (Rank)Constants.GetInt(7718)), new ValueCapture(Constants.GetInt(7722), (Rank)Constants.GetInt(7726)));
                this.ShowSummary();
                return;
            }
            if (this.level == Constants.GetInt(7730)) {
                ValueCapture[] cards = this.playerHand.GetCards(Constants.GetInt(7734) != 0);
                var sameSuitCards = cards.Where(item => {
                    if (!CardUtilities.IsJoker(item)) {
                        return item.GetTarget() == selected.GetTarget();
                    }
                    return Constants.GetInt(15410) != 0;
                });
                if (sameSuitCards.Count() == Constants.GetInt(7738)) {
                    if (!CardUtilities.IsJoker(selected)) {
                        btn.IsEnabled = Constants.GetInt(7742) != 0;
                        CardUtilities.ShowNextMessage(ResourceStrings.ReadString(9649), ResourceStrings.ReadString(9371));
                        return;
                    }
                }
                this.SwapCards(this.playerHand, this.handTwo, selected, new ValueCapture(Constants.GetInt(7762), (Rank)Constants.GetInt(7766)));
                this.SwapCards(this.handOne, this.handThree, new ValueCapture(Constants.GetInt(7770), (Rank)Constants.GetInt(7774)), new ValueCapture(Constants.GetInt(7778), (Rank)Constants.GetInt(7782)));
                // At this level the hand stays on screen between picks. Each accepted pick
                // disables its button and raises swapCount, and the summary comes only once
                // swapCount reaches its constant.
                btn.IsEnabled = Constants.GetInt(7786) != 0;
                this.swapCount += Constants.GetInt(7790);
                // At one swap count the selected card is passed to MarkDealt, and at the final
                // count playerHand is reset before ShowSummary reads it.
                if (this.swapCount == Constants.GetInt(7794)) {
                    this.playerHand.MarkDealt(selected);
                }
                this.InfoLabel.Content = ResourceStrings.ReadString(12949);
                if (this.swapCount == Constants.GetInt(7798)) {
                    this.playerHand.Reset();
                    this.ShowSummary();
                    return;
                }
            }
            else {
                if (this.level == Constants.GetInt(7802)) {
                    ValueCapture[] cards = this.playerHand.GetCards(Constants.GetInt(7806) != 0);
                    // If the player holds any non-joker of chosenSuit, with jokers counting by a
                    // flag, the pick must be of chosenSuit.
                    var suitCards = cards.Where(item => {
                        if (!CardUtilities.IsJoker(item)) {
                            return item.GetTarget() == this.chosenSuit;
                        }
                        return Constants.GetInt(8578) != 0;
                    });
                    if (suitCards.Count() != 0) {
                        if (selected.GetTarget() != this.chosenSuit) {
                            btn.IsEnabled = Constants.GetInt(7810) != 0;
                            CardUtilities.ShowNextMessage(ResourceStrings.ReadString(9738), ResourceStrings.ReadString(9783));
                            return;
                        }
                        // Here the exchange runs the other way: handThree gives a card it picks
                        // and takes the selected card from playerHand, then handTwo and handOne
                        // trade picked cards.
                        this.SwapCards(this.handThree, this.playerHand, new ValueCapture(Constants.GetInt(7814), (Rank)Constants.GetInt(7818)), selected);
                        this.SwapCards(this.handTwo, this.handOne, new ValueCapture(Constants.GetInt(7822), (Rank)Constants.GetInt(7826)), new ValueCapture(Constants.GetInt(7830), (Rank)Constants.GetInt(7834)));
                        this.ShowSummary();
                        return;
                    }
                    ValueCapture[] allCards = this.playerHand.GetCards(Constants.GetInt(7838) != 0);
                    // Without a chosenSuit card, the pick must have the highest value among the
                    // cards passing the joker filter. Example: filtered values 7, 3, 7 order to 3,
                    // 7, 7 and Last gives 7, so either 7 is accepted whatever its target. Last
                    // throws InvalidOperationException if the filter leaves no cards.
                    var orderedCards = allCards.Where(item => (CardUtilities.IsJoker(item) ? 1 : 0) == Constants.GetInt(8582)).OrderBy(item => item.GetInitialValue());
                    if (selected.GetInitialValue() != orderedCards.Last().GetInitialValue()) {
                        btn.IsEnabled = Constants.GetInt(7842) != 0;
                        CardUtilities.ShowNextMessage(ResourceStrings.ReadString(9738), ResourceStrings.ReadString(9866));
                        return;
                    }
                    this.SwapCards(this.handThree, this.playerHand, new ValueCapture(Constants.GetInt(7846), (Rank)Constants.GetInt(7850)), selected);
                    this.SwapCards(this.handTwo, this.handOne, new ValueCapture(Constants.GetInt(7854), (Rank)Constants.GetInt(7858)), new ValueCapture(Constants.GetInt(7862), (Rank)Constants.GetInt(7866)));
                    this.ShowSummary();
                    return;
                }
                if (this.level == Constants.GetInt(7870)) {
                    // Two-step level. The first pick, at swapCount 0, follows the same
                    // suit-or-highest rule as the level above. After the swap it disables the
                    // button, records firstSwappedCard and returns, leaving the hand on screen for
                    // a second pick.
                    if (this.swapCount == 0) {
                        ValueCapture[] firstCards = this.playerHand.GetCards(Constants.GetInt(7874) != 0);
                        var firstSuitCards = firstCards.Where(item => {
                            if (!CardUtilities.IsJoker(item)) {
                                return item.GetTarget() == this.chosenSuit;
                            }
                            return Constants.GetInt(8586) != 0;
                        });
                        if (firstSuitCards.Count() != 0) {
                            if (selected.GetTarget() != this.chosenSuit) {
                                btn.IsEnabled = Constants.GetInt(7878) != 0;
                                CardUtilities.ShowNextMessage(ResourceStrings.ReadString(10002), ResourceStrings.ReadString(9783));
                                return;
                            }
                            this.firstSwappedCard = selected;
                            btn.IsEnabled = Constants.GetInt(7882) != 0;
                            this.SwapCards(this.handThree, this.playerHand, new ValueCapture(Constants.GetInt(7886), (Rank)Constants.GetInt(7890)), selected);
                            this.SwapCards(this.handTwo, this.handOne, new ValueCapture(Constants.GetInt(7894), (Rank)Constants.GetInt(7898)), new ValueCapture(Constants.GetInt(7902), (Rank)Constants.GetInt(7906)));
                            this.swapCount += Constants.GetInt(7910);
                            this.InfoLabel.Content = ResourceStrings.ReadString(13036);
                            return;
                        }
                        ValueCapture[] firstAllCards = this.playerHand.GetCards(Constants.GetInt(7914) != 0);
                        var firstOrdered = firstAllCards.Where(item => (CardUtilities.IsJoker(item) ? 1 : 0) == Constants.GetInt(8590)).OrderBy(item => item.GetInitialValue());
                        if (selected.GetInitialValue() != firstOrdered.Last().GetInitialValue()) {
                            btn.IsEnabled = Constants.GetInt(7918) != 0;
                            CardUtilities.ShowNextMessage(ResourceStrings.ReadString(10002), ResourceStrings.ReadString(9866));
                            return;
                        }
                        this.firstSwappedCard = selected;
                        btn.IsEnabled = Constants.GetInt(7922) != 0;
                        this.SwapCards(this.handThree, this.playerHand, new ValueCapture(Constants.GetInt(7926), (Rank)Constants.GetInt(7930)), selected);
                        this.SwapCards(this.handTwo, this.handOne, new ValueCapture(Constants.GetInt(7934), (Rank)Constants.GetInt(7938)), new ValueCapture(Constants.GetInt(7942), (Rank)Constants.GetInt(7946)));
                        this.swapCount += Constants.GetInt(7950);
                        this.InfoLabel.Content = ResourceStrings.ReadString(13036);
                        return;
                    }
                    ValueCapture[] secondCards = this.playerHand.GetCards(Constants.GetInt(7954) != 0);
                    // For the second pick, CardsEqual against firstSwappedCard, compared with a
                    // flag constant, decides whether a chosenSuit card counts. The suit rule is
                    // then judged on the cards that remain.
                    var secondSuitCards = secondCards.Where(item => {
                        if (!CardUtilities.IsJoker(item)) {
                            if (item.GetTarget() == this.chosenSuit) {
                                return (CardUtilities.CardsEqual(item, this.firstSwappedCard) ? 1 : 0) == Constants.GetInt(8594);
                            }
                        }
                        return Constants.GetInt(8598) != 0;
                    });
                    if (secondSuitCards.Count() != 0) {
                        if (selected.GetTarget() != this.chosenSuit) {
                            btn.IsEnabled = Constants.GetInt(7958) != 0;
                            CardUtilities.ShowNextMessage(ResourceStrings.ReadString(10002), ResourceStrings.ReadString(9783));
                            return;
                        }
                        this.secondSwappedCard = selected;
                        this.SwapCards(this.handThree, this.playerHand, new ValueCapture(Constants.GetInt(7962), (Rank)Constants.GetInt(7966)), selected);
                        this.SwapCards(this.handTwo, this.handOne, new ValueCapture(Constants.GetInt(7970), (Rank)Constants.GetInt(7974)), new ValueCapture(Constants.GetInt(7978), (Rank)Constants.GetInt(7982)));
                        this.ShowSummary();
                        return;
                    }
                    ValueCapture[] secondAllCards = this.playerHand.GetCards(Constants.GetInt(7986) != 0);
                    // Same highest-value rule for the second pick, again filtered by CardsEqual
                    // against firstSwappedCard. Jokers pass by a flag constant instead of that
                    // test.
                    var secondOrdered = secondAllCards.Where(item => {
                        if (!CardUtilities.IsJoker(item)) {
                            return (CardUtilities.CardsEqual(item, this.firstSwappedCard) ? 1 : 0) == Constants.GetInt(8602);
                        }
                        return Constants.GetInt(8606) != 0;
                    }).OrderBy(item => item.GetInitialValue());
                    if (selected.GetInitialValue() != secondOrdered.Last().GetInitialValue()) {
                        btn.IsEnabled = Constants.GetInt(7990) != 0;
                        CardUtilities.ShowNextMessage(ResourceStrings.ReadString(10002), ResourceStrings.ReadString(9866));
                        return;
                    }
                    this.secondSwappedCard = selected;
                    this.SwapCards(this.handThree, this.playerHand, new ValueCapture(Constants.GetInt(7994), (Rank)Constants.GetInt(7998)), selected);
                    this.SwapCards(this.handTwo, this.handOne, new ValueCapture(Constants.GetInt(8002), (Rank)Constants.GetInt(8006)), new ValueCapture(Constants.GetInt(8010), (Rank)Constants.GetInt(8014)));
                    this.ShowSummary();
                }
            }
        }

        /// <summary>
        /// Builds the end-of-deal view. Each hand is copied into a new Deck sorted by target and
        /// then by value; a marker card, found by a constant value and target, is pulled out and
        /// appended last, and finding it sets markedMode. Above a level constant it names the cards
        /// the player gained, optionally opens a ResultWindow, then replaces Content with a
        /// GamePage3 built from the sorted hands.
        /// </summary>
        void ShowSummary() {
            string markedMode = "";
            Deck sortedHandOne = new Deck(Constants.GetInt(8018));
            Deck sortedPlayerHand = new Deck(Constants.GetInt(8022));
            Deck sortedHandTwo = new Deck(Constants.GetInt(8026));
            Deck sortedHandThree = new Deck(Constants.GetInt(8030));

            ValueCapture[] handOneCards = this.handOne.GetCards(Constants.GetInt(8034) != 0);
            // OrderBy then ThenBy groups cards by target and orders values within each group.
            // Example: (B,5), (A,9), (A,2) become (A,2), (A,9), (B,5) when target A sorts before
            // B.
            var orderedHandOne = handOneCards.OrderBy(item => item.GetTarget()).ThenBy(item => item.GetInitialValue());
            bool markerFound = Constants.GetInt(8038) != 0;
            int position = Constants.GetInt(8042);
            // Cards go into consecutive slots from the start position. Skipping the marker leaves
            // no gap, so its later slot is the one right after the last card.
            foreach (ValueCapture card in orderedHandOne) {
                if (card.GetInitialValue() == Constants.GetInt(8046) && (int)card.GetTarget() == Constants.GetInt(8050)) {
                    markerFound = Constants.GetInt(8054) != 0;
                    continue;
                }
                sortedHandOne.SetCard(card, position);
                position += Constants.GetInt(8058);
            }
            if (markerFound) {
                sortedHandOne.SetCard(new ValueCapture(Constants.GetInt(8062), (Rank)Constants.GetInt(8066)), position);
                // Each hand checked later that also holds the marker overwrites markedMode; the
                // order is handOne, playerHand, handThree, handTwo, and the last match wins.
                markedMode = ResourceStrings.ReadString(12541);
            }

            // The same sort-and-marker pass repeats for playerHand, handThree and handTwo; each
            // resets markerFound and uses its own position counter.
            ValueCapture[] playerCards = this.playerHand.GetCards(Constants.GetInt(8070) != 0);
            markerFound = Constants.GetInt(8074) != 0;
            var orderedPlayerHand = playerCards.OrderBy(item => item.GetTarget()).ThenBy(item => item.GetInitialValue());
            int position1 = Constants.GetInt(8078);
            foreach (ValueCapture card in orderedPlayerHand) {
                if (card.GetInitialValue() == Constants.GetInt(8082) && (int)card.GetTarget() == Constants.GetInt(8086)) {
                    markerFound = Constants.GetInt(8090) != 0;
                    continue;
                }
                sortedPlayerHand.SetCard(card, position1);
                position1 += Constants.GetInt(8094);
            }
            if (markerFound) {
                sortedPlayerHand.SetCard(new ValueCapture(Constants.GetInt(8098), (Rank)Constants.GetInt(8102)), position1);
                markedMode = ResourceStrings.ReadString(12570);
            }

            ValueCapture[] handThreeCards = this.handThree.GetCards(Constants.GetInt(8106) != 0);
            markerFound = Constants.GetInt(8110) != 0;
            var orderedHandThree = handThreeCards.OrderBy(item => item.GetTarget()).ThenBy(item => item.GetInitialValue());
            int position2 = Constants.GetInt(8114);
            foreach (ValueCapture card in orderedHandThree) {
                if (card.GetInitialValue() == Constants.GetInt(8118) && (int)card.GetTarget() == Constants.GetInt(8122)) {
                    markerFound = Constants.GetInt(8126) != 0;
                    continue;
                }
                sortedHandThree.SetCard(card, position2);
                position2 += Constants.GetInt(8130);
            }
            if (markerFound) {
                sortedHandThree.SetCard(new ValueCapture(Constants.GetInt(8134), (Rank)Constants.GetInt(8138)), position2);
                markedMode = ResourceStrings.ReadString(12552);
            }

            ValueCapture[] handTwoCards = this.handTwo.GetCards(Constants.GetInt(8142) != 0);
            markerFound = Constants.GetInt(8146) != 0;
            var orderedHandTwo = handTwoCards.OrderBy(item => item.GetTarget()).ThenBy(item => item.GetInitialValue());
            int position3 = Constants.GetInt(8150);
            foreach (ValueCapture card in orderedHandTwo) {
                if (card.GetInitialValue() == Constants.GetInt(8154) && (int)card.GetTarget() == Constants.GetInt(8158)) {
                    markerFound = Constants.GetInt(8162) != 0;
                    continue;
                }
                sortedHandTwo.SetCard(card, position3);
                position3 += Constants.GetInt(8166);
            }
            if (markerFound) {
                sortedHandTwo.SetCard(new ValueCapture(Constants.GetInt(8170), (Rank)Constants.GetInt(8174)), position3);
                markedMode = ResourceStrings.ReadString(12561);
            }

            // Reads handSnapshot, which ShowHands sets only in its own branch above a level
            // constant.
            if (this.level > Constants.GetInt(8178)) {
                string newCards = "";
                for (int i = Constants.GetInt(8182); i < Constants.GetInt(8198); i += Constants.GetInt(8194)) {
                    // A player card counts as new when FindCardIndex on the snapshot returns the
                    // tested constant. Names are joined with a separator string, so cards X and Y
                    // give X, separator, Y, with no leading separator.
                    if (this.handSnapshot.FindCardIndex(this.playerHand.GetCard(i), Constants.GetInt(8186) != 0) == Constants.GetInt(8190)) {
                        if (newCards == "") {
                            newCards = CardUtilities.CardName(this.playerHand.GetCard(i));
                        }
                        else {
                            newCards = newCards + ResourceStrings.ReadString(4226) + CardUtilities.CardName(this.playerHand.GetCard(i));
                        }
                    }
                }
                // Two level constants share one closing text, and every other level gets another.
                if (this.level == Constants.GetInt(8202) || this.level == Constants.GetInt(8206)) {
                    CardUtilities.ShowNextMessage(ResourceStrings.ReadString(4172), ResourceStrings.ReadString(4199) + newCards + ResourceStrings.ReadString(13145));
                }
                else {
                    CardUtilities.ShowNextMessage(ResourceStrings.ReadString(4172), ResourceStrings.ReadString(4199) + newCards + ResourceStrings.ReadString(13168));
                }
            }
            // With OptionNine a ResultWindow opens and markedMode decides which indicator is
            // filled purple. The handOne, handThree and playerHand mode strings each have their
            // own indicator. Anything else, including an empty markedMode or the handTwo mode
            // string, fills IndicatorFour.
            if (SettingsStore.OptionNine) {
                ResultWindow resultWindow = new ResultWindow();
                resultWindow.Show();
                if (markedMode.Equals(ResourceStrings.ReadString(12541))) {
                    resultWindow.IndicatorOne.Fill = new SolidColorBrush(Colors.Purple);
                }
                else if (markedMode.Equals(ResourceStrings.ReadString(12552))) {
                    resultWindow.IndicatorTwo.Fill = new SolidColorBrush(Colors.Purple);
                }
                else if (markedMode.Equals(ResourceStrings.ReadString(12570))) {
                    resultWindow.IndicatorThree.Fill = new SolidColorBrush(Colors.Purple);
                }
                else {
                    resultWindow.IndicatorFour.Fill = new SolidColorBrush(Colors.Purple);
                }
            }
            GamePage3 resultPage = null;
            // GamePage3 receives the recorded selectedCard only under OptionTwo; otherwise it gets
            // a card built from constants.
            if (SettingsStore.OptionTwo) {
                resultPage = new GamePage3(sortedHandOne, sortedHandTwo, sortedHandThree, sortedPlayerHand, this.chosenSuit, this.mode, this.selectedCard);
            }
            else {
                resultPage = new GamePage3(sortedHandOne, sortedHandTwo, sortedHandThree, sortedPlayerHand, this.chosenSuit, this.mode, new ValueCapture(Constants.GetInt(8210), (Rank)Constants.GetInt(8214)));
            }
            // Content is replaced last, after any message and ResultWindow have been shown.
            base.Content = resultPage;
        }

        /// <summary>
        /// Hover lift: the button gets the hand cursor and moves up by a constant through its top
        /// margin. OnMouseLeave adds a constant back, so the two handlers must stay paired with
        /// matching amounts for the button to return to its place.
        /// </summary>
        void OnMouseEnter(object sender, MouseEventArgs e) {
            Button btn = (Button)sender;
            btn.Cursor = System.Windows.Input.Cursors.Hand;
            btn.Margin = new Thickness(btn.Margin.Left, btn.Margin.Top - Constants.GetDouble(8218), btn.Margin.Right, btn.Margin.Bottom);
        }

        /// <summary>
        /// A null Cursor lets the button use its parent's cursor again; the top margin is moved
        /// back down by a constant.
        /// </summary>
        void OnMouseLeave(object sender, MouseEventArgs e) {
            Button btn = (Button)sender;
            btn.Cursor = null;
            btn.Margin = new Thickness(btn.Margin.Left, btn.Margin.Top + Constants.GetDouble(8226), btn.Margin.Right, btn.Margin.Bottom);
        }

        /// <summary>
        /// Chooses a suit for a hand from its card counts, or triggers a reshuffle. While
        /// reshuffles remain, the hand must hold a low card by the same value test DealCards uses.
        /// Each target is then scored by its card count plus its count of cards above a value
        /// threshold, and the highest score wins. Without OptionTwo the partner check may force
        /// another reshuffle; under OptionTwo a random card of the suit becomes selectedCard.
        /// </summary>
        Rank ChooseSuit(Deck hand) {
            ValueCapture[] cards = hand.GetCards(Constants.GetInt(8234) != 0);
            var lowCards = cards.Where(item => {
                if (item.GetInitialValue() != Constants.GetInt(8610) && item.GetInitialValue() != Constants.GetInt(8614)) {
                    return item.GetInitialValue() == Constants.GetInt(8618);
                }
                return Constants.GetInt(8622) != 0;
            });
            // A reshuffle here replaces Content with a new GamePage and returns a constant rank
            // for DealCards to test. Once shuffleCount reaches the limit, scoring goes on even
            // with no low card.
            if (lowCards.Count() == 0) {
                // The count is raised before the limit test, so the test includes the shuffle now
                // being requested.
                this.shuffleCount += Constants.GetInt(8238);
                if (this.shuffleCount < Constants.GetInt(8242)) {
                    CardUtilities.ShowNextMessage(ResourceStrings.ReadString(3131), this.mode + ResourceStrings.ReadString(3500));
                    GamePage page = new GamePage(this.mode, this.level, this.shuffleCount);
                    base.Content = page;
                    return (Rank)Constants.GetInt(8246);
                }
            }

            // Each high count takes cards of one target above a value constant; cards at or below
            // the threshold count by a flag constant in the else path.
            int highFirst = cards.Where(item => {
                if (item.GetInitialValue() > Constants.GetInt(8626)) {
                    return (int)item.GetTarget() == Constants.GetInt(8630);
                }
                return Constants.GetInt(8634) != 0;
            }).Count();
            int highSecond = cards.Where(item => {
                if (item.GetInitialValue() > Constants.GetInt(8638)) {
                    return (int)item.GetTarget() == Constants.GetInt(8642);
                }
                return Constants.GetInt(8646) != 0;
            }).Count();
            int highThird = cards.Where(item => {
                if (item.GetInitialValue() > Constants.GetInt(8650)) {
                    return (int)item.GetTarget() == Constants.GetInt(8654);
                }
                return Constants.GetInt(8658) != 0;
            }).Count();
            int highFourth = cards.Where(item => {
                if (item.GetInitialValue() > Constants.GetInt(8662)) {
                    return (int)item.GetTarget() == Constants.GetInt(8666);
                }
                return Constants.GetInt(8670) != 0;
            }).Count();
            int anyFirst = cards.Where(item => (int)item.GetTarget() == Constants.GetInt(8674)).Count();
            int anySecond = cards.Where(item => (int)item.GetTarget() == Constants.GetInt(8678)).Count();
            int anyThird = cards.Where(item => (int)item.GetTarget() == Constants.GetInt(8682)).Count();
            int anyFourth = cards.Where(item => (int)item.GetTarget() == Constants.GetInt(8686)).Count();

            // A card that also passes its target's high filter adds to both terms, so it counts
            // twice toward its target.
            int totalSecond = anySecond + highSecond;
            int totalThird = anyThird + highThird;
            int totalFirst = anyFirst + highFirst;
            int totalFourth = anyFourth + highFourth;
            // Ties resolve in the order tested below: fourth, third, first, then second. Example:
            // totals first 5, second 5, third 3, fourth 2 give a max of 5; fourth and third miss
            // and first matches, so first's constant is returned although second ties.
            int maxTotal = Math.Max(totalFourth, Math.Max(totalThird, Math.Max(totalFirst, totalSecond)));
            Rank suit;
            if (maxTotal == totalFourth) {
                suit = (Rank)Constants.GetInt(8250);
            }
            else if (maxTotal == totalThird) {
                suit = (Rank)Constants.GetInt(8254);
            }
            else if (maxTotal == totalFirst) {
                suit = (Rank)Constants.GetInt(8258);
            }
            else {
                suit = (Rank)Constants.GetInt(8262);
            }
            // Without OptionTwo, if the partner of the hand named by mode holds none of the picked
            // suit, the choosing hand must have enough of that suit and enough cards of the fixed
            // value, or the game reshuffles. Shuffles still count toward the limit.
            if (!SettingsStore.OptionTwo) {
                // Each branch replaces this array with the partner's cards: the handOne mode
                // checks playerHand, handThree checks handTwo, handTwo checks handThree, and the
                // player's mode checks handOne. The constant-length array stays only when mode
                // matches none of the four strings.
                ValueCapture[] listArr = new ValueCapture[Constants.GetInt(8266)];
                if (this.mode == ResourceStrings.ReadString(12541)) {
                    listArr = this.playerHand.GetCards(Constants.GetInt(8270) != 0);
                }
                else if (this.mode == ResourceStrings.ReadString(12552)) {
                    listArr = this.handTwo.GetCards(Constants.GetInt(8274) != 0);
                }
                else if (this.mode == ResourceStrings.ReadString(12561)) {
                    listArr = this.handThree.GetCards(Constants.GetInt(8278) != 0);
                }
                else if (this.mode == ResourceStrings.ReadString(12570)) {
                    listArr = this.handOne.GetCards(Constants.GetInt(8282) != 0);
                }
                var otherSuitCards = listArr.Where(item => {
                    if (!CardUtilities.IsJoker(item)) {
                        return item.GetTarget() == suit;
                    }
                    return Constants.GetInt(15414) != 0;
                });
                if (otherSuitCards.Count() == 0 && this.shuffleCount < Constants.GetInt(8286)) {
                    var ownSuitCards = cards.Where(item => {
                        if (!CardUtilities.IsJoker(item)) {
                            return item.GetTarget() == suit;
                        }
                        return Constants.GetInt(15418) != 0;
                    });
                    var plainCards = cards.Where(item => {
                        if (!CardUtilities.IsJoker(item)) {
                            return item.GetInitialValue() == Constants.GetInt(8690);
                        }
                        return Constants.GetInt(8694) != 0;
                    });
                    // Both thresholds are constants. Failing either one counts a shuffle, shows a
                    // message naming the mode, replaces Content with a new deal and returns a
                    // constant rank, as the first reshuffle does.
                    if (ownSuitCards.Count() < Constants.GetInt(8290) || plainCards.Count() < Constants.GetInt(8294)) {
                        this.shuffleCount += Constants.GetInt(8298);
                        CardUtilities.ShowNextMessage(ResourceStrings.ReadString(3131), this.mode + ResourceStrings.ReadString(13191));
                        GamePage page = new GamePage(this.mode, this.level, this.shuffleCount);
                        base.Content = page;
                        return (Rank)Constants.GetInt(8302);
                    }
                }
            }
            if (SettingsStore.OptionTwo) {
                var suitCards = cards.Where(item => {
                    if (!CardUtilities.IsJoker(item)) {
                        return item.GetTarget() == suit;
                    }
                    return Constants.GetInt(15422) != 0;
                });
                // Next is called with the number of matching cards as its bound, and ElementAt
                // needs at least one card of the suit in this hand.
                var random = suitCards.ElementAt(CardUtilities.GetRandom().Next(suitCards.Count()));
                this.selectedCard = new ValueCapture(random.GetInitialValue(), random.GetTarget());
            }
            return suit;
        }

        /// <summary>
        /// Exchanges one card between two decks. A giveCard or takeCard whose target equals the
        /// checked constant asks SwapCards to choose the card itself. The give side goes up in
        /// value through the cards passing the chosenSuit flag filter and takes the first whose
        /// target has more than a constant count in source, else the lowest chosenSuit card. The
        /// take side takes target's lowest chosenSuit card, else its highest-valued card whose
        /// target has more than a constant count.
        /// </summary>
        void SwapCards(Deck source, Deck target, ValueCapture giveCard, ValueCapture takeCard) {
            if ((int)giveCard.GetTarget() == Constants.GetInt(8306)) {
                var sortedCards = source.GetCards(Constants.GetInt(8310) != 0).Where(item => {
                    if (!CardUtilities.IsJoker(item)) {
                        return (item.GetTarget() == this.chosenSuit ? 1 : 0) == Constants.GetInt(8698);
                    }
                    return Constants.GetInt(8702) != 0;
                }).OrderBy(item => item.GetInitialValue());
                if (sortedCards.Count() != 0) {
                    bool isFound = Constants.GetInt(8314) != 0;
                    // The query is deferred, so Count and ElementAt run it again on each pass.
                    // Source doesn't change inside the loop, so the order stays the same from pass
                    // to pass.
                    for (int index = Constants.GetInt(8318); index < sortedCards.Count(); index += Constants.GetInt(8334)) {
                        ValueCapture[] sourceCards = source.GetCards(Constants.GetInt(8322) != 0);
                        // The lambda captures index, and Count runs within the same pass, so it
                        // compares against the card at the current index.
                        var sameSuit = sourceCards.Where(item => {
                            if (!CardUtilities.IsJoker(item)) {
                                return item.GetTarget() == sortedCards.ElementAt(index).GetTarget();
                            }
                            return Constants.GetInt(15426) != 0;
                        }).OrderBy(item => item.GetInitialValue());
                        if (sameSuit.Count() > Constants.GetInt(8326)) {
                            isFound = Constants.GetInt(8330) != 0;
                            giveCard = sortedCards.ElementAt(index);
                            break;
                        }
                    }
                    if (!isFound) {
                        var chosenSuitCards = source.GetCards(Constants.GetInt(8338) != 0).Where(item => {
                            if (!CardUtilities.IsJoker(item)) {
                                return item.GetTarget() == this.chosenSuit;
                            }
                            return Constants.GetInt(8706) != 0;
                        }).OrderBy(item => item.GetInitialValue());
                        // First needs source to hold at least one card that passes the chosenSuit
                        // filter.
                        giveCard = chosenSuitCards.First();
                    }
                }
                else {
                    var chosenSuitCards = source.GetCards(Constants.GetInt(8342) != 0).Where(item => {
                        if (!CardUtilities.IsJoker(item)) {
                            return item.GetTarget() == this.chosenSuit;
                        }
                        return Constants.GetInt(8710) != 0;
                    }).OrderBy(item => item.GetInitialValue());
                    giveCard = chosenSuitCards.First();
                }
            }
            if ((int)takeCard.GetTarget() == Constants.GetInt(8346)) {
                var suitCards = target.GetCards(Constants.GetInt(8350) != 0).Where(item => {
                    if (!CardUtilities.IsJoker(item)) {
                        return item.GetTarget() == this.chosenSuit;
                    }
                    return Constants.GetInt(8714) != 0;
                }).OrderBy(item => item.GetInitialValue());
                if (suitCards.Count() != 0) {
                    takeCard = suitCards.First();
                }
                else {
                    var descendingCards = target.GetCards(Constants.GetInt(8354) != 0)
                        .Where(item => (CardUtilities.IsJoker(item) ? 1 : 0) == Constants.GetInt(8718))
                        .OrderByDescending(item => item.GetInitialValue());
                    // Walks target's filtered cards from highest value down and takes the first
                    // whose target has more than a constant count in target. If none qualifies,
                    // takeCard stays as it was passed.
                    for (int index = Constants.GetInt(8358); index < descendingCards.Count(); index += Constants.GetInt(8370)) {
                        ValueCapture[] targetCards = target.GetCards(Constants.GetInt(8362) != 0);
                        var sameSuit = targetCards.Where(item => {
                            if (!CardUtilities.IsJoker(item)) {
                                return item.GetTarget() == descendingCards.ElementAt(index).GetTarget();
                            }
                            return Constants.GetInt(15430) != 0;
                        }).OrderBy(item => item.GetInitialValue());
                        if (sameSuit.Count() > Constants.GetInt(8366)) {
                            takeCard = descendingCards.ElementAt(index);
                            break;
                        }
                    }
                }
            }
            // Both slots are found before anything is written: source's slot for giveCard gets
            // takeCard's values, and target's slot for takeCard gets giveCard's. Each lookup is in
            // its own deck, so when the decks differ the first write doesn't affect the second
            // lookup. The new ValueCapture objects mean neither deck holds the other's card
            // instance.
            source.SetCard(new ValueCapture(takeCard.GetInitialValue(), takeCard.GetTarget()), source.FindCardIndex(giveCard, Constants.GetInt(8374) != 0));
            target.SetCard(new ValueCapture(giveCard.GetInitialValue(), giveCard.GetTarget()), target.FindCardIndex(takeCard, Constants.GetInt(8378) != 0));
        }

        /// <summary>
        /// Redraws playerHand as a row of card buttons plus a suit indicator. It replaces the
        /// playerHand field with the sorted copy, so the Tag indexes on the new buttons address the
        /// same cards OnBtnClickWin reads.
        /// </summary>
        void ShowPlayerHand(bool clickable) {
            Deck sortedHand = new Deck(Constants.GetInt(8382));
            ValueCapture[] cards = this.playerHand.GetCards(Constants.GetInt(8386) != 0);
            bool markerFound = Constants.GetInt(8390) != 0;
            // Same sort and marker handling as ShowSummary: cards grouped by target, ordered by
            // value, with the marker card moved to the end.
            var orderedCards = cards.OrderBy(item => item.GetTarget()).ThenBy(item => item.GetInitialValue());
            int position = Constants.GetInt(8394);
            foreach (ValueCapture card in orderedCards) {
                if (card.GetInitialValue() == Constants.GetInt(8398) && (int)card.GetTarget() == Constants.GetInt(8402)) {
                    markerFound = Constants.GetInt(8406) != 0;
                    continue;
                }
                sortedHand.SetCard(card, position);
                position += Constants.GetInt(8410);
            }
            if (markerFound) {
                sortedHand.SetCard(new ValueCapture(Constants.GetInt(8414), (Rank)Constants.GetInt(8418)), position);
            }
            // handSnapshot is a separate Deck taken before this call, so reordering here doesn't
            // affect ShowSummary, which compares through FindCardIndex rather than by position.
            this.playerHand = sortedHand;

            Button[] btnArr = new Button[Constants.GetInt(8422)];
            Image[] imageArr = new Image[Constants.GetInt(8426)];
            Button btnP = new Button();
            Image imgP = new Image();
            int index = Constants.GetInt(8430);
            int leftMargin = Constants.GetInt(8434);
            while (index < Constants.GetInt(8494)) {
                btnArr[index] = new Button();
                imageArr[index] = new Image();
                ValueCapture shownCard = new ValueCapture(sortedHand.GetCard(index).GetInitialValue(), sortedHand.GetCard(index).GetTarget());
                imageArr[index].SetValue(Image.SourceProperty, new BitmapImage(new Uri(CardUtilities.FormatCard(shownCard), (UriKind)Constants.GetInt(8438))));
                btnArr[index].Content = imageArr[index];
                btnArr[index].Tag = index.ToString();
                btnArr[index].Width = Constants.GetDouble(8442);
                btnArr[index].Height = Constants.GetDouble(8450);
                btnArr[index].Margin = new Thickness(Constants.GetInt(8458) + leftMargin, Constants.GetDouble(8462), Constants.GetDouble(8470), Constants.GetDouble(8478));
                // With clickable false the buttons are display only: no handlers are attached, and
                // clicks do nothing.
                if (clickable) {
                    btnArr[index].MouseEnter += new MouseEventHandler(OnMouseEnter);
                    btnArr[index].Click += new RoutedEventHandler(OnBtnClickWin);
                    btnArr[index].MouseLeave += new MouseEventHandler(OnMouseLeave);
                    btnArr[index].Cursor = System.Windows.Input.Cursors.Hand;
                }
                this.CardCanvas.Children.Add(btnArr[index]);
                index += Constants.GetInt(8486);
                leftMargin += Constants.GetInt(8490);
            }
            // The last child added is a plain button showing the image DescribeSuit gives for
            // chosenSuit. It has no handlers and sits at fixed margins, apart from the card row.
            imgP.SetValue(Image.SourceProperty, new BitmapImage(new Uri(CardUtilities.DescribeSuit(this.chosenSuit), (UriKind)Constants.GetInt(8498))));
            btnP.Content = imgP;
            btnP.Width = Constants.GetDouble(8502);
            btnP.Height = Constants.GetDouble(8510);
            btnP.Margin = new Thickness(Constants.GetDouble(8518), Constants.GetDouble(8526), Constants.GetDouble(8534), Constants.GetDouble(8542));
            this.CardCanvas.Children.Add(btnP);
        }

        protected override void OnNavigatedTo(NavigationEventArgs e) {

        }

        /// <summary>
        /// Loads the page's XAML through Application.LoadComponent with a resource URI and binds
        /// the named elements to the fields with FindName; the constructor calls it before touching
        /// any label.
        /// </summary>
        [DebuggerNonUserCode]
        public void InitializeComponent() {
            if (contentLoaded) {
                return;
            }
            contentLoaded = Constants.GetInt(8550) != 0;
            System.Windows.Application.LoadComponent(this, new System.Uri(ResourceStrings.ReadString(13335), (UriKind)Constants.GetInt(8554)));
            this.RootGrid = (Grid)this.FindName(ResourceStrings.ReadString(88));
            this.CardCanvas = (Canvas)this.FindName(ResourceStrings.ReadString(132));
            this.TitleLabel = (Label)this.FindName(ResourceStrings.ReadString(139));
            this.InfoLabel = (Label)this.FindName(ResourceStrings.ReadString(168));
            this.HintLabel = (Label)this.FindName(ResourceStrings.ReadString(197));
            this.FooterLabel = (Label)this.FindName(ResourceStrings.ReadString(398));
        }
    }
}
