using System.Windows.Controls;
using System.Windows.Shapes;

namespace App
{
    /// <summary>
    /// The window GamePage opens after a hand when OptionNine is on: one of its four indicators
    /// is filled to mark the mode that was played.
    /// </summary>
    public sealed class ResultWindow : ChildWindow
    {
        internal Ellipse IndicatorOne = new Ellipse();
        internal Ellipse IndicatorTwo = new Ellipse();
        internal Ellipse IndicatorThree = new Ellipse();
        internal Ellipse IndicatorFour = new Ellipse();
    }
}
