// Stand-in for Photon's PhotonStream: values written by one view are read back in order by another.
using System.Collections.Generic;

public class PhotonStream
{
    readonly Queue<object> values = new Queue<object>();

    public PhotonStream(bool write)
    {
        isWriting = write;
    }

    public bool isWriting { get; internal set; }

    public void SendNext(object obj)
    {
        values.Enqueue(obj);
    }

    public object ReceiveNext()
    {
        return values.Dequeue();
    }
}
