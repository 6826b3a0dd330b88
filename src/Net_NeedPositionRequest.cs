/*
 * OPCode 8 message holding positions and timestamp as strings, two float axes and netISN.
 */
using UnityEngine;

[System.Serializable]

public class Net_NeedPositionRequest : NetMessage
{
    public Net_NeedPositionRequest()
    {
        OPCode = 8;
    }

    public string Positions { get; set; }
    public string Timestamp { get; set; }
    public float HAxis { get; set; }
    public float VAxis { get; set; }
    public int netISN { get; set; }
}
