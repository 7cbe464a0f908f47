/*
 * Scores cards for the page and chooses ranks from the current game state. EvaluateLine scores
 * four cards against currentPlayer and returns a code for the position that scored highest. When
 * OptionTwo is set, it can also announce a match with lastCell and update lastPosition and
 * isPaused. CountSequence walks downward through card values of the current player's suit in a
 * deck, and IndexOfCell lets values already in blinkSteps bridge gaps in that walk.
 * PickRandomPlayer tests the deck with four predicates, which are cached in fields on first use,
 * and then picks randomly among the filled slots. Every threshold, index and step comes from
 * Constants.ReadInt, and all text comes from ResourceStrings.ReadString.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Collections.Generic;
using System.Linq;

namespace App
{
    public sealed partial class GamePage3 : Page
    {
        /// <summary>
        /// Scores each card the same way. A joker gets a fixed score, and a card whose target
        /// equals currentPlayer gets its initial value plus a bonus. For the second to fourth
        /// cards, a target that matches the first card's target keeps the plain initial value, and
        /// any other target gets a fixed score. The return value names the first position, in
        /// order, whose score equals the maximum, so ties go to the earliest card.
        /// </summary>
        private int EvaluateLine(ValueCapture first, ValueCapture second, ValueCapture third, ValueCapture fourth)
        {
            if (SettingsStore.OptionTwo)
            {
                if (!gameOver)
                {
                    // This overwrites the field rather than a local, so all scoring below uses
                    // dragCurrent, and so does any later code that reads currentPlayer.
                    currentPlayer = dragCurrent;
                    // The announcement runs only when at least one of the four cards equals
                    // lastCell under CardUtilities.CardsEqual.
                    if (CardUtilities.CardsEqual(first, lastCell) || CardUtilities.CardsEqual(second, lastCell) ||
                       CardUtilities.CardsEqual(third, lastCell) || CardUtilities.CardsEqual(fourth, lastCell))
                    {
                        gameOver = Constants.ReadInt(12054) != 0;
                        // The restart button is added to the canvas only when hintMessage differs
                        // from this resource string.
                        if (hintMessage != ResourceStrings.ReadString(12570))
                            BoardCanvas.Children.Add(restartButton);
                        string title = ResourceStrings.ReadString(3809);
                        // The message body is assembled in array slots whose positions come from
                        // constants and is then joined by string.Concat. Environment.NewLine
                        // splits it into a card line and a suit line, and both lines describe
                        // lastCell.
                        var array = new string[Constants.ReadInt(12058)];
                        array[Constants.ReadInt(12062)] = ResourceStrings.ReadString(3830);
                        array[Constants.ReadInt(12066)] = CardUtilities.CardName(lastCell);
                        array[Constants.ReadInt(12070)] = ResourceStrings.ReadString(3881);
                        array[Constants.ReadInt(12074)] = Environment.NewLine;
                        array[Constants.ReadInt(12078)] = ResourceStrings.ReadString(3884);
                        array[Constants.ReadInt(12082)] = CardUtilities.SuitName(lastCell.GetTarget());
                        array[Constants.ReadInt(12086)] = ResourceStrings.ReadString(3881);
                        CardUtilities.ShowNextMessage(title, string.Concat(array));
                    }
                }
            }
            // The first card has no "matches first" branch, so a non-joker always scores at least
            // its initial value.
            int totalCounter1;
            if (CardUtilities.IsJoker(first))
                totalCounter1 = Constants.ReadInt(12090);
            else if (first.GetTarget() == currentPlayer)
                totalCounter1 = first.GetInitialValue() + Constants.ReadInt(12094);
            else
                totalCounter1 = first.GetInitialValue();
            int totalCounter2;
            if (CardUtilities.IsJoker(second))
                totalCounter2 = Constants.ReadInt(12098);
            else if (second.GetTarget() == currentPlayer)
                totalCounter2 = second.GetInitialValue() + Constants.ReadInt(12102);
            else if (second.GetTarget() == first.GetTarget())
                totalCounter2 = second.GetInitialValue();
            else
                totalCounter2 = Constants.ReadInt(12106);
            int totalCounter3;
            if (CardUtilities.IsJoker(third))
                totalCounter3 = Constants.ReadInt(12110);
            else if (third.GetTarget() == currentPlayer)
                totalCounter3 = third.GetInitialValue() + Constants.ReadInt(12114);
            else if (third.GetTarget() == first.GetTarget())
                totalCounter3 = third.GetInitialValue();
            else
                totalCounter3 = Constants.ReadInt(12118);
            int totalCounter4;
            if (CardUtilities.IsJoker(fourth))
                totalCounter4 = Constants.ReadInt(12122);
            else if (fourth.GetTarget() == currentPlayer)
                totalCounter4 = fourth.GetInitialValue() + Constants.ReadInt(12126);
            else if (fourth.GetTarget() == first.GetTarget())
                totalCounter4 = fourth.GetInitialValue();
            else
                totalCounter4 = Constants.ReadInt(12130);
            // Nested Math.Max gives the highest of the four scores. Several positions may share
            // it.
            int maxTotalCounter = Math.Max(totalCounter1, Math.Max(totalCounter2, Math.Max(totalCounter3, totalCounter4)));
            // Because gameOver is read here after the block above may have set it, a match with
            // lastCell can suppress the choice of lastPosition in the same call. The flags are
            // tested once here, so setting isPaused inside a branch does not stop the later
            // branches from running.
            if (SettingsStore.OptionTwo && !gameOver && !isPaused)
            {
                if (maxTotalCounter == totalCounter1)
                {
                    if (!CardUtilities.IsJoker(first))
                    {
                        // The candidate list starts with four ranks from constants. The other
                        // cards' targets are then removed and the first card's target is added.
                        var options = new List<Rank>();
                        options.Add((Rank)Constants.ReadInt(12134));
                        options.Add((Rank)Constants.ReadInt(12138));
                        options.Add((Rank)Constants.ReadInt(12142));
                        options.Add((Rank)Constants.ReadInt(12146));
                        // Remove drops only the first match and returns false when the rank is
                        // absent. Adding the first card's target afterwards can leave it in the
                        // list twice, which doubles its chance in the random pick.
                        options.Remove(second.GetTarget());
                        options.Remove(third.GetTarget());
                        options.Remove(fourth.GetTarget());
                        options.Add(first.GetTarget());
                        // If more candidates remain than the constant threshold, one is picked
                        // uniformly at random. Otherwise the first element is used and isPaused is
                        // set from a constant.
                        if (options.Count() > Constants.ReadInt(12150))
                            lastPosition = options.ElementAt(CardUtilities.GetRandom().Next(options.Count()));
                        else
                        {
                            lastPosition = options.First();
                            isPaused = Constants.ReadInt(12154) != 0;
                        }
                    }
                }
                // Each later block can overwrite lastPosition set by an earlier one. When several
                // positions tie, the last tied card whose target differs from the first card's
                // target wins.
                if (maxTotalCounter == totalCounter2)
                {
                    if (!CardUtilities.IsJoker(second))
                    {
                        if (second.GetTarget() != first.GetTarget())
                        {
                            lastPosition = second.GetTarget();
                            isPaused = Constants.ReadInt(12158) != 0;
                        }
                    }
                }
                if (maxTotalCounter == totalCounter3)
                {
                    if (!CardUtilities.IsJoker(third))
                    {
                        if (third.GetTarget() != first.GetTarget())
                        {
                            lastPosition = third.GetTarget();
                            isPaused = Constants.ReadInt(12162) != 0;
                        }
                    }
                }
                if (maxTotalCounter == totalCounter4)
                {
                    if (!CardUtilities.IsJoker(fourth))
                    {
                        if (fourth.GetTarget() != first.GetTarget())
                        {
                            lastPosition = fourth.GetTarget();
                            isPaused = Constants.ReadInt(12166) != 0;
                        }
                    }
                }
            }
            // These checks run in position order, which keeps the earliest-tie rule independent of
            // the lastPosition choice above.
            if (maxTotalCounter == totalCounter1)
                return Constants.ReadInt(12170);
            if (maxTotalCounter == totalCounter2)
                return Constants.ReadInt(12174);
            if (maxTotalCounter == totalCounter3)
                return Constants.ReadInt(12178);
            return Constants.ReadInt(12182);
        }

        /// <summary>
        /// Counts a run of the current player's cards, starting at GetSuitOffset(currentPlayer) and
        /// stepping cardValue down. With OptionNine, finding one fixed card in secondDeck adds to
        /// the count. The walk begins only if deck holds the starting card, and that card adds to
        /// the count on its own.
        /// </summary>
        private int CountSequence(Deck deck, Deck secondDeck)
        {
            int selfCounter = Constants.ReadInt(12186);
            int cardValue = GetSuitOffset(currentPlayer);
            if (SettingsStore.OptionNine)
                if (secondDeck.FindCardIndex(new ValueCapture(Constants.ReadInt(12190), (Rank)Constants.ReadInt(12194)), Constants.ReadInt(12198) != 0) != Constants.ReadInt(12202))
                    selfCounter += Constants.ReadInt(12206);

            // If the starting card is absent, the result is the initial counter plus any
            // OptionNine bonus.
            if (deck.FindCardIndex(new ValueCapture(cardValue, currentPlayer), Constants.ReadInt(12210) != 0) != Constants.ReadInt(12214))
            {
                selfCounter += Constants.ReadInt(12218);
                cardValue -= Constants.ReadInt(12222);
                int index = deck.FindCardIndex(new ValueCapture(cardValue, currentPlayer), Constants.ReadInt(12226) != 0);
                // The walk goes on while the next card is in the deck or already in blinkSteps. A
                // card found only in blinkSteps lowers cardValue without adding to the count, so
                // gaps already shown do not end the sequence.
                while (index != Constants.ReadInt(12246) || IndexOfCell(new ValueCapture(cardValue, currentPlayer)) != Constants.ReadInt(12250))
                {
                    // A value counts only when found in deck and not a joker. Values present only
                    // in blinkSteps, or held by jokers, just advance cardValue.
                    if (index != Constants.ReadInt(12230))
                    {
                        if (!CardUtilities.IsJoker(deck.GetCard(index)))
                        {
                            selfCounter += Constants.ReadInt(12234);
                        }
                    }
                    // cardValue falls by a constant step each pass. The loop stops at the first
                    // value found neither in deck nor in blinkSteps.
                    cardValue -= Constants.ReadInt(12238);
                    index = deck.FindCardIndex(new ValueCapture(cardValue, currentPlayer), Constants.ReadInt(12242) != 0);
                }
            }
            return selfCounter;
        }

        /// <summary>
        /// Linear search of blinkSteps using CardsEqual. It returns the position of the first equal
        /// entry, or the constant notFound value when none matches or blinkSteps is empty.
        /// </summary>
        private int IndexOfCell(ValueCapture card)
        {
            int notFound = Constants.ReadInt(12254);
            int i = Constants.ReadInt(12258);
            while (i < blinkSteps.Count())
            {
                if (CardUtilities.CardsEqual(blinkSteps.ElementAt(i), card))
                {
                    return i;
                }
                i += Constants.ReadInt(12262);
            }
            return notFound;
        }

        /// <summary>
        /// Fills up to four slots of an options array, each slot tied to one predicate over the
        /// deck's cards. A slot is filled when that predicate's match count equals a constant. If
        /// no slot is filled, the initial player value from the constant is returned unchanged.
        /// </summary>
        private Rank PickRandomPlayer(Deck deck)
        {
            Rank player = (Rank)Constants.ReadInt(12266);
            var options = new Rank[Constants.ReadInt(12270)];
            Rank none = (Rank)Constants.ReadInt(12290);
            // All four slots start as none, so slots whose tests fail keep that value.
            options[Constants.ReadInt(12286)] = none;
            options[Constants.ReadInt(12274)] = none;
            options[Constants.ReadInt(12278)] = none;
            options[Constants.ReadInt(12282)] = none;
            bool found = Constants.ReadInt(12294) != 0;

            // The first test compares currentPlayer with zero directly, while the other three
            // compare it with constants.
            if (currentPlayer != 0)
            {
                var cards = deck.GetCards(Constants.ReadInt(12298) != 0);
                // Each predicate field is assigned once and then reused on later calls.
                // IsStateMatch01 to IsStateMatch04 each back one field.
                if (CardTest15 == null)
                    CardTest15 = IsStateMatch01;
                // matches is a lazy query, so Count() enumerates the deck's cards at this point.
                var matches = cards.Where(CardTest15);
                if (matches.Count() == Constants.ReadInt(12302))
                {
                    options[Constants.ReadInt(12306)] = (Rank)Constants.ReadInt(12310);
                    found = Constants.ReadInt(12314) != 0;
                }
            }
            if (Constants.ReadInt(12318) != (int)currentPlayer)
            {
                var cards = deck.GetCards(Constants.ReadInt(12322) != 0);
                if (CardTest16 == null)
                    CardTest16 = IsStateMatch02;
                var matches = cards.Where(CardTest16);
                if (matches.Count() == Constants.ReadInt(12326))
                {
                    options[Constants.ReadInt(12330)] = (Rank)Constants.ReadInt(12334);
                    found = Constants.ReadInt(12338) != 0;
                }
            }
            if (Constants.ReadInt(12342) != (int)currentPlayer)
            {
                var cards = deck.GetCards(Constants.ReadInt(12346) != 0);
                if (CardTest17 == null)
                    CardTest17 = IsStateMatch03;
                var matches = cards.Where(CardTest17);
                if (matches.Count() == Constants.ReadInt(12350))
                {
                    options[Constants.ReadInt(12354)] = (Rank)Constants.ReadInt(12358);
                    found = Constants.ReadInt(12362) != 0;
                }
            }
            if (Constants.ReadInt(12366) != (int)currentPlayer)
            {
                var cards = deck.GetCards(Constants.ReadInt(12370) != 0);
                if (CardTest18 == null)
                    CardTest18 = IsStateMatch04;
                var matches = cards.Where(CardTest18);
                if (matches.Count() == Constants.ReadInt(12374))
                {
                    options[Constants.ReadInt(12378)] = (Rank)Constants.ReadInt(12382);
                    found = Constants.ReadInt(12386) != 0;
                }
            }
            if (found)
            {
                // The search starts at a random index and steps cyclically, modulo a constant,
                // past every slot whose value equals the constant on the next line. This spreads
                // the choice over the filled slots from a random starting point.
                int index = CardUtilities.RandomSource.Next(Constants.ReadInt(12390), Constants.ReadInt(12394));
                player = options[index];
                while ((int)player == Constants.ReadInt(12406))
                {
                    index += Constants.ReadInt(12398);
                    index %= Constants.ReadInt(12402);
                    player = options[index];
                }
            }
            return player;
        }
    }
}
