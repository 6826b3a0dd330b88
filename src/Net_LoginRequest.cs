/*
 * Login message, OPCode 2, carrying the username and password as strings.
 */
using UnityEngine;

[System.Serializable]
public class Net_LoginRequest : NetMessage
{
    public Net_LoginRequest()
    {
        OPCode = 2;
    }
    public string Username { get; set; }
    public string Password { get; set; }
}
