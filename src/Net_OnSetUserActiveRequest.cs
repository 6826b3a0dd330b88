/*
 * OPCode 6 message pairing a cnnID with an allClients string.
 */
using UnityEngine;

[System.Serializable]
public class Net_OnSetUserActiveRequest : NetMessage
{
    public Net_OnSetUserActiveRequest()
    {
        OPCode = 6;
    }

    public int cnnID { set; get; }
    public string allClients { set; get; }
}
