/*
 * Serializable abstract base giving network messages a byte OPCode tag, default 0.
 */
using UnityEngine;

[System.Serializable]
public abstract class NetMessage
{

    public NetMessage()
    {
        OPCode = 0;
    }

    public byte OPCode { set; get; }

}
