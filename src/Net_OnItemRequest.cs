/*
 * OPCode 11 message carrying all item data in one Items string.
 */
using UnityEngine;

[System.Serializable]
public class Net_OnItemRequest : NetMessage
{
    public Net_OnItemRequest()
    {
        OPCode = 11;
    }

    public string Items { set; get; }
}
