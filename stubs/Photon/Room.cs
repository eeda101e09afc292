// Stand-in for Photon's Room.
using System.Collections.Generic;

public class Room
{
    internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
    internal int masterClientId;

    public Room()
    {
        IsOpen = true;
    }

    public bool IsOpen { get; set; }
    public int PlayerCount { get { return players.Count; } }
}
