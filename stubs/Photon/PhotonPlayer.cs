// Stand-in for Photon's PhotonPlayer.
using ExitGames.Client.Photon;

public class PhotonPlayer
{
    public PhotonPlayer(int id)
    {
        ID = id;
        CustomProperties = new Hashtable();
    }

    public int ID { get; private set; }
    public Hashtable CustomProperties { get; private set; }

    /// <summary>
    /// Only merges locally; Photon also syncs it.
    /// </summary>
    public void SetCustomProperties(Hashtable propertiesToSet)
    {
        foreach (var pair in propertiesToSet) CustomProperties[pair.Key] = pair.Value;
    }
}
