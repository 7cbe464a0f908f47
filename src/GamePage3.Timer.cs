/*
 * Runs one stage of a card round on each timer tick, with blinkIndex choosing the stage. At stage
 * zero the next move is prepared: a refresh interval is picked from the offset between
 * previousCode and activeMode, and then the card buttons are either opened to the user or the move
 * is handed to ChooseStep. At another stage AutoCloseTimer is started. At a third, the last four
 * entries of blinkSteps are evaluated into a name from buttonNames that credits either pairOffset
 * or defaultOffset, and when thresholds are reached ConfigStore statistics are updated and saved
 * and the page content becomes a new GamePage. The blinkFinished flag gates the whole handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Threading;

namespace App
{
    public sealed partial class GamePage3 : Page
    {
        /// <summary>
        /// Does nothing while blinkFinished is true. Otherwise it writes blinkFinished first and
        /// then tests blinkIndex against three values; if none matches, that flag write is the only
        /// effect of the tick.
        /// </summary>
        private void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            if (!blinkFinished)
            {
                // Written before any branch, so every path below leaves at least this value. The
                // ChooseStep path and the evaluation stage write it again; the user-turn path
                // returns with this value.
                blinkFinished = Constants.Get(9414) != 0;
                if (blinkIndex == 0)
                {
                    ValueCapture pieza = new ValueCapture(Constants.Get(9418), (Rank)Constants.Get(9422));
                    // desfase chooses the refresh interval below and is also the argument passed
                    // to ChooseStep.
                    int desfase = GetRotationOffset(previousCode, activeMode);
                    // When activeMode equals this name, the move goes to the user instead of
                    // ChooseStep. OptionSeven swaps in a different resource string.
                    string rotacion = ResourceStrings.ReadString(12570);
                    if (SettingsStore.OptionSeven)
                        rotacion = ResourceStrings.ReadString(19104);
                    // With OptionTwo on, currentPlayer takes lastPosition only when the game is
                    // not over and activeMode differs from hintMessage; every other case takes
                    // dragCurrent.
                    if (SettingsStore.OptionTwo)
                    {
                        if (!gameOver)
                        {
                            if (activeMode != hintMessage)
                                currentPlayer = lastPosition;
                            else
                                currentPlayer = dragCurrent;
                        }
                        else
                            currentPlayer = dragCurrent;
                    }
                    // The interval is retuned only with OptionSeven off. The cases are tested in
                    // order: an offset below a threshold while activeMode is one specific name,
                    // then an offset equal to one exact value, then everything else.
                    if (!SettingsStore.OptionSeven)
                    {
                        if (desfase < Constants.Get(9426) && activeMode == ResourceStrings.ReadString(12552))
                        {
                            CardUtilities.RefreshTimer.Interval = new TimeSpan(Constants.Get(9430), Constants.Get(9434), Constants.Get(9438), Constants.Get(9442), Constants.Get(9446));
                        }
                        else if (desfase == Constants.Get(9450))
                        {
                            // The five-argument TimeSpan takes days, hours, minutes, seconds and
                            // milliseconds, so Math.Max keeps the milliseconds from falling below
                            // a floor whatever SettingsStore.Level holds. The fallback case below
                            // uses Level without that floor.
                            CardUtilities.RefreshTimer.Interval = new TimeSpan(Constants.Get(9454), Constants.Get(9458), Constants.Get(9462), Constants.Get(9466), Math.Max(Constants.Get(9470), SettingsStore.Level));
                        }
                        else
                        {
                            CardUtilities.RefreshTimer.Interval = new TimeSpan(Constants.Get(9474), Constants.Get(9478), Constants.Get(9482), Constants.Get(9486), SettingsStore.Level);
                        }
                    }
                    // On the user's turn each card button in the index range gets enter, click and
                    // leave handlers and a hand cursor, MaskEllipse visibility is set, and the
                    // handler returns.
                    if (activeMode == rotacion)
                    {
                        // The start, bound and step all come from constants, so which buttons get
                        // wired depends on the three values together.
                        for (int i = Constants.Get(9490); i < Constants.Get(9498); i += Constants.Get(9494))
                        {
                            cardButtons[i].MouseEnter += new MouseEventHandler(OnMouseEnter);
                            cardButtons[i].Click += new RoutedEventHandler(OnBtnClick);
                            cardButtons[i].MouseLeave += new MouseEventHandler(OnMouseLeave);
                            cardButtons[i].Cursor = Cursors.Hand;
                        }
                        MaskEllipse.Visibility = (System.Windows.Visibility)Constants.Get(9502);
                        return;
                    }
                    // Otherwise the move is chosen automatically from the offset, and
                    // blinkFinished is then set again, overriding the value written at the top of
                    // the handler.
                    ChooseStep(desfase);
                    blinkFinished = Constants.Get(9506) != 0;
                    return;
                }
                // This stage only starts AutoCloseTimer; blinkIndex is not changed here.
                if (blinkIndex == Constants.Get(9510))
                {
                    CardUtilities.AutoCloseTimer.Start();
                    return;
                }
                if (blinkIndex == Constants.Get(9514))
                {
                    // Thread.Sleep blocks the calling thread for the given number of milliseconds
                    // before the evaluation runs.
                    Thread.Sleep(Constants.Get(9518));
                    // Three entries counted back from the end of blinkSteps, plus the last entry,
                    // are the four inputs to EvaluateLine. If blinkSteps holds fewer entries than
                    // a back offset, ElementAt gets a negative index and throws
                    // ArgumentOutOfRangeException.
                    ValueCapture pieza1 = blinkSteps.ElementAt(blinkSteps.Count() - Constants.Get(9522));
                    ValueCapture pieza2 = blinkSteps.ElementAt(blinkSteps.Count() - Constants.Get(9526));
                    ValueCapture pieza3 = blinkSteps.ElementAt(blinkSteps.Count() - Constants.Get(9530));
                    ValueCapture ultima = blinkSteps.Last();
                    // EvaluateLine's result is added to an index counted back from the end of
                    // buttonNames. For example, with six names and a back offset of 4, a result of
                    // 1 selects index 3, the fourth name.
                    string respuesta = buttonNames.ElementAt(buttonNames.Count() - Constants.Get(9534) + EvaluateLine(pieza1, pieza2, pieza3, ultima));
                    // Two names credit pairOffset and any other name credits defaultOffset, so
                    // exactly one of the two tallies moves on each evaluation.
                    if (respuesta.Equals(ResourceStrings.ReadString(12570)) || respuesta.Equals(ResourceStrings.ReadString(12541)))
                    {
                        pairOffset += Constants.Get(9538);
                    }
                    else
                    {
                        defaultOffset += Constants.Get(9542);
                    }
                    // Both tallies are shown after every evaluation: pairOffset in ScoreText and
                    // defaultOffset in TimeText.
                    ScoreText.Text = pairOffset.ToString();
                    TimeText.Text = defaultOffset.ToString();
                    if (!SettingsStore.OptionSeven)
                    {
                        // Only the first of the two crediting names resets the refresh interval
                        // here.
                        if (respuesta.Equals(ResourceStrings.ReadString(12570)))
                            CardUtilities.RefreshTimer.Interval = new TimeSpan(Constants.Get(9546), Constants.Get(9550), Constants.Get(9554), Constants.Get(9558), Constants.Get(9562));
                    }
                    // With OptionEight on, one line of text is built from the name at a separate
                    // back offset in buttonNames, the card names of the four evaluated steps and
                    // both tallies. The parts are joined by resource separators, the line ends
                    // with a newline, and it is passed with saveSlotName to
                    // IsolatedFileReader.Placeholder.
                    if (SettingsStore.OptionEight)
                    {
                        String texto;
                        texto = buttonNames.ElementAt(buttonNames.Count() - Constants.Get(9574)) + ResourceStrings.ReadString(19117)
                            + CardUtilities.CardName(pieza1) + ResourceStrings.ReadString(5854)
                            + CardUtilities.CardName(pieza2) + ResourceStrings.ReadString(5854)
                            + CardUtilities.CardName(pieza3) + ResourceStrings.ReadString(5854)
                            + CardUtilities.CardName(ultima) + ResourceStrings.ReadString(19120)
                            + pairOffset.ToString() + ResourceStrings.ReadString(5854)
                            + defaultOffset.ToString() + Environment.NewLine;
                        IsolatedFileReader.Placeholder(texto, saveSlotName);
                    }
                    // Each of the four counters is lowered by its own constant step until it
                    // equals none of the values selected from the matching blinkSteps entries. For
                    // example, a counter at 9 with selected values 9 and 8 and a step of 1 ends at
                    // 7. The sequences are lazy LINQ queries, so every Contains call runs the
                    // filter over blinkSteps again.
                    IEnumerable<int> contX, contY, contTr1, contTr2;
                    contX = blinkSteps.Where(MatchesRankAndJoker1).Select(SelectValue1);
                    while (contX.Contains(elapsedSeconds))
                        elapsedSeconds -= Constants.Get(9630);
                    contY = blinkSteps.Where(MatchesRankAndJoker2).Select(SelectValue2);
                    while (contY.Contains(hintCount))
                        hintCount -= Constants.Get(9634);
                    contTr1 = blinkSteps.Where(MatchesRankAndJoker3).Select(SelectValue3);
                    while (contTr1.Contains(fourthSuitOffset))
                        fourthSuitOffset -= Constants.Get(9638);
                    contTr2 = blinkSteps.Where(MatchesRankAndJoker4).Select(SelectValue4);
                    while (contTr2.Contains(thirdSuitOffset))
                        thirdSuitOffset -= Constants.Get(9642);
                    // After each evaluation, four buttons get their visibility from constants.
                    hintButton.Visibility = (System.Windows.Visibility)Constants.Get(9646);
                    fallbackButton.Visibility = (System.Windows.Visibility)Constants.Get(9650);
                    pauseButton.Visibility = (System.Windows.Visibility)Constants.Get(9654);
                    menuButton.Visibility = (System.Windows.Visibility)Constants.Get(9658);
                    // The evaluated name becomes both activeMode and previousCode, which stage
                    // zero reads on a later tick to compute desfase and to test for the user's
                    // turn.
                    previousCode = activeMode = respuesta;
                    // Resetting blinkIndex selects which stage the next passing tick runs.
                    blinkIndex = Constants.Get(9662);
                    // The pairOffset side is tested first, so when both tallies reach their
                    // thresholds only the pairOffset branch runs.
                    if (pairOffset >= Constants.Get(9666)) {
                        // hintMessage moves on with GetNextKey only when it is one of these two
                        // names.
                        if (hintMessage == ResourceStrings.ReadString(12552) || hintMessage == ResourceStrings.ReadString(12561))
                            hintMessage = GetNextKey(hintMessage);
                        // These statistics change only when pairOffset equals this exact value,
                        // not on every evaluation at or above the outer threshold.
                        if (pairOffset == Constants.Get(9670)){
                            ConfigStore.Played += Constants.Get(9674);
                            ConfigStore.Wins += Constants.Get(9678);
                            // For two given values of LastResult, WinStreak is reset before the
                            // increment. BestWinStreak then keeps the highest WinStreak reached,
                            // and Scale keeps the highest Padding.
                            if (ConfigStore.LastResult == Constants.Get(9682) || ConfigStore.LastResult == Constants.Get(9686)) {
                                ConfigStore.WinStreak = Constants.Get(9690);
                            }
                            ConfigStore.WinStreak += Constants.Get(9694);
                            if (ConfigStore.WinStreak > ConfigStore.BestWinStreak) {
                                ConfigStore.BestWinStreak = ConfigStore.WinStreak;
                            }
                            ConfigStore.Padding += Constants.Get(9698);
                            if (ConfigStore.Padding > ConfigStore.Scale) {
                                ConfigStore.Scale = ConfigStore.Padding;
                            }
                        }
                        // LastResult is written every time this side leads. The checks on
                        // LastResult above read the value stored by an earlier game.
                        ConfigStore.LastResult = Constants.Get(9702);
                        // The outcomes below are tested in order and at most one applies. This
                        // first one only sets isHintShown and may show a message, without stopping
                        // the timer or changing the page.
                        if (pairOffset == Constants.Get(9706) && defaultOffset == 0){
                            isHintShown = Constants.Get(9710) != 0;
                            if (!SettingsStore.OptionSeven)
                            {
                                CardUtilities.ShowNextMessage(ResourceStrings.ReadString(4525),
                                    ResourceStrings.ReadString(4540));
                            }
                        }
                        else if (pairOffset == Constants.Get(9714) && !isHintShown){
                            // The score difference is added to Score. For example, with totals
                            // of 5 and 2, Score rises by 3.
                            ConfigStore.Score += pairOffset - defaultOffset;
                            // Each game-ending outcome follows the same order: stop RefreshTimer,
                            // optionally show a message, save through SaveWithDefaults, then
                            // replace Content with a new GamePage.
                            CardUtilities.RefreshTimer.Stop();
                            if (!SettingsStore.OptionSeven)
                            {
                                CardUtilities.ShowNextMessage(ResourceStrings.ReadString(4337),
                                    ResourceStrings.ReadString(4356));
                            }
                            ConfigStore.SaveWithDefaults(Constants.Get(9718) != 0);
                            GamePage result = new GamePage(hintMessage, Constants.Get(9722), Constants.Get(9726));
                            Content = result;
                        }
                        else if (pairOffset == Constants.Get(9730) && defaultOffset == 0){
                            // Here MaxItems and Score grow by constants instead of by the score
                            // difference.
                            ConfigStore.MaxItems += Constants.Get(9734);
                            ConfigStore.Score += Constants.Get(9738);
                            CardUtilities.RefreshTimer.Stop();
                            if (!SettingsStore.OptionSeven)
                            {
                                CardUtilities.ShowNextMessage(ResourceStrings.ReadString(4803),
                                    ResourceStrings.ReadString(4820));
                            }
                            ConfigStore.SaveWithDefaults(Constants.Get(9742) != 0);
                            GamePage result;
                            // When lastMoveDescription is one of two names, the next page starts
                            // from an entry of GetRotatedNames(hintMessage) instead of hintMessage
                            // itself.
                            if (lastMoveDescription == ResourceStrings.ReadString(12541) || lastMoveDescription == ResourceStrings.ReadString(12570)){
                                result = new GamePage(GetRotatedNames(hintMessage)[Constants.Get(9746)], Constants.Get(9750), Constants.Get(9754));
                            }
                            else
                            {
                                result = new GamePage(hintMessage, Constants.Get(9758), Constants.Get(9762));
                            }
                            Content = result;
                        }
                        else if (pairOffset >= Constants.Get(9766) && defaultOffset == Constants.Get(9770)){
                            ConfigStore.Interval += Constants.Get(9774);
                            ConfigStore.Score += Constants.Get(9778);
                            CardUtilities.RefreshTimer.Stop();
                            if (!SettingsStore.OptionSeven)
                            {
                                CardUtilities.ShowNextMessage(ResourceStrings.ReadString(4525),
                                    ResourceStrings.ReadString(4981));
                            }
                            ConfigStore.SaveWithDefaults(Constants.Get(9782) != 0);
                            GamePage result;
                            if (lastMoveDescription == ResourceStrings.ReadString(12541) || lastMoveDescription == ResourceStrings.ReadString(12570)){
                                result = new GamePage(GetRotatedNames(hintMessage)[Constants.Get(9786)], Constants.Get(9790), Constants.Get(9794));
                            }
                            else
                            {
                                result = new GamePage(hintMessage, Constants.Get(9798), Constants.Get(9802));
                            }
                            Content = result;
                        }
                    }
                    else if (defaultOffset >= Constants.Get(9806))
                    {
                        // This is the losing side and mirrors the pairOffset branch above.
                        // LossStreak and WorstLossStreak take the place of WinStreak and
                        // BestWinStreak, and Score is reduced instead of raised.
                        if (hintMessage == ResourceStrings.ReadString(12541) || hintMessage == ResourceStrings.ReadString(12570))
                            hintMessage = GetNextKey(hintMessage);
                        // Only Played and the loss streak pair change here, and only at one exact
                        // value of defaultOffset. No counter corresponding to Wins is touched.
                        if (defaultOffset == Constants.Get(9810))
                        {
                            ConfigStore.Played += Constants.Get(9814);
                            // LossStreak restarts when the LastResult stored by an earlier game is
                            // either a given constant or zero.
                            if (ConfigStore.LastResult == Constants.Get(9818) || ConfigStore.LastResult == 0) {
                                ConfigStore.LossStreak = Constants.Get(9822);
                            }
                            ConfigStore.LossStreak += Constants.Get(9826);
                            if (ConfigStore.LossStreak > ConfigStore.WorstLossStreak) {
                                ConfigStore.WorstLossStreak = ConfigStore.LossStreak;
                            }
                            ConfigStore.Padding += Constants.Get(9830);
                            if (ConfigStore.Padding > ConfigStore.Scale) {
                                ConfigStore.Scale = ConfigStore.Padding;
                            }
                        }
                        // Written after the streak check, so that check still sees the value from
                        // an earlier game.
                        ConfigStore.LastResult = Constants.Get(9834);
                        if (defaultOffset == Constants.Get(9838) && pairOffset == 0)
                        {
                            isHintShown = Constants.Get(9842) != 0;
                            if (!SettingsStore.OptionSeven)
                            {
                                CardUtilities.ShowNextMessage(ResourceStrings.ReadString(4666),
                                    ResourceStrings.ReadString(4683));
                            }
                        }
                        else if (defaultOffset == Constants.Get(9846) && !isHintShown)
                        {
                            // Score drops by the score difference. For example, with totals of 5
                            // and 2, it drops by 3.
                            ConfigStore.Score -= defaultOffset - pairOffset;
                            CardUtilities.RefreshTimer.Stop();
                            if (!SettingsStore.OptionSeven)
                            {
                                CardUtilities.ShowNextMessage(ResourceStrings.ReadString(4446),
                                    ResourceStrings.ReadString(4467));
                            }
                            ConfigStore.SaveWithDefaults(Constants.Get(9850) != 0);
                            GamePage result = new GamePage(hintMessage, Constants.Get(9854), Constants.Get(9858));
                            Content = result;
                        }
                        else if (defaultOffset == Constants.Get(9862) && pairOffset == 0)
                        {
                            // MinItems grows and Score drops by constants rather than by the score
                            // difference.
                            ConfigStore.MinItems += Constants.Get(9866);
                            ConfigStore.Score -= Constants.Get(9870);
                            CardUtilities.RefreshTimer.Stop();
                            if (!SettingsStore.OptionSeven)
                            {
                                CardUtilities.ShowNextMessage(ResourceStrings.ReadString(4898),
                                    ResourceStrings.ReadString(4917));
                            }
                            ConfigStore.SaveWithDefaults(Constants.Get(9874) != 0);
                            GamePage result;
                            // These losing branches test lastMoveDescription against a different
                            // pair of names than the winning branches do before choosing
                            // GetRotatedNames(hintMessage).
                            if (lastMoveDescription == ResourceStrings.ReadString(12552) || lastMoveDescription == ResourceStrings.ReadString(12561))
                            {
                                result = new GamePage(GetRotatedNames(hintMessage)[Constants.Get(9878)], Constants.Get(9882), Constants.Get(9886));
                            }
                            else
                            {
                                result = new GamePage(hintMessage, Constants.Get(9890), Constants.Get(9894));
                            }
                            Content = result;
                        }
                        else if (defaultOffset >= Constants.Get(9898) && pairOffset == Constants.Get(9902))
                        {
                            // As in the matching winning branch, >= lets larger defaultOffset
                            // totals end the game here when pairOffset equals its constant. Limit
                            // and Score change by constants.
                            ConfigStore.Limit += Constants.Get(9906);
                            ConfigStore.Score -= Constants.Get(9910);
                            CardUtilities.RefreshTimer.Stop();
                            if (!SettingsStore.OptionSeven)
                            {
                                CardUtilities.ShowNextMessage(ResourceStrings.ReadString(4666),
                                    ResourceStrings.ReadString(5069));
                            }
                            ConfigStore.SaveWithDefaults(Constants.Get(9914) != 0);
                            GamePage result;
                            if (lastMoveDescription == ResourceStrings.ReadString(12552) || lastMoveDescription == ResourceStrings.ReadString(12561))
                            {
                                result = new GamePage(GetRotatedNames(hintMessage)[Constants.Get(9918)], Constants.Get(9922), Constants.Get(9926));
                            }
                            else
                            {
                                result = new GamePage(hintMessage, Constants.Get(9930), Constants.Get(9934));
                            }
                            Content = result;
                        }
                    }
                    // Reached after every evaluation, whether or not an ending branch ran, so
                    // blinkFinished takes this value even after Content has been replaced.
                    blinkFinished = Constants.Get(9938) != 0;
                }
            }
        }
    }
}
