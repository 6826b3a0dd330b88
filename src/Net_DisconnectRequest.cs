/*
 * Disconnect request message, OPCode 10, carrying a single int cnnID.
 */
using UnityEngine;

[System.Serializable]
public class Net_DisconnectRequest : NetMessage
{
    public Net_DisconnectRequest()
    {
        OPCode = 10;
    }

    public int cnnID { set; get; }
}
