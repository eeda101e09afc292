// The game server's part of the Photon stand-in: players join and leave the room, and views are
// serialized from the owner's copy to another's.
using System.Linq;
using UnityEngine;

public static class PhotonServer
{
    static int nextId = 2;

    public static PhotonPlayer AddPlayer()
    {
        PhotonPlayer player = new PhotonPlayer(nextId++);
        PhotonNetwork.room.players.Add(player);
        Send("OnPhotonPlayerConnected", player);
        return player;
    }

    public static void RemovePlayer(PhotonPlayer player)
    {
        PhotonNetwork.room.players.Remove(player);
        if (PhotonNetwork.room.masterClientId == player.ID) PhotonNetwork.room.masterClientId = PhotonNetwork.room.players.Min(p => p.ID);
        Send("OnPhotonPlayerDisconnected", player);
    }

    public static void SerializeView(UnityEngine.MonoBehaviour owner, UnityEngine.MonoBehaviour remote)
    {
        PhotonStream stream = new PhotonStream(true);
        PhotonMessageInfo info = new PhotonMessageInfo { sender = PhotonNetwork.player };
        Host.Call(owner, "OnPhotonSerializeView", stream, info);
        stream.isWriting = false;
        Host.Call(remote, "OnPhotonSerializeView", stream, info);
    }

    static void Send(string message, PhotonPlayer player)
    {
        foreach (GameObject target in PhotonNetwork.SendMonoMessageTargets.ToList())
            foreach (UnityEngine.MonoBehaviour b in target.GetComponentsInChildren<UnityEngine.MonoBehaviour>())
                Host.Call(b, message, player);
    }
}
