/*
 * Each timer tick picks a button using the latest recorded blink steps and flips its visibility,
 * so repeated ticks make it blink. The tick also advances dealCycle, and when that reaches a set
 * value the auto-close timer stops and the blink state resets.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace App
{
    public sealed partial class GamePage3 : Page
    {
        private void dispatcherTimerBlink_Tick(object sender, EventArgs e)
        {
            // ElementAt counts back from the end of blinkSteps, so it throws
            // ArgumentOutOfRangeException unless blinkSteps holds enough entries for each offset.
            ValueCapture first = blinkSteps.ElementAt(blinkSteps.Count() - Constants.GetValue(0x26D6));
            ValueCapture second = blinkSteps.ElementAt(blinkSteps.Count() - Constants.GetValue(0x26D6 + 0x4));
            ValueCapture third = blinkSteps.ElementAt(blinkSteps.Count() - Constants.GetValue(0x26D6 + 0x8));
            ValueCapture last = blinkSteps.Last();
            // The button index counts back from the end of buttonNames and is shifted by
            // EvaluateLine's result for the four captured steps.
            Button button = GetButtonFor(buttonNames.ElementAt(buttonNames.Count() - Constants.GetValue(0x26D6 + 0xc) + EvaluateLine(first, second, third, last)));
            if (button.Visibility == Visibility.Visible)
            {
                button.Visibility = Visibility.Collapsed;
            }
            else
            {
                button.Visibility = Visibility.Visible;
            }
            dealCycle += Constants.GetValue(0x26D6 + 0x1c);
            // The check uses equality, so the reset runs only on the tick where dealCycle lands
            // exactly on this value.
            if (dealCycle == Constants.GetValue(0x26D6 + 0x20))
            {
                dealCycle = Constants.GetValue(0x26D6 + 0x24);
                CardUtilities.AutoCloseTimer.Stop();
                blinkIndex = Constants.GetValue(0x26D6 + 0x28);
                // blinkFinished is set by whether this constant is nonzero.
                if (Constants.GetValue(0x26D6 + 0x2c) != 0)
                {
                    blinkFinished = true;
                }
                else
                {
                    blinkFinished = false;
                }
            }
        }
    }
}
