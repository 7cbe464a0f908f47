/*
 * Data holder describing one room by name, type, level and player count, all kept as strings; each
 * property just stores or returns its field and raises no change notification.
 */
namespace App
{
    public sealed class RoomInfo
{
    private string roomName;
    private string roomType;
    private string roomLevel;
    private string numPlayers;

    public RoomInfo()
    {
    }

    public string Room_Name
    {
        get
        {
            return this.roomName;
        }
        set
        {
            this.roomName = value;
        }
    }

    public string Room_Type
    {
        get
        {
            return this.roomType;
        }
        set
        {
            this.roomType = value;
        }
    }

    public string Room_Level
    {
        get
        {
            return this.roomLevel;
        }
        set
        {
            this.roomLevel = value;
        }
    }

    /// <summary>
    /// The player count is a string, so any comparison of it is textual: "10" orders before "9".
    /// </summary>
    public string Num_Players
    {
        get
        {
            return this.numPlayers;
        }
        set
        {
            this.numPlayers = value;
        }
    }
}
}
