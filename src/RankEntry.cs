/*
 * One ranking row holding a rank, a name and a points count; the properties only store and return
 * their fields, with no validation or change notification, so bindings do not learn of later edits
 * through this object.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace App
{
    public sealed class RankEntry
{
    private int rank;
    private string name;
    private int points;

    public RankEntry()
    {
    }

    public int Rank
    {
        get
        {
            return this.rank;
        }
        set
        {
            this.rank = value;
        }
    }

    public string Name
    {
        get
        {
            return this.name;
        }
        set
        {
            this.name = value;
        }
    }

    public int Points
    {
        get
        {
            return this.points;
        }
        set
        {
            this.points = value;
        }
    }
}
}
