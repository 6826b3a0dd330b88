/*
 * OPCode 3 account-creation result with a byte Success code and Information text.
 */
using UnityEngine;

[System.Serializable]
public class Net_OnCreateAccount : NetMessage
{

    public Net_OnCreateAccount()
    {
        OPCode = 3;
    }

    public byte Success { set; get; }
    public string Information { set; get; }
}
