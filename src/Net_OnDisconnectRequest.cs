/*
 * OPCode 7 disconnect message carrying an int cnnID; the request form uses 10.
 */
using UnityEngine;

[System.Serializable]
public class Net_OnDisconnectRequest : NetMessage
{
    public Net_OnDisconnectRequest()
    {
        OPCode = 7;
    }

    public int cnnID { set; get; }
}
