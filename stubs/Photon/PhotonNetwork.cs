// Stand-in for Photon's network client: one offline room on this machine.
using System.Collections.Generic;
using UnityEngine;

public static class PhotonNetwork
{
    public static bool offlineMode { get; set; }
    public static Room room { get; internal set; }
    public static PhotonPlayer player { get; internal set; }
    public static HashSet<GameObject> SendMonoMessageTargets { get; set; } = new HashSet<GameObject>();

    public static bool isMasterClient
    {
        get { return room != null && room.masterClientId == player.ID; }
    }

    /// <summary>
    /// Ignores roomName and joins at once without sending OnCreatedRoom or OnJoinedRoom, which
    /// Photon sends.
    /// </summary>
    public static bool CreateRoom(string roomName)
    {
        player = new PhotonPlayer(1);
        room = new Room();
        room.players.Add(player);
        room.masterClientId = player.ID;
        return true;
    }

    public static bool SetMasterClient(PhotonPlayer masterClientPlayer)
    {
        if (room == null) return false;
        room.masterClientId = masterClientPlayer.ID;
        return true;
    }
}
