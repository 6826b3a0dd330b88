/*
 * Account-creation message carrying username, password and email; its constructor sets OPCode 1.
 */
using UnityEngine;

[System.Serializable]
public class Net_CreateAccount : NetMessage
{

    public Net_CreateAccount()
    {
        OPCode = 1;
    }

    public string Username { get; set; }
    public string Password { get; set; }
    public string Email { get; set; }

}
