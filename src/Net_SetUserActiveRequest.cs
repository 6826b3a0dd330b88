/*
 * OPCode 5 message with the username, ActiveConnection and recHostID fields that Account also
 * holds.
 */
using UnityEngine;

[System.Serializable]
public class Net_SetUserActiveRequest : NetMessage
{
    public Net_SetUserActiveRequest()
    {
        OPCode = 5;
    }

    public string Username { set; get; }
    public int ActiveConnection { set; get; }
    public int recHostID { set; get; }

}
