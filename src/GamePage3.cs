#pragma warning disable 1591

namespace App {
    
    
    public sealed partial class GamePage3 : global::System.Windows.Controls.Page {
        
        /// <summary>
        /// Internal access lets other code in the same assembly reach these element references
        /// directly; each is null until something assigns it.
        /// </summary>
        internal global::System.Windows.Controls.Grid RootGrid;
        
        internal global::System.Windows.Controls.Canvas BoardCanvas;
        
        internal global::System.Windows.Shapes.Rectangle Slot1;
        
        internal global::System.Windows.Shapes.Rectangle Slot2;
        
        internal global::System.Windows.Shapes.Rectangle Foundation1Slot;
        
        internal global::System.Windows.Shapes.Rectangle Foundation2Slot;
        
        internal global::System.Windows.Shapes.Rectangle Foundation3Slot;
        
        internal global::System.Windows.Shapes.Rectangle Foundation4Slot;
        
        internal global::System.Windows.Shapes.Rectangle Slot7;
        
        internal global::System.Windows.Shapes.Rectangle Slot8;
        
        internal global::System.Windows.Shapes.Ellipse HighlightEllipse;
        
        internal global::System.Windows.Controls.TextBlock ScoreText;
        
        internal global::System.Windows.Controls.TextBlock TimeText;
        
        internal global::System.Windows.Shapes.Rectangle DragOverlay;
        
        internal global::System.Windows.Controls.TextBlock MovesText;
        
        internal global::System.Windows.Controls.TextBlock BestTimeText;
        
        internal global::System.Windows.Controls.TextBlock NameText3;
        
        internal global::System.Windows.Controls.TextBlock NameText4;
        
        internal global::System.Windows.Controls.TextBlock HintText;
        
        /// <summary>
        /// ErrorSound and ErrorSound2 are separate MediaElement instances, so each keeps its own
        /// playback state.
        /// </summary>
        internal global::System.Windows.Controls.MediaElement ErrorSound;
        
        internal global::System.Windows.Controls.MediaElement FlipSound;
        
        internal global::System.Windows.Controls.MediaElement BonusSound;
        
        internal global::System.Windows.Controls.MediaElement ErrorSound2;
        
        internal global::System.Windows.Controls.TextBlock DealCountText;
        
        internal global::System.Windows.Controls.TextBlock FoundationCountText;
        
        internal global::System.Windows.Shapes.Ellipse MaskEllipse;
        
        internal global::System.Windows.Controls.Button NewGameButton;
        
        internal global::System.Windows.Shapes.Rectangle BoardFrame;
        
        /// <summary>
        /// Starts false, as do gameOver, isPaused, isHintShown and blinkFinished, until assigned.
        /// </summary>
        private bool initialized;
        
        /// <summary>
        /// The control arrays start null, so their length and elements exist only once an array is
        /// assigned.
        /// </summary>
        private global::System.Windows.Controls.Button[] cardButtons;

        private global::System.Windows.Controls.Image[] cardImages;

        private global::System.Windows.Controls.Button restartButton;

        private global::System.Windows.Controls.Image backImage;

        private global::System.Windows.Controls.Button hintButton;

        private global::System.Windows.Controls.Button fallbackButton;

        private global::System.Windows.Controls.Button pauseButton;

        private global::System.Windows.Controls.Button menuButton;

        /// <summary>
        /// Each Deck field starts null, so a Deck must be assigned before any member is called on
        /// it, or a NullReferenceException follows.
        /// </summary>
        private global::App.Deck northPile;

        private global::App.Deck wastePile;

        private global::App.Deck eastPile;

        private global::App.Deck board;

        private global::App.Rank currentPlayer;

        private global::App.Rank dragCurrent;

        private global::App.ValueCapture lastCell;

        private global::App.Rank lastPosition;

        private bool gameOver;

        private bool isPaused;

        /// <summary>
        /// Starts null like the other arrays, while the int counters from blinkIndex to dealCycle
        /// start at 0.
        /// </summary>
        private int[] tableauHeights;

        private string previousCode;

        private string hintMessage;

        private string lastMoveDescription;

        private bool isHintShown;

        private string activeMode;

        private int blinkIndex;

        private int elapsedSeconds;

        private int fourthSuitOffset;

        private int thirdSuitOffset;

        private int hintCount;

        /// <summary>
        /// Both lists start null rather than empty, so adding to one before it is constructed
        /// throws a NullReferenceException.
        /// </summary>
        private global::System.Collections.Generic.List<global::App.ValueCapture> blinkSteps;

        private global::System.Collections.Generic.List<string> buttonNames;

        private int pairOffset;

        private int defaultOffset;

        /// <summary>
        /// String fields such as typedLetters and saveSlotName start null, not empty, so reading
        /// their length before assignment fails.
        /// </summary>
        private string typedLetters;

        private int dealCycle;

        private bool blinkFinished;

        private string saveSlotName;
    }
}


#pragma warning restore 1591
