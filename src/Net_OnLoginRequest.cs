/*
 * Login result message, OPCode 4, with a byte Success code, Information text, username, connection
 * ID and token, followed by the same character stats that Account stores.
 */
using UnityEngine;

[System.Serializable]
public class Net_OnLoginRequest : NetMessage
{

    public Net_OnLoginRequest()
    {
        OPCode = 4;
    }

    public byte Success { set; get; }
    public string Information { set; get; }
    public string Username { set; get; }
    public int ConnectionID { set; get; }
    public string Token { set; get; }

    public float Health { set; get; }
    public string SocialStatus { set; get; }
    public string AllSkills { set; get; }
    public bool TargetStatus { set; get; }
    public float Experience { set; get; }
}
