// Stand-in for Photon's PhotonMessageInfo.
public struct PhotonMessageInfo
{
    public PhotonPlayer sender;
}
