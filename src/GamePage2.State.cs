/*
 * Turns one server status message into what the page shows. ApplyState parses statusText as a
 * DelimitedString, reads its command field and hands it to the first branch whose resource string
 * matches; that branch returns. Field positions, visibilities, sizes, colors and every shown
 * string are read through Constants and ResourceStrings by integer key, so the numbers in the code
 * are table keys, not the values used. Branches share page fields such as board, columns,
 * logLines, isFinished, isEnabled and four timers, and a later branch reads state that an earlier
 * one left behind. Except for the chat, notice and forwarded commands, every command first stops
 * the timers and resets the layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace App
{
    public sealed partial class GamePage2 : Page
    {
        /// <summary>
        /// Every command branch ends in return except the last, so only the first match does any
        /// work. A command that matches no branch still runs the reset block and then reaches the
        /// end of the method with nothing else changed.
        /// </summary>
        private void ApplyState()
        {
            Func<int, int> num = Constants.GetInt;
            Func<int, double> size = Constants.GetDouble;
            Func<int, string> text = ResourceStrings.ReadString;

            // statusText is parsed once here, and part, readCard and showProgress all read this
            // same message. message.Count() is how several branches tell a long form of a command
            // from a short one.
            DelimitedString message = new DelimitedString(statusText);
            // part reads the field at the row and column held by two constant keys. For example,
            // part(736, 740) looks up num(736) and num(740) and returns message.GetSubPart of
            // those two numbers.
            Func<int, int, string> part = (key, subKey) => message.GetSubPart(num(key), num(subKey));
            // color reads four keys spaced four apart as alpha, red, green and blue, so
            // color(1750) uses keys 1750, 1754, 1758 and 1762. Each int is cast to byte, which in
            // the default unchecked context keeps only its low eight bits.
            Func<int, Color> color = key => Color.FromArgb((byte)num(key), (byte)num(key + 4), (byte)num(key + 8), (byte)num(key + 12));
            // blankCard builds a card from constants alone, with the second key's value cast to
            // Rank. readCard instead parses a card written in the message. The play branch uses
            // blankCard for every seat that receives no parsed card.
            Func<int, int, ValueCapture> blankCard = (key, subKey) => new ValueCapture(num(key), (Rank)num(subKey));
            Func<int, int, ValueCapture> readCard = (key, subKey) => CardUtilities.ParseCard(part(key, subKey));
            // Shows the progress window only when the message has exactly the field count stored
            // at countKey; any other count skips it silently. The window text wraps one message
            // field between two resource strings. ProgressDialog.IsShown is set from a key, and
            // the reset block checks that flag before it closes the window.
            Action<int, int, int, int> showProgress = (countKey, partKey, partSubKey, shownKey) =>
            {
                if (message.Count() == num(countKey))
                {
                    progressTracker.StatusText.Text = text(4257) + part(partKey, partSubKey) + text(4288);
                    progressTracker.Show();
                    ProgressDialog.IsShown = num(shownKey) != 0;
                }
            };

            // Everything below depends on this field. It is compared with resource strings, not
            // literals, so the text of a command lives in the resource table.
            string command = part(736, 740);

            // This filter runs before any reset. The table message is dropped in two cases: while
            // isBlinking is set, or when the field at keys 744/748 differs from text(3021) and the
            // next four fields are all non-empty. Either way the current screen stays exactly as
            // it is.
            if (command.Equals(text(3000)))
            {
                if (isBlinking)
                {
                    return;
                }
                if (part(744, 748) != text(3021) && part(752, 756) != "" && part(760, 764) != "" && part(768, 772) != "" && part(776, 780) != "")
                {
                    return;
                }
            }

            // The four seat names are read once and used as identities. Later code compares
            // message fields with them to pick colors, text blocks, tile targets and count pairs.
            // Their order first, second, third, fourth is also the cyclic order used when cards
            // are placed around the table.
            string firstSeat = text(3082);
            string secondSeat = text(3093);
            string thirdSeat = text(3102);
            string fourthSeat = text(5788);

            // Three commands are applied on top of the current screen: chat, notices and the one
            // forwarded below. Every other command first tears the screen down here. It stops all
            // four timers and closes the progress window when ProgressDialog.IsShown says it is
            // open.
            if (command != text(3030) && command != text(3039) && command != text(3054))
            {
                updateTimer.Stop();
                blinkTimer.Stop();
                timeTimer.Stop();
                beginTimer.Stop();
                if (ProgressDialog.IsShown)
                {
                    progressTracker.Close();
                }

                // Each control group takes its visibility from its own key, so the reset layout is
                // defined by the constant table. The branches below only switch back on what they
                // use.
                resultsGrid.Visibility = (Visibility)num(784);
                goButton.Visibility = (Visibility)num(788);
                goButton.Content = text(3077);
                refreshButton.Visibility = (Visibility)num(792);
                saveButton.Visibility = (Visibility)num(796);
                cyanButton.Visibility = muteButton.Visibility = pauseButton.Visibility = previousButton.Visibility = (Visibility)num(800);
                detailsButton.Visibility = (Visibility)num(804);
                dateText.Visibility = valueText.Visibility = timeText.Visibility = nameText.Visibility = (Visibility)num(808);
                detailText.Visibility = infoText.Visibility = summaryText.Visibility = captionText.Visibility = (Visibility)num(812);
                indicator.Visibility = (Visibility)num(816);
                loadingBar.Visibility = (Visibility)num(820);
                signalLight.Visibility = (Visibility)num(824);
                hintText.Visibility = messageText.Visibility = (Visibility)num(828);
                secondChoiceButton.Visibility = fallbackButton.Visibility = firstChoiceButton.Visibility = exitButton.Visibility = (Visibility)num(832);
                hintText.Visibility = messageText.Visibility = signalLight.Visibility = (Visibility)num(836);
                hostTextBox.Visibility = logBox.Visibility = (Visibility)num(840);

                // childCount is captured before the loop so that removing children does not move
                // the bound. Each pass removes a child counted back from the end of the current
                // collection. With a step and an offset of one, 12 children and baseIndex 8 leave
                // the first 8 in place.
                int childCount = Board.Children.Count;
                for (int child = baseIndex; child < childCount; child += num(848))
                {
                    Board.Children.RemoveAt(Board.Children.Count - num(844));
                }
            }

            // Forwarded unchanged through SendMessage. Because this command is also in the skip
            // list above, the screen is not reset.
            if (command.Equals(text(3054)))
            {
                SendMessage(text(3054));
                return;
            }

            // Each chat line becomes its own paragraph in logBox, colored by the sender's seat. A
            // sender that matches none of the first three seats, whether the fourth seat or an
            // unknown name, gets yellow.
            if (command.Equals(text(3030)))
            {
                Paragraph paragraph = new Paragraph();
                Run run = new Run();
                string seat = part(852, 856);

                if (seat == firstSeat)
                {
                    run.Foreground = new SolidColorBrush(Colors.Cyan);
                }
                else if (seat == secondSeat)
                {
                    run.Foreground = new SolidColorBrush(Colors.White);
                }
                else if (seat == thirdSeat)
                {
                    run.Foreground = new SolidColorBrush(Colors.Orange);
                }
                else
                {
                    run.Foreground = new SolidColorBrush(Colors.Yellow);
                }

                run.Text = part(860, 864);
                // Three single-character substitutions, each taken from a pair of keys, run in
                // sequence. A character produced by an earlier Replace can therefore be replaced
                // again by a later one.
                run.Text = run.Text.Replace((char)num(868), (char)num(872)).Replace((char)num(876), (char)num(880)).Replace((char)num(884), (char)num(888));

                // A chat line shorter than the configured start plus length holds no marker. A line
                // that does start with the marker disables play and the refresh button.
                if (run.Text.Length >= num(892) + num(896) && run.Text.Substring(num(892), num(896)).Equals(text(3113)))
                {
                    isEnabled = num(900) != 0;
                    refreshButton.IsEnabled = num(904) != 0;
                }

                paragraph.Inlines.Add(run);
                logBox.Blocks.Add(paragraph);

                // Collapsing the selection onto ContentEnd puts the caret after the line just
                // added.
                TextPointer end = logBox.ContentEnd;
                logBox.Selection.Select(end, end);
                return;
            }

            // Notice kinds are checked in a fixed order, and the first match shows its dialog and
            // returns. Each check reads its own pair of keys, which may or may not name the same
            // field. If no kind matches, the branch returns without showing anything.
            if (command.Equals(text(3039)))
            {
                string title;
                string[] pieces;

                if (part(908, 912).Equals(text(3116)))
                {
                    CardUtilities.ShowNextMessage(text(3131), part(916, 920) + text(3150));
                    return;
                }
                if (part(924, 928).Equals(text(3286)))
                {
                    CardUtilities.ShowNextMessage(text(3131), part(932, 936) + text(3323));
                    return;
                }
                if (part(940, 944).Equals(text(3479)))
                {
                    CardUtilities.ShowNextMessage(text(3131), part(948, 952) + text(3500));
                    return;
                }
                if (part(956, 960).Equals(text(3648)))
                {
                    CardUtilities.ShowNextMessage(text(3665), part(964, 968) + text(3696) + part(972, 976) + text(3725));
                    return;
                }
                if (part(980, 984).Equals(text(3778)))
                {
                    title = text(3809);
                    // The body is assembled in an array whose size and slot indices are keys.
                    // string.Concat treats any slot left null as empty, so an array sized larger
                    // than the filled slots still yields the same text.
                    pieces = new string[num(988)];
                    pieces[num(992)] = text(3830);
                    pieces[num(996)] = part(1000, 1004);
                    pieces[num(1008)] = text(3881);
                    pieces[num(1012)] = Environment.NewLine;
                    pieces[num(1016)] = text(3884);
                    pieces[num(1020)] = part(1024, 1028);
                    pieces[num(1032)] = text(3881);
                    CardUtilities.ShowNextMessage(title, string.Concat(pieces));
                    return;
                }
                if (part(1036, 1040).Equals(text(3921)))
                {
                    CardUtilities.ShowNextMessage(text(3940), text(3961));
                    return;
                }
                if (part(1044, 1048).Equals(text(4145)))
                {
                    // A message whose field count equals the value at key 1052 carries a third
                    // field and gets the longer body. Any other count falls through to the
                    // two-field body built below.
                    if (message.Count() == num(1052))
                    {
                        title = text(4172);
                        pieces = new string[num(1056)];
                        pieces[num(1060)] = text(4199);
                        pieces[num(1064)] = part(1068, 1072);
                        pieces[num(1076)] = text(4226);
                        pieces[num(1080)] = part(1084, 1088);
                        pieces[num(1092)] = text(4237);
                        pieces[num(1096)] = part(1100, 1104);
                        pieces[num(1108)] = text(3881);
                        CardUtilities.ShowNextMessage(title, string.Concat(pieces));
                        return;
                    }

                    title = text(4172);
                    pieces = new string[num(1112)];
                    pieces[num(1116)] = text(4199);
                    pieces[num(1120)] = part(1124, 1128);
                    pieces[num(1132)] = text(4237);
                    pieces[num(1136)] = part(1140, 1144);
                    pieces[num(1148)] = text(3881);
                    CardUtilities.ShowNextMessage(title, string.Concat(pieces));
                    return;
                }
                // These kinds first call showProgress, which shows the progress window only on a
                // matching field count. Each then shows its dialog and passes a code from the
                // constant table to HandleSeatEvent. The five similar branches below differ only
                // in their keys and texts.
                if (part(1152, 1156).Equals(text(4250)))
                {
                    showProgress(1160, 1164, 1168, 1172);
                    CardUtilities.ShowNextMessage(text(4337), text(4356));
                    HandleSeatEvent(num(1176));
                    return;
                }
                if (part(1180, 1184).Equals(text(4437)))
                {
                    showProgress(1188, 1192, 1196, 1200);
                    CardUtilities.ShowNextMessage(text(4446), text(4467));
                    HandleSeatEvent(num(1204));
                    return;
                }
                if (part(1208, 1212).Equals(text(4516)))
                {
                    CardUtilities.ShowNextMessage(text(4525), text(4540));
                    return;
                }
                if (part(1216, 1220).Equals(text(4655)))
                {
                    CardUtilities.ShowNextMessage(text(4666), text(4683));
                    return;
                }
                if (part(1224, 1228).Equals(text(4792)))
                {
                    showProgress(1232, 1236, 1240, 1244);
                    CardUtilities.ShowNextMessage(text(4803), text(4820));
                    HandleSeatEvent(num(1248));
                    return;
                }
                if (part(1252, 1256).Equals(text(4885)))
                {
                    showProgress(1260, 1264, 1268, 1272);
                    CardUtilities.ShowNextMessage(text(4898), text(4917));
                    HandleSeatEvent(num(1276));
                    return;
                }
                if (part(1280, 1284).Equals(text(4962)))
                {
                    showProgress(1288, 1292, 1296, 1300);
                    CardUtilities.ShowNextMessage(text(4525), text(4981));
                    HandleSeatEvent(num(1304));
                    return;
                }
                if (part(1308, 1312).Equals(text(5048)))
                {
                    showProgress(1316, 1320, 1324, 1328);
                    CardUtilities.ShowNextMessage(text(4666), text(5069));
                    HandleSeatEvent(num(1332));
                    return;
                }
                // Reached when no notice kind matched. The screen stays as it was, since this
                // command skipped the reset.
                return;
            }

            // Builds the room list. The resultsGrid columns are rebuilt by hand, each message
            // entry becomes a RoomInfo row, and the entries' player counts are summed for the
            // status line. The host text and chat log are cleared at the end.
            if (command.Equals(text(5152)))
            {
                beginTimer.Start();
                Board.Height = size(1336);
                titleText.Text = text(5169);
                labelText.Text = "";
                resultsGrid.Visibility = (Visibility)num(1344);
                saveButton.Visibility = (Visibility)num(1348);
                goButton.Visibility = (Visibility)num(1352);
                goButton.IsEnabled = num(1356) != 0;

                // Columns are cleared first so that repeated room lists do not stack duplicate
                // columns. When the key for AutoGenerateColumns holds zero, only the four columns
                // added below appear.
                resultsGrid.Columns.Clear();
                List<RoomInfo> rooms = new List<RoomInfo>();
                resultsGrid.AutoGenerateColumns = num(1360) != 0;

                DataGridTextColumn nameColumn = new DataGridTextColumn();
                // Binding paths are resource strings and must match RoomInfo property names for
                // the cells to fill. The players column gets no width and uses the grid's default.
                nameColumn.Binding = new Binding(text(5180));
                nameColumn.Width = new DataGridLength(size(1364));
                nameColumn.Header = text(5199);

                DataGridTextColumn typeColumn = new DataGridTextColumn();
                typeColumn.Binding = new Binding(text(5218));
                typeColumn.Width = new DataGridLength(size(1372));
                typeColumn.Header = text(5237);

                DataGridTextColumn levelColumn = new DataGridTextColumn();
                levelColumn.Binding = new Binding(text(5256));
                levelColumn.Width = new DataGridLength(size(1380));
                levelColumn.Header = text(5277);

                DataGridTextColumn playersColumn = new DataGridTextColumn();
                playersColumn.Binding = new Binding(text(5288));
                playersColumn.Header = text(5311);

                resultsGrid.Columns.Add(nameColumn);
                resultsGrid.Columns.Add(typeColumn);
                resultsGrid.Columns.Add(levelColumn);
                resultsGrid.Columns.Add(playersColumn);

                // roomIndex starts at the first room entry and advances by a fixed entry step
                // until it reaches message.Count(). Each entry's fields are read with
                // GetSubPart(roomIndex, column) using column keys.
                int playerTotal = num(1388);
                int roomIndex = num(1392);
                while (roomIndex < message.Count())
                {
                    string roomType;
                    // The type comes from the first of three sub-field comparisons that matches,
                    // or the fallback text otherwise. Each comparison may read a different column.
                    if (message.GetSubPart(roomIndex, num(1396)) == text(5340))
                    {
                        roomType = text(5343);
                    }
                    else if (message.GetSubPart(roomIndex, num(1400)) == text(5356))
                    {
                        roomType = text(5359);
                    }
                    else if (message.GetSubPart(roomIndex, num(1404)) == text(5388))
                    {
                        roomType = text(5391);
                    }
                    else
                    {
                        roomType = text(5416);
                    }

                    // The level defaults to text(5457). The two index lists are refilled from keys
                    // on every pass and matched against roomIndex minus an offset. A room's level
                    // therefore follows from its position in the message, not from any field, and
                    // a position in the first list wins over the second.
                    string roomLevel = text(5457);
                    int[] firstLevelRooms = new int[num(1408)];
                    Constants.FillArray(firstLevelRooms, 1412);
                    if (firstLevelRooms.Contains(roomIndex - num(1437)))
                    {
                        roomLevel = text(5470);
                    }
                    else
                    {
                        int[] secondLevelRooms = new int[num(1441)];
                        Constants.FillArray(secondLevelRooms, 1445);
                        if (secondLevelRooms.Contains(roomIndex - num(1470)))
                        {
                            roomLevel = text(5483);
                        }
                    }

                    RoomInfo room = new RoomInfo();
                    room.Room_Name = message.GetSubPart(roomIndex, num(1474));
                    room.Room_Type = roomType;
                    room.Room_Level = roomLevel;
                    // PadLeft right-aligns the player count in a fixed width; for example, "3"
                    // padded to width 2 becomes " 3".
                    room.Num_Players = message.GetSubPart(roomIndex, num(1478)).PadLeft(num(1482));
                    rooms.Add(room);

                    // Convert.ToInt32 throws FormatException on a non-numeric field. One malformed
                    // entry then aborts the whole list before ItemsSource is set.
                    playerTotal += Convert.ToInt32(message.GetSubPart(roomIndex, num(1486)));
                    roomIndex += num(1490);
                }

                resultsGrid.ItemsSource = rooms;
                resultsGrid.SelectedIndex = num(1494);

                // IsFirstRun is set to true by the automatic sign-in in MainPage. The tag is
                // padded on the right first so that Substring still finds enough characters in a
                // short tag, as long as the pad width covers start plus length.
                if (InstallRecord.IsFirstRun)
                {
                    footnoteText.Text = text(5502) + InstallRecord.Tag.PadRight(num(1498)).Substring(num(1502), num(1506));
                }

                // One of two closing resource strings is picked by whether the total equals the
                // value at key 1510.
                if (playerTotal != num(1510))
                {
                    StatusText.Text = text(5515) + playerTotal + text(5580);
                }
                else
                {
                    StatusText.Text = text(5515) + playerTotal + text(5613);
                }

                hostTextBox.Text = "";
                logBox.Blocks.Clear();
                return;
            }

            // Table view: restores the four card buttons, fills every seat through ApplySeat, and
            // may send the round report described below.
            if (command.Equals(text(3000)))
            {
                Board.Height = size(1514);
                updateTimer.Start();
                cyanButton.Visibility = muteButton.Visibility = pauseButton.Visibility = previousButton.Visibility = (Visibility)num(1522);
                goButton.Visibility = (Visibility)num(1526);
                goButton.Content = text(5169);
                goButton.IsEnabled = num(1530) != 0;
                titleText.Text = text(5644) + part(1534, 1538);
                labelText.Text = "";
                StatusText.Text = text(5667);
                cyanButton.Width = muteButton.Width = pauseButton.Width = previousButton.Width = size(1542);
                cyanButton.Height = muteButton.Height = pauseButton.Height = previousButton.Height = size(1550);

                ApplySeat(firstSeat, message);
                ApplySeat(secondSeat, message);
                ApplySeat(thirdSeat, message);
                ApplySeat(fourthSeat, message);

                // The card buttons' enabled state is set from a key only when this field differs
                // from text(3021). Otherwise they keep their earlier state.
                if (part(1558, 1562) != text(3021))
                {
                    cyanButton.IsEnabled = muteButton.IsEnabled = pauseButton.IsEnabled = previousButton.IsEnabled = num(1566) != 0;
                }

                // logLines holds the four names written by the results branch. Each seat button's
                // trimmed Tag is removed from it. The names that remain are joined, or replaced by
                // a default text when fewer than the count at key 1586 remain. That text is sent
                // together with InstallRecord.Tag and the two step counters, then shown in a
                // dialog. isFinished is then set from a key, which decides whether a later table
                // message repeats this.
                if (isFinished && !isEnabled)
                {
                    string[] seats = GetOpponents(firstSeat);
                    // Array.Resize keeps the opponents already returned and adds empty slots. One
                    // slot is then set to the first seat so that its button tag is removed as
                    // well.
                    Array.Resize(ref seats, num(1570));
                    seats[num(1574)] = firstSeat;
                    for (int seatIndex = num(1578); seatIndex < seats.Length; seatIndex += num(1582))
                    {
                        string seatTag = GetButtonFor(seats[seatIndex]).Tag.ToString().Trim();
                        logLines.Remove(seatTag);
                    }

                    string remaining = text(5797);
                    if (logLines.Count >= num(1586))
                    {
                        remaining = string.Join(text(5814), logLines);
                    }
                    logLines.Clear();

                    // string.Concat over object[] calls ToString on stepCount and totalSteps. The
                    // text at key 5854 separates the fields.
                    object[] report = new object[num(1590)];
                    report[num(1594)] = text(5817);
                    report[num(1598)] = InstallRecord.Tag;
                    report[num(1602)] = text(5854);
                    report[num(1606)] = remaining;
                    report[num(1610)] = text(5854);
                    report[num(1614)] = stepCount;
                    report[num(1618)] = text(5854);
                    report[num(1622)] = totalSteps;
                    SendMessage(string.Concat(report));

                    CardUtilities.ShowNextMessage(text(5857), remaining + text(5898));
                }

                isFinished = num(1626) != 0;
                return;
            }

            // Round results: finds the winner's name, shows the revealed cards on the four choice
            // buttons, and writes the four names into text blocks and logLines. The next table
            // message reads logLines back.
            if (command.Equals(text(6066)))
            {
                Board.Height = size(1630);
                titleText.Text = text(6079) + part(1638, 1642);
                // The winner is the sub-part of row num(1646) at the column GetSeatIndex returns
                // for the seat named in the message.
                string winner = message.GetSubPart(num(1646), GetSeatIndex(part(1650, 1654)));

                // When the two compared fields are equal, the status is a fixed text. Otherwise it
                // names the winner and a second player, looked up the same way.
                if (part(1658, 1662) == part(1666, 1670))
                {
                    StatusText.Text = text(6128);
                }
                else
                {
                    StatusText.Text = winner + text(6167) + message.GetSubPart(num(1674), GetSeatIndex(part(1678, 1682))) + text(4288);
                }

                cyanButton.Visibility = muteButton.Visibility = pauseButton.Visibility = previousButton.Visibility = (Visibility)num(1686);
                Image[] choiceImages = new Image[num(1690)];
                cyanButton.Width = muteButton.Width = pauseButton.Width = previousButton.Width = size(1694);
                cyanButton.Height = muteButton.Height = pauseButton.Height = previousButton.Height = size(1702);

                // Slot 0 goes to cyanButton, the slots at keys 1722 and 1726 to previousButton and
                // muteButton, and any other slot to pauseButton. Each image URI comes from
                // FormatCard on the parsed card, with a UriKind taken from a key.
                for (int slot = num(1710); slot < num(1734); slot += num(1730))
                {
                    choiceImages[slot] = new Image();
                    ValueCapture shownCard = CardUtilities.ParseCard(message.GetSubPart(num(1714), slot));
                    choiceImages[slot].Source = new BitmapImage(new Uri(CardUtilities.FormatCard(shownCard), (UriKind)num(1718)));

                    if (slot == 0)
                    {
                        cyanButton.Content = choiceImages[slot];
                    }
                    else if (slot == num(1722))
                    {
                        previousButton.Content = choiceImages[slot];
                    }
                    else if (slot == num(1726))
                    {
                        muteButton.Content = choiceImages[slot];
                    }
                    else
                    {
                        pauseButton.Content = choiceImages[slot];
                    }
                }

                dateText.Visibility = valueText.Visibility = timeText.Visibility = nameText.Visibility = (Visibility)num(1738);
                logLines.Clear();

                // Each name is added to logLines and compared with winner before the seat suffix
                // is appended. The suffix therefore affects neither step. It marks the name whose
                // field equals the matching seat name.
                valueText.Text = part(1742, 1746);
                logLines.Add(valueText.Text);
                valueText.Foreground = new SolidColorBrush(valueText.Text.Equals(winner) ? color(1750) : color(1766));
                if (part(1782, 1786) == firstSeat)
                {
                    valueText.Text += text(6230);
                }

                dateText.Text = part(1790, 1794);
                logLines.Add(dateText.Text);
                dateText.Foreground = new SolidColorBrush(dateText.Text.Equals(winner) ? color(1798) : color(1814));
                if (part(1830, 1834) == secondSeat)
                {
                    dateText.Text += text(6230);
                }

                timeText.Text = part(1838, 1842);
                logLines.Add(timeText.Text);
                timeText.Foreground = new SolidColorBrush(timeText.Text.Equals(winner) ? color(1846) : color(1862));
                if (part(1878, 1882) == thirdSeat)
                {
                    timeText.Text += text(6230);
                }

                nameText.Text = part(1886, 1890);
                logLines.Add(nameText.Text);
                nameText.Foreground = new SolidColorBrush(nameText.Text.Equals(winner) ? color(1894) : color(1910));
                if (part(1926, 1930) == fourthSeat)
                {
                    nameText.Text += text(6230);
                }

                // If the two fields match, the reply text(6243) is sent at once. Otherwise the
                // progress window repeats the status line, and IsShown is set so that the next
                // reset can close it.
                if (part(1934, 1938) == part(1942, 1946))
                {
                    SendMessage(text(6243));
                }
                else
                {
                    progressTracker.StatusText.Text = StatusText.Text;
                    progressTracker.Show();
                    ProgressDialog.IsShown = num(1950) != 0;
                }

                // These flags carry into the next table message, where isFinished together with
                // isEnabled decides whether the round report is sent.
                refreshButton.IsEnabled = num(1954) != 0;
                isFinished = num(1958) != 0;
                isEnabled = num(1962) != 0;
                isAutoAdvance = num(1966) != 0;
                return;
            }

            // Deal view: decrypts the dealt cards, adds one button per hand card, then adds a row
            // of pile buttons. How many piles get a button depends on whether any hand card passes
            // IsOpponentCell, on the dealer number and on columns.
            if (command.Equals(text(6276)))
            {
                Board.Height = size(1970);
                // Both fields go through Convert.ToInt32, so a non-numeric value throws before any
                // layout is done. columns is stored on the page and used again by later branches.
                int dealer = Convert.ToInt32(part(1978, 1982));
                columns = Convert.ToInt32(part(1986, 1990));
                titleText.Text = text(6295);

                if (columns > num(1994))
                {
                    StatusText.Text = text(6336);
                }
                else
                {
                    StatusText.Text = text(6490);
                }

                // The three Replace calls run in order on the field, each swapping one resource
                // string for another, before CryptoHelper.Decrypt. The decrypted text is split on
                // a single separator character from a key, and each piece is parsed as one card.
                string decoded = CryptoHelper.Decrypt(part(1998, 2002).Replace(text(6569), text(2997)).Replace(text(6592), text(5854)).Replace(text(6615), text(6638)), text(6641), CryptoHelper.ConstantOne);
                char[] separators = new char[num(2006)];
                separators[num(2010)] = (char)num(2014);
                string[] dealtCards = decoded.Split(separators);

                // dealtCards is indexed up to the bound at key 2026. The decrypted text must
                // therefore split into at least that many pieces, or an IndexOutOfRangeException
                // stops the deal.
                for (int slot = num(2018); slot < num(2026); slot += num(2022))
                {
                    board.SetCard(CardUtilities.ParseCard(dealtCards[slot]), slot);
                }

                Button[] handButtons = new Button[num(2030)];
                Image[] handImages = new Image[num(2034)];
                int handSlot = num(2038);
                int handOffset = num(2042);
                // Each hand button shows a new ValueCapture built from the board card's initial
                // value and target, and carries its slot number as Tag. It is placed by adding
                // handOffset to a base left margin, and handOffset grows by a fixed step per card.
                // With a step of 30, the third card sits 60 units right of the first.
                while (handSlot < num(2106))
                {
                    handButtons[handSlot] = new Button();
                    handImages[handSlot] = new Image();
                    ValueCapture handCard = new ValueCapture(board.GetCard(handSlot).GetInitialValue(), board.GetCard(handSlot).GetTarget());
                    handImages[handSlot].Source = new BitmapImage(new Uri(CardUtilities.FormatCard(handCard), (UriKind)num(2046)));
                    handButtons[handSlot].Content = handImages[handSlot];
                    handButtons[handSlot].Width = size(2050);
                    handButtons[handSlot].Height = size(2058);
                    handButtons[handSlot].Tag = handSlot.ToString();
                    handButtons[handSlot].Margin = new Thickness(num(2066) + handOffset, size(2070), size(2078), size(2086));
                    // Handlers are attached only when columns exceeds the value at key 2094.
                    // Otherwise the hand is shown but does not react to the mouse.
                    if (columns > num(2094))
                    {
                        handButtons[handSlot].MouseEnter += OnMouseEnter;
                        handButtons[handSlot].Click += OnbtnClick2;
                        handButtons[handSlot].MouseLeave += OnMouseLeave;
                    }
                    Board.Children.Add(handButtons[handSlot]);
                    handSlot += num(2098);
                    handOffset += num(2102);
                }

                if (columns <= num(2110))
                {
                    StatusText.Text = text(6662);
                }

                Button[] pileButtons = new Button[num(2114)];
                Image[] pileImages = new Image[num(2118)];
                for (int pileSlot = num(2122); pileSlot < num(2130); pileSlot += num(2126))
                {
                    pileButtons[pileSlot] = new Button();
                    pileImages[pileSlot] = new Image();
                }

                // Six pile images are loaded by slot key and URI. The loop further down decides
                // how many of them get a button on the board.
                pileImages[num(2134)].Source = new BitmapImage(new Uri(text(6735), (UriKind)num(2138)));
                pileImages[num(2142)].Source = new BitmapImage(new Uri(text(6818), (UriKind)num(2146)));
                pileImages[num(2150)].Source = new BitmapImage(new Uri(text(6907), (UriKind)num(2154)));
                pileImages[num(2158)].Source = new BitmapImage(new Uri(text(6992), (UriKind)num(2162)));
                pileImages[num(2166)].Source = new BitmapImage(new Uri(text(7077), (UriKind)num(2170)));
                pileImages[num(2174)].Source = new BitmapImage(new Uri(text(7166), (UriKind)num(2178)));

                // A separate Deck copy of the hand is filtered with IsOpponentCell. Where is lazy
                // and runs only when Count() is called below.
                Deck hand = new Deck(num(2182));
                for (int cardSlot = num(2186); cardSlot < num(2194); cardSlot += num(2190))
                {
                    hand.SetCard(new ValueCapture(board.GetCard(cardSlot).GetInitialValue(), board.GetCard(cardSlot).GetTarget()), cardSlot);
                }

                ValueCapture[] handCards = hand.GetCards(num(2198) != 0);
                IEnumerable<ValueCapture> opponentCards = handCards.Where(IsOpponentCell);

                int pileCount;
                // With no matching card and a dealer number below the value at key 2202, pileCount
                // takes the first key; in every other case it takes the second. pile starts later
                // when columns exceeds the value at key 2218, which leaves the piles before it
                // without buttons.
                if (opponentCards.Count() == 0 && dealer < num(2202))
                {
                    pileCount = num(2206);
                }
                else
                {
                    pileCount = num(2210);
                }

                int pile = num(2214);
                if (columns > num(2218))
                {
                    pile = num(2222);
                }

                int pileOffset = num(2226);
                // Pile buttons are laid out left to right like the hand, with vertical margins
                // chosen by columns. Every pile button placed gets OnbtnClick, whatever columns
                // holds.
                while (pile < pileCount)
                {
                    pileButtons[pile].Content = pileImages[pile];
                    pileButtons[pile].Tag = pile.ToString();
                    pileButtons[pile].Width = size(2230);
                    pileButtons[pile].Height = size(2238);
                    if (columns > num(2246))
                    {
                        pileButtons[pile].Margin = new Thickness(num(2250) + pileOffset, size(2254), size(2262), size(2270));
                    }
                    else
                    {
                        pileButtons[pile].Margin = new Thickness(num(2278) + pileOffset, size(2282), size(2290), size(2298));
                    }
                    pileButtons[pile].MouseEnter += OnMouseEnter;
                    pileButtons[pile].Click += OnbtnClick;
                    pileButtons[pile].MouseLeave += OnMouseLeave;
                    Board.Children.Add(pileButtons[pile]);
                    pile += num(2306);
                    pileOffset += num(2310);
                }

                // progressTicks, the bar's value, visibility and margin are all reset before
                // timeTimer starts, so the timer begins from a full, placed bar.
                progressTicks = num(2314);
                loadingBar.Value = size(2318);
                loadingBar.Visibility = (Visibility)num(2326);
                loadingBar.Margin = new Thickness(size(2330), size(2338), size(2346), size(2354));
                timeTimer.Start();
                return;
            }

            // Shuffle view: reloads the board from the message, rebuilds the layout, and adds two
            // buttons wired to OnBtnClickShuffleAgain.
            if (command.Equals(text(3116)))
            {
                Board.Height = size(2362);
                titleText.Text = text(7263) + part(2370, 2374);

                int slot = num(2378);
                // Slots present in the message get their parsed card and one dealt flag. The
                // second loop gives the flag from key 2402 to slots from PartCount up to the bound
                // at key 2410. When both PartCount keys name the same row, no slot below that
                // bound keeps a flag from an earlier message.
                while (slot < message.PartCount(num(2394)))
                {
                    board.SetCard(CardUtilities.ParseCard(message.GetSubPart(num(2382), slot)), slot);
                    board.SetDealt(num(2386) != 0, slot);
                    slot += num(2390);
                }
                for (int rest = message.PartCount(num(2398)); rest < num(2410); rest += num(2406))
                {
                    board.SetDealt(num(2402) != 0, rest);
                }

                StatusText.Text = text(7300);
                BuildLayout(num(2414) != 0);
                labelText.Text = "";

                Button[] shuffleButtons = new Button[num(2418)];
                Image[] shuffleImages = new Image[num(2422)];
                for (int shuffleSlot = num(2426); shuffleSlot < num(2434); shuffleSlot += num(2430))
                {
                    shuffleButtons[shuffleSlot] = new Button();
                    shuffleImages[shuffleSlot] = new Image();
                }

                shuffleImages[num(2438)].Source = new BitmapImage(new Uri(text(7166), (UriKind)num(2442)));
                shuffleImages[num(2446)].Source = new BitmapImage(new Uri(text(7434), (UriKind)num(2450)));

                int shuffle = num(2454);
                int shuffleOffset = num(2458);
                while (shuffle < num(2514))
                {
                    shuffleButtons[shuffle].Content = shuffleImages[shuffle];
                    shuffleButtons[shuffle].Tag = shuffle.ToString();
                    shuffleButtons[shuffle].Width = size(2462);
                    shuffleButtons[shuffle].Height = size(2470);
                    shuffleButtons[shuffle].Margin = new Thickness(num(2478) + shuffleOffset, size(2482), size(2490), size(2498));
                    shuffleButtons[shuffle].MouseEnter += OnMouseEnter;
                    shuffleButtons[shuffle].Click += OnBtnClickShuffleAgain;
                    shuffleButtons[shuffle].MouseLeave += OnMouseLeave;
                    Board.Children.Add(shuffleButtons[shuffle]);
                    shuffle += num(2506);
                    shuffleOffset += num(2510);
                }

                progressTicks = num(2518);
                loadingBar.Value = size(2522);
                loadingBar.Visibility = (Visibility)num(2530);
                loadingBar.Margin = new Thickness(size(2534), size(2542), size(2550), size(2558));
                timeTimer.Start();
                return;
            }

            // Sets pageIndex and expectedTag (a suit parsed from the message) and reloads the
            // board as the shuffle view does. It then shows a title and status chosen by
            // blinkCounter.
            if (command.Equals(text(7523)))
            {
                Board.Height = size(2566);
                labelText.Text = "";
                pageIndex = num(2574);
                expectedTag = CardUtilities.ParseSuit(part(2578, 2582));

                int slot = num(2586);
                while (slot < message.PartCount(num(2602)))
                {
                    board.SetCard(CardUtilities.ParseCard(message.GetSubPart(num(2590), slot)), slot);
                    board.SetDealt(num(2594) != 0, slot);
                    slot += num(2598);
                }
                for (int rest = message.PartCount(num(2606)); rest < num(2618); rest += num(2614))
                {
                    board.SetDealt(num(2610) != 0, rest);
                }

                // AdjustPoints combines the seat field and a numeric field into the value compared
                // below. Convert.ToInt32 throws on a non-numeric field.
                blinkCounter = AdjustPoints(part(2622, 2626), Convert.ToInt32(part(2630, 2634)));

                // firstValue and secondValue are names found at the columns GetSeatIndex gives for
                // the first opponent of each of two seats. Each status text uses one of them.
                string firstOpponent = GetOpponents(part(2638, 2642))[num(2646)];
                string firstValue = message.GetSubPart(num(2650), GetSeatIndex(firstOpponent));
                string secondOpponent = GetOpponents(part(2654, 2658))[num(2662)];
                string secondValue = message.GetSubPart(num(2666), GetSeatIndex(secondOpponent));

                // The four checks are separate ifs, so a later match would overwrite an earlier
                // one's texts. No match leaves the title and status unchanged.
                if (blinkCounter == num(2670))
                {
                    titleText.Text = text(7540) + part(2674, 2678);
                    StatusText.Text = text(7589) + secondValue + text(1400);
                }
                if (blinkCounter == num(2682))
                {
                    titleText.Text = text(7652) + part(2686, 2690);
                    StatusText.Text = text(7703) + firstValue + text(1400);
                }
                if (blinkCounter == num(2694))
                {
                    titleText.Text = text(7788) + part(2698, 2702);
                    StatusText.Text = text(7839) + secondValue + text(1400);
                }
                if (blinkCounter == num(2706))
                {
                    titleText.Text = text(7910) + part(2710, 2714);
                    StatusText.Text = text(7963) + firstValue + text(1400);
                }

                BuildLayout(num(2718) != 0);
                progressTicks = num(2722);
                loadingBar.Value = size(2726);
                loadingBar.Visibility = (Visibility)num(2734);
                loadingBar.Margin = new Thickness(size(2738), size(2746), size(2754), size(2762));
                timeTimer.Start();
                return;
            }

            // Play view: spaces consecutive play messages apart in time and restores the play
            // area. It reads the trick state, rebuilds the board, and places a card or blank at
            // each seat. Finally it enables the play buttons or starts the blink timer.
            if (command.Equals(text(8056)))
            {
                // DateTime ticks are 100 ns, and TimeSpan(long) takes ticks. If both keys held
                // 5,000,000 (0.5 s) and 2,000,000 ticks had passed, the thread would sleep
                // 3,000,000 ticks (0.3 s). startTicks is reset after the wait, so the next message
                // is measured from now.
                long elapsed = DateTime.Now.Ticks - startTicks;
                if (elapsed < num(2770))
                {
                    Thread.Sleep(new TimeSpan(num(2774) - elapsed));
                }
                startTicks = DateTime.Now.Ticks;

                Board.Height = size(2778);
                titleText.Text = text(8065) + part(2786, 2790);
                labelText.Text = "";
                StatusText.Text = "";
                detailText.Visibility = infoText.Visibility = summaryText.Visibility = captionText.Visibility = (Visibility)num(2794);
                hintText.Visibility = messageText.Visibility = signalLight.Visibility = (Visibility)num(2798);
                refreshButton.Visibility = (Visibility)num(2802);
                hostTextBox.Visibility = logBox.Visibility = (Visibility)num(2806);

                // The host box and log are moved down only while the host box's top differs from
                // the value at key 2810. This stops the shift from repeating once the box reaches
                // that position.
                if (hostTextBox.Margin.Top != size(2810))
                {
                    hostTextBox.Margin = new Thickness(hostTextBox.Margin.Left, hostTextBox.Margin.Top + size(2818), hostTextBox.Margin.Right, hostTextBox.Margin.Bottom);
                    logBox.Margin = new Thickness(logBox.Margin.Left, logBox.Margin.Top + size(2826), logBox.Margin.Right, logBox.Margin.Bottom);
                }

                // leader is a seat name. lastStatus, lastMessage and highlighted are the
                // ResolveWinner results for leader and a field, and the code below compares them
                // with the seat names.
                string leader = part(2834, 2838);
                expectedTag = CardUtilities.ParseSuit(part(2842, 2846));
                lastStatus = ResolveWinner(leader, part(2850, 2854));
                lastMessage = ResolveWinner(leader, part(2858, 2862));

                // When both resolved seats are the same and the field differs from text(3021), the
                // outcome from ResolveOutcome is replaced by the value at key 2874.
                int outcome = ResolveOutcome(lastStatus, lastMessage);
                if (lastStatus == lastMessage && part(2866, 2870) != text(3021))
                {
                    outcome = num(2874);
                }

                // Convert.ToBoolean accepts only "True" or "False" in any case, and the
                // Convert.ToInt32 fields must be numeric. A bad field throws here, after the text
                // controls above were changed but before the board is reloaded.
                baseRow = Convert.ToInt32(part(2878, 2882));
                isLocked = Convert.ToBoolean(part(2886, 2890));
                int firstCount = Convert.ToInt32(part(2894, 2898));
                int secondCount = Convert.ToInt32(part(2902, 2906));
                string highlighted = ResolveWinner(leader, part(2910, 2914));
                columns = Convert.ToInt32(part(2918, 2922));
                string media = part(2926, 2930);
                lastValue = Convert.ToInt32(part(2934, 2938));

                int slot = num(2942);
                while (slot < message.PartCount(num(2958)))
                {
                    board.SetCard(CardUtilities.ParseCard(message.GetSubPart(num(2946), slot)), slot);
                    board.SetDealt(num(2950) != 0, slot);
                    slot += num(2954);
                }
                for (int rest = message.PartCount(num(2962)); rest < num(2974); rest += num(2970))
                {
                    board.SetDealt(num(2966) != 0, rest);
                }

                // The first and third seats share one count, and the second and fourth the other.
                // stepCount gets the leader's side and totalSteps the opposing side; a leader in
                // the second seat, for example, takes secondCount as stepCount.
                if (leader == firstSeat || leader == thirdSeat)
                {
                    stepCount = firstCount;
                    totalSteps = secondCount;
                }
                else
                {
                    stepCount = secondCount;
                    totalSteps = firstCount;
                }

                // The host box uses the same seat palette as chat lines, with yellow for the
                // fourth seat or any unmatched leader.
                if (leader == firstSeat)
                {
                    hostTextBox.Foreground = new SolidColorBrush(Colors.Cyan);
                }
                else if (leader == secondSeat)
                {
                    hostTextBox.Foreground = new SolidColorBrush(Colors.White);
                }
                else if (leader == thirdSeat)
                {
                    hostTextBox.Foreground = new SolidColorBrush(Colors.Orange);
                }
                else
                {
                    hostTextBox.Foreground = new SolidColorBrush(Colors.Yellow);
                }

                if (leader == firstSeat)
                {
                    summaryText.Text = part(2978, 2982);
                    infoText.Text = part(2986, 2990);
                    captionText.Text = part(2994, 2998);
                    detailText.Text = part(3002, 3006);
                }
                else if (leader == secondSeat)
                {
                    summaryText.Text = part(3010, 3014);
                    infoText.Text = part(3018, 3022);
                    captionText.Text = part(3026, 3030);
                    detailText.Text = part(3034, 3038);
                }
                else if (leader == thirdSeat)
                {
                    summaryText.Text = part(3042, 3046);
                    infoText.Text = part(3050, 3054);
                    captionText.Text = part(3058, 3062);
                    detailText.Text = part(3066, 3070);
                }
                else
                {
                    summaryText.Text = part(3074, 3078);
                    infoText.Text = part(3082, 3086);
                    captionText.Text = part(3090, 3094);
                    detailText.Text = part(3098, 3102);
                }

                // Each text block is tinted by whether highlighted is its fixed seat: caption to
                // first, detail to second, summary to third and info to fourth.
                captionText.Foreground = new SolidColorBrush(highlighted.Equals(firstSeat) ? color(3106) : color(3122));
                detailText.Foreground = new SolidColorBrush(highlighted.Equals(secondSeat) ? color(3138) : color(3154));
                summaryText.Foreground = new SolidColorBrush(highlighted.Equals(thirdSeat) ? color(3170) : color(3186));
                infoText.Foreground = new SolidColorBrush(highlighted.Equals(fourthSeat) ? color(3202) : color(3218));

                if (leader == firstSeat || leader == thirdSeat)
                {
                    hintText.Text = part(3234, 3238);
                    messageText.Text = part(3242, 3246);
                }
                else
                {
                    hintText.Text = part(3250, 3254);
                    messageText.Text = part(3258, 3262);
                }

                BuildBoard(columns, highlighted, isLocked);

                // outcome 0 places blanks at every seat. The three key values place one, two or
                // three parsed cards, and any other value places four. Cards go out in read order
                // starting at the lastStatus seat and wrap from fourth to first. With lastStatus
                // the third seat and two cards, firstItem goes to the third seat and secondItem to
                // the fourth, while the first and second seats get blanks. A seat with a card gets
                // an extra key value subtracted from its row. firstItem to fourthItem stay on the
                // page afterwards.
                if (lastStatus == firstSeat)
                {
                    if (outcome == 0)
                    {
                        ArrangeTiles(blankCard(3266, 3270), firstSeat, num(3274) - baseRow);
                        ArrangeTiles(blankCard(3278, 3282), secondSeat, num(3286) - baseRow);
                        ArrangeTiles(blankCard(3290, 3294), thirdSeat, num(3298) - baseRow);
                        ArrangeTiles(blankCard(3302, 3306), fourthSeat, num(3310) - baseRow);
                    }
                    else if (outcome == num(3314))
                    {
                        firstItem = readCard(3318, 3322);
                        ArrangeTiles(firstItem, firstSeat, num(3326) - baseRow - num(3330));
                        ArrangeTiles(blankCard(3334, 3338), secondSeat, num(3342) - baseRow);
                        ArrangeTiles(blankCard(3346, 3350), thirdSeat, num(3354) - baseRow);
                        ArrangeTiles(blankCard(3358, 3362), fourthSeat, num(3366) - baseRow);
                    }
                    else if (outcome == num(3370))
                    {
                        firstItem = readCard(3374, 3378);
                        secondItem = readCard(3382, 3386);
                        ArrangeTiles(firstItem, firstSeat, num(3390) - baseRow - num(3394));
                        ArrangeTiles(secondItem, secondSeat, num(3398) - baseRow - num(3402));
                        ArrangeTiles(blankCard(3406, 3410), thirdSeat, num(3414) - baseRow);
                        ArrangeTiles(blankCard(3418, 3422), fourthSeat, num(3426) - baseRow);
                    }
                    else if (outcome == num(3430))
                    {
                        firstItem = readCard(3434, 3438);
                        secondItem = readCard(3442, 3446);
                        thirdItem = readCard(3450, 3454);
                        ArrangeTiles(firstItem, firstSeat, num(3458) - baseRow - num(3462));
                        ArrangeTiles(secondItem, secondSeat, num(3466) - baseRow - num(3470));
                        ArrangeTiles(thirdItem, thirdSeat, num(3474) - baseRow - num(3478));
                        ArrangeTiles(blankCard(3482, 3486), fourthSeat, num(3490) - baseRow);
                    }
                    else
                    {
                        firstItem = readCard(3494, 3498);
                        secondItem = readCard(3502, 3506);
                        thirdItem = readCard(3510, 3514);
                        fourthItem = readCard(3518, 3522);
                        ArrangeTiles(firstItem, firstSeat, num(3526) - baseRow - num(3530));
                        ArrangeTiles(secondItem, secondSeat, num(3534) - baseRow - num(3538));
                        ArrangeTiles(thirdItem, thirdSeat, num(3542) - baseRow - num(3546));
                        ArrangeTiles(fourthItem, fourthSeat, num(3550) - baseRow - num(3554));
                    }
                }
                else if (lastStatus == secondSeat)
                {
                    if (outcome == 0)
                    {
                        ArrangeTiles(blankCard(3558, 3562), firstSeat, num(3566) - baseRow);
                        ArrangeTiles(blankCard(3570, 3574), secondSeat, num(3578) - baseRow);
                        ArrangeTiles(blankCard(3582, 3586), thirdSeat, num(3590) - baseRow);
                        ArrangeTiles(blankCard(3594, 3598), fourthSeat, num(3602) - baseRow);
                    }
                    else if (outcome == num(3606))
                    {
                        firstItem = readCard(3610, 3614);
                        ArrangeTiles(firstItem, secondSeat, num(3618) - baseRow - num(3622));
                        ArrangeTiles(blankCard(3626, 3630), firstSeat, num(3634) - baseRow);
                        ArrangeTiles(blankCard(3638, 3642), thirdSeat, num(3646) - baseRow);
                        ArrangeTiles(blankCard(3650, 3654), fourthSeat, num(3658) - baseRow);
                    }
                    else if (outcome == num(3662))
                    {
                        firstItem = readCard(3666, 3670);
                        secondItem = readCard(3674, 3678);
                        ArrangeTiles(firstItem, secondSeat, num(3682) - baseRow - num(3686));
                        ArrangeTiles(blankCard(3690, 3694), firstSeat, num(3698) - baseRow);
                        ArrangeTiles(secondItem, thirdSeat, num(3702) - baseRow - num(3706));
                        ArrangeTiles(blankCard(3710, 3714), fourthSeat, num(3718) - baseRow);
                    }
                    else if (outcome == num(3722))
                    {
                        firstItem = readCard(3726, 3730);
                        secondItem = readCard(3734, 3738);
                        thirdItem = readCard(3742, 3746);
                        ArrangeTiles(firstItem, secondSeat, num(3750) - baseRow - num(3754));
                        ArrangeTiles(blankCard(3758, 3762), firstSeat, num(3766) - baseRow);
                        ArrangeTiles(secondItem, thirdSeat, num(3770) - baseRow - num(3774));
                        ArrangeTiles(thirdItem, fourthSeat, num(3778) - baseRow - num(3782));
                    }
                    else
                    {
                        firstItem = readCard(3786, 3790);
                        secondItem = readCard(3794, 3798);
                        thirdItem = readCard(3802, 3806);
                        fourthItem = readCard(3810, 3814);
                        ArrangeTiles(firstItem, secondSeat, num(3818) - baseRow - num(3822));
                        ArrangeTiles(fourthItem, firstSeat, num(3826) - baseRow - num(3830));
                        ArrangeTiles(secondItem, thirdSeat, num(3834) - baseRow - num(3838));
                        ArrangeTiles(thirdItem, fourthSeat, num(3842) - baseRow - num(3846));
                    }
                }
                else if (lastStatus == thirdSeat)
                {
                    if (outcome == 0)
                    {
                        ArrangeTiles(blankCard(3850, 3854), firstSeat, num(3858) - baseRow);
                        ArrangeTiles(blankCard(3862, 3866), secondSeat, num(3870) - baseRow);
                        ArrangeTiles(blankCard(3874, 3878), thirdSeat, num(3882) - baseRow);
                        ArrangeTiles(blankCard(3886, 3890), fourthSeat, num(3894) - baseRow);
                    }
                    else if (outcome == num(3898))
                    {
                        firstItem = readCard(3902, 3906);
                        ArrangeTiles(firstItem, thirdSeat, num(3910) - baseRow - num(3914));
                        ArrangeTiles(blankCard(3918, 3922), secondSeat, num(3926) - baseRow);
                        ArrangeTiles(blankCard(3930, 3934), firstSeat, num(3938) - baseRow);
                        ArrangeTiles(blankCard(3942, 3946), fourthSeat, num(3950) - baseRow);
                    }
                    else if (outcome == num(3954))
                    {
                        firstItem = readCard(3958, 3962);
                        secondItem = readCard(3966, 3970);
                        ArrangeTiles(firstItem, thirdSeat, num(3974) - baseRow - num(3978));
                        ArrangeTiles(blankCard(3982, 3986), secondSeat, num(3990) - baseRow);
                        ArrangeTiles(blankCard(3994, 3998), firstSeat, num(4002) - baseRow);
                        ArrangeTiles(secondItem, fourthSeat, num(4006) - baseRow - num(4010));
                    }
                    else if (outcome == num(4014))
                    {
                        firstItem = readCard(4018, 4022);
                        secondItem = readCard(4026, 4030);
                        thirdItem = readCard(4034, 4038);
                        ArrangeTiles(firstItem, thirdSeat, num(4042) - baseRow - num(4046));
                        ArrangeTiles(blankCard(4050, 4054), secondSeat, num(4058) - baseRow);
                        ArrangeTiles(thirdItem, firstSeat, num(4062) - baseRow - num(4066));
                        ArrangeTiles(secondItem, fourthSeat, num(4070) - baseRow - num(4074));
                    }
                    else
                    {
                        firstItem = readCard(4078, 4082);
                        secondItem = readCard(4086, 4090);
                        thirdItem = readCard(4094, 4098);
                        fourthItem = readCard(4102, 4106);
                        ArrangeTiles(firstItem, thirdSeat, num(4110) - baseRow - num(4114));
                        ArrangeTiles(fourthItem, secondSeat, num(4118) - baseRow - num(4122));
                        ArrangeTiles(thirdItem, firstSeat, num(4126) - baseRow - num(4130));
                        ArrangeTiles(secondItem, fourthSeat, num(4134) - baseRow - num(4138));
                    }
                }
                else if (outcome == 0)
                {
                    ArrangeTiles(blankCard(4142, 4146), firstSeat, num(4150) - baseRow);
                    ArrangeTiles(blankCard(4154, 4158), secondSeat, num(4162) - baseRow);
                    ArrangeTiles(blankCard(4166, 4170), thirdSeat, num(4174) - baseRow);
                    ArrangeTiles(blankCard(4178, 4182), fourthSeat, num(4186) - baseRow);
                }
                else if (outcome == num(4190))
                {
                    firstItem = readCard(4194, 4198);
                    ArrangeTiles(firstItem, fourthSeat, num(4202) - baseRow - num(4206));
                    ArrangeTiles(blankCard(4210, 4214), secondSeat, num(4218) - baseRow);
                    ArrangeTiles(blankCard(4222, 4226), thirdSeat, num(4230) - baseRow);
                    ArrangeTiles(blankCard(4234, 4238), firstSeat, num(4242) - baseRow);
                }
                else if (outcome == num(4246))
                {
                    firstItem = readCard(4250, 4254);
                    secondItem = readCard(4258, 4262);
                    ArrangeTiles(firstItem, fourthSeat, num(4266) - baseRow - num(4270));
                    ArrangeTiles(blankCard(4274, 4278), secondSeat, num(4282) - baseRow);
                    ArrangeTiles(blankCard(4286, 4290), thirdSeat, num(4294) - baseRow);
                    ArrangeTiles(secondItem, firstSeat, num(4298) - baseRow - num(4302));
                }
                else if (outcome == num(4306))
                {
                    firstItem = readCard(4310, 4314);
                    secondItem = readCard(4318, 4322);
                    thirdItem = readCard(4326, 4330);
                    ArrangeTiles(firstItem, fourthSeat, num(4334) - baseRow - num(4338));
                    ArrangeTiles(thirdItem, secondSeat, num(4342) - baseRow - num(4346));
                    ArrangeTiles(blankCard(4350, 4354), thirdSeat, num(4358) - baseRow);
                    ArrangeTiles(secondItem, firstSeat, num(4362) - baseRow - num(4366));
                }
                else
                {
                    firstItem = readCard(4370, 4374);
                    secondItem = readCard(4378, 4382);
                    thirdItem = readCard(4386, 4390);
                    fourthItem = readCard(4394, 4398);
                    ArrangeTiles(firstItem, fourthSeat, num(4402) - baseRow - num(4406));
                    ArrangeTiles(thirdItem, secondSeat, num(4410) - baseRow - num(4414));
                    ArrangeTiles(fourthItem, thirdSeat, num(4418) - baseRow - num(4422));
                    ArrangeTiles(secondItem, firstSeat, num(4426) - baseRow - num(4430));
                }

                // Stop before Play makes the chosen video start again from its beginning. Only the
                // two media names listed here do anything.
                if (columns == num(4434) || columns == num(4438))
                {
                    if (media == text(8090))
                    {
                        loopVideo.Stop();
                        loopVideo.Play();
                    }
                    else if (media == text(8103))
                    {
                        introVideo.Stop();
                        introVideo.Play();
                    }
                }

                // When lastMessage is the third seat and outcome differs from the value at key
                // 4442, the play buttons get handlers and a hand cursor, the indicator shows, and
                // the timed bar restarts. Otherwise, if outcome equals the value at key 4510, only
                // blinkTimer starts.
                if (lastMessage == thirdSeat && outcome != num(4442))
                {
                    for (int buttonIndex = num(4446); buttonIndex < num(4454); buttonIndex += num(4450))
                    {
                        buttons[buttonIndex].MouseEnter += OnMouseEnterPlay;
                        buttons[buttonIndex].Click += OnBtnClickPlay;
                        buttons[buttonIndex].MouseLeave += OnMouseLeavePlay;
                        buttons[buttonIndex].Cursor = Cursors.Hand;
                    }

                    indicator.Visibility = (Visibility)num(4458);
                    progressTicks = num(4462);
                    loadingBar.Value = size(4466);
                    loadingBar.Visibility = (Visibility)num(4474);
                    loadingBar.Margin = new Thickness(size(4478), size(4486), size(4494), size(4502));
                    timeTimer.Start();
                }
                else if (outcome == num(4510))
                {
                    blinkTimer.Start();
                }

                // Focus returns to hostTextBox at the end of every play view.
                hostTextBox.Focus();
            }
        }
    }
}
