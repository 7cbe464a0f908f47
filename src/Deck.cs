/*
 * Holds a fixed-size set of ValueCapture cards with a parallel dealt flag per slot, and tracks
 * enabled and locked flags for each of four Rank values. The constructor sizes both arrays and
 * fills every slot. After that, callers deal cards through Draw or MarkDealt and clear them with
 * Reset. Lookups match a card by its GetTarget and GetInitialValue pair rather than by reference.
 * Loop starts, steps and every flag value written here come from Constants.GetValue.
 */
using System;
using System.Linq;

namespace App
{
public sealed class Deck
{
    /// <summary>
    /// Parallel arrays: cards[i] and dealt[i] describe the same slot, and both have length count,
    /// which is fixed when the deck is built.
    /// </summary>
    private ValueCapture[] cards;
    private Boolean[] dealt;
    private Int32 count;
    /// <summary>
    /// One enabled flag and one locked flag per Rank value, read and written only through the suit
    /// switch methods below.
    /// </summary>
    private Boolean thirdEnabled;
    private Boolean firstEnabled;
    private Boolean secondEnabled;
    private Boolean unsetEnabled;
    private Boolean thirdLocked;
    private Boolean firstLocked;
    private Boolean secondLocked;
    private Boolean unsetLocked;
    public Deck(Int32 size)
    {
        cards = new ValueCapture[size];
        dealt = new Boolean[size];
        count = size;
        // A single constant seeds all four enabled flags and another seeds all four locked flags,
        // so every suit starts in the same state.
        Int32 enabledValue = Constants.GetValue(14246);
        Int32 index;
        var enabled = enabledValue != 0;
        this.unsetEnabled = enabledValue != 0;
        this.thirdEnabled = this.firstEnabled = this.secondEnabled = enabled;
        var lockedValue = Constants.GetValue(14250);
        {
            var locked = lockedValue != 0;
            this.unsetLocked = lockedValue != 0;
            this.thirdLocked = this.firstLocked = this.secondLocked = locked;
            // Every slot gets its own new ValueCapture built from the same two constant arguments,
            // plus the same initial dealt flag, until SetCard replaces it.
            for (index = Constants.GetValue(14254);
                 index < size;
                 index += Constants.GetValue(14270))
            {
                dealt[index] = Constants.GetValue(14258) != 0;
                cards[index] =
                    new ValueCapture(Constants.GetValue(
                                         14262),
                                     (Rank)Constants.GetValue(
                                         14266));
            }
        }
    }
    /// <summary>
    /// Replaces only the card; the slot's dealt flag is left as it was.
    /// </summary>
    public void SetCard(ValueCapture card, Int32 index)
    {
        cards[index] = card;
    }
    public Int32 GetCount()
    {
        return count;
    }
    public Boolean IsDealt(Int32 index)
    {
        return dealt[index];
    }
    public void SetDealt(Boolean value, Int32 index)
    {
        dealt[index] = value;
    }
    public ValueCapture GetCard(Int32 index)
    {
        return cards[index];
    }
    /// <summary>
    /// Scans slots in index order and marks only the first one whose target and initial value both
    /// match. If nothing matches, the deck is left unchanged.
    /// </summary>
    public void MarkDealt(ValueCapture card)
    {
        for (var index = Constants.GetValue(14078);
             index < count;
             index += Constants.GetValue(14086))
        {
            if (cards[index].GetTarget() ==
                card.GetTarget())
            {
                if (cards[index].GetInitialValue() ==
                    card.GetInitialValue())
                {
                    dealt[index] = Constants.GetValue(
                                       14082) != 0;
                    return;
                }
            }
        }
    }
    /// <summary>
    /// With includeDealt, the internal array itself is returned, so writes through it change the
    /// deck. Otherwise a new array holds the undealt cards in slot order.
    /// </summary>
    public ValueCapture[] GetCards(Boolean includeDealt = false)
    {
        if (includeDealt)
        {
            return cards;
        }
        // The first pass counts undealt slots so the result can be allocated at exact size. The
        // second pass copies those slots in order, advancing position once per copy.
        var remaining = Constants.GetValue(14090);
        for (var index = Constants.GetValue(14094);
             index < count;
             index += Constants.GetValue(14102))
        {
            if (dealt[index] == false)
            {
                remaining += Constants.GetValue(14098);
            }
        }
        var result = new ValueCapture[remaining];
        var position = Constants.GetValue(14106);
        for (var index = Constants.GetValue(14110);
             index < count;
             index += Constants.GetValue(14118))
        {
            if (dealt[index] == false)
            {
                result[position] = cards[index];
                position += Constants.GetValue(14114);
            }
        }
        return result;
    }
    /// <summary>
    /// Random.Next treats limit as an exclusive upper bound, so only slots below limit can be
    /// picked. With the default, a deck smaller than 52 can produce an index past its arrays.
    /// </summary>
    public ValueCapture Draw(Int32 limit = 52)
    {
        var index = CardUtilities.GetRandom().Next(
            Constants.GetValue(14122), limit);
        // Linear probing: from the random start, step forward past dealt slots and wrap to a
        // constant index when limit is reached, so the first undealt slot found is taken and
        // marked.
        while (dealt[index])
        {
            index += Constants.GetValue(14126);
            if (index == limit)
            {
                index = Constants.GetValue(14130);
            }
        }
        dealt[index] = Constants.GetValue(
                           14134) != 0;
        return cards[index];
    }
    /// <summary>
    /// Writes the same constant flag into every slot's dealt entry; the cards themselves are kept.
    /// </summary>
    public void Reset()
    {
        for (var index = Constants.GetValue(14138);
             index < count;
             index += Constants.GetValue(14146))
        {
            dealt[index] = Constants.GetValue(
                               14142) != 0;
        }
    }
    public Boolean IsSuitExhausted(Rank suit)
    {
        // Cards whose target equals suit pass the filter only when their IsJoker result, as 1 or
        // 0, equals a constant. Cards of other suits pass or fail together, according to a second
        // constant. The result depends only on whether any card passed.
        var matches = GetCards(
            Constants.GetValue(14150) != 0).Where(card => card.GetTarget() == suit
                ? (CardUtilities.IsJoker(card) ? 1 : 0) == Constants.GetValue(15670)
                : Constants.GetValue(15674) != 0);
        if (matches.Count() == 0)
        {
            return Constants.GetValue(14154) != 0;
        }
        return Constants.GetValue(14158) != 0;
    }
    public Boolean IsSuitEnabled(Rank suit)
    {
        // Starts from a default and overrides it only when the suit's flag is set. A Rank outside
        // the four cases keeps the default.
        var result = Constants.GetValue(14162) != 0;
        switch (suit)
        {
            case Rank.Third:
                if (thirdEnabled)
                {
                    result = Constants.GetValue(14166) != 0;
                }
                break;
            case Rank.Unset:
                if (unsetEnabled)
                {
                    result = Constants.GetValue(14170) != 0;
                }
                break;
            case Rank.First:
                if (firstEnabled)
                {
                    result = Constants.GetValue(14174) != 0;
                }
                break;
            case Rank.Second:
                if (secondEnabled)
                {
                    result = Constants.GetValue(14178) != 0;
                }
                break;
        }
        return result;
    }
    /// <summary>
    /// Each case writes a fixed constant, so this cannot toggle a flag back; a Rank outside the
    /// four cases changes nothing.
    /// </summary>
    public void SetSuitEnabled(Rank suit)
    {
        switch (suit)
        {
            case Rank.Third:
                thirdEnabled = Constants.GetValue(
                                   14182) != 0;
                break;
            case Rank.Unset:
                unsetEnabled = Constants.GetValue(
                                   14186) != 0;
                break;
            case Rank.First:
                firstEnabled = Constants.GetValue(
                                   14190) != 0;
                break;
            case Rank.Second:
                secondEnabled = Constants.GetValue(
                                    14194) != 0;
                break;
        }
    }
    /// <summary>
    /// Same default-then-override shape as IsSuitEnabled, but reading the locked flags.
    /// </summary>
    public Boolean IsSuitLocked(Rank suit)
    {
        var result = Constants.GetValue(14198) != 0;
        switch (suit)
        {
            case Rank.Third:
                if (thirdLocked)
                {
                    result = Constants.GetValue(14202) != 0;
                }
                break;
            case Rank.Unset:
                if (unsetLocked)
                {
                    result = Constants.GetValue(14206) != 0;
                }
                break;
            case Rank.First:
                if (firstLocked)
                {
                    result = Constants.GetValue(14210) != 0;
                }
                break;
            case Rank.Second:
                if (secondLocked)
                {
                    result = Constants.GetValue(14214) != 0;
                }
                break;
        }
        return result;
    }
    public void SetSuitLocked(Rank suit)
    {
        switch (suit)
        {
            case Rank.Third:
                thirdLocked = Constants.GetValue(
                                  14218) != 0;
                break;
            case Rank.Unset:
                unsetLocked = Constants.GetValue(
                                  14222) != 0;
                break;
            case Rank.First:
                firstLocked = Constants.GetValue(
                                  14226) != 0;
                break;
            case Rank.Second:
                secondLocked = Constants.GetValue(
                                   14230) != 0;
                break;
        }
    }
    /// <summary>
    /// Returns the first slot whose target and initial value both match. If skipDealt is set and
    /// that first match is already dealt, the search stops there and the initial value is returned;
    /// a later duplicate is never checked.
    /// </summary>
    public Int32 FindCardIndex(ValueCapture card, Boolean skipDealt)
    {
        var found = Constants.GetValue(14234);
        for (var index = Constants.GetValue(14238);
             index < count;
             index += Constants.GetValue(14242))
        {
            if (cards[index].GetTarget() ==
                card.GetTarget())
            {
                if (cards[index].GetInitialValue() ==
                    card.GetInitialValue())
                {
                    if (skipDealt && dealt[index])
                    {
                        break;
                    }
                    found = index;
                    break;
                }
            }
        }
        return found;
    }
}
}
