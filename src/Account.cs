/*
 * Serializable plain record of one player's connection, host, status and character stats, with no
 * behaviour beyond its auto-properties.
 */
using UnityEngine;

[System.Serializable]
public class Account
{

    public int ActiveConnection { set; get; }
    public string Username { set; get; }
    public byte Status { set; get; }
    public int recHostID { set; get; }
    public float Health { set; get; }
    public string SocialStatus { set; get; }
    public string AllSkills { set; get; }
    public bool TargetStatus { set; get; }
    public float Experience { set; get; }
}
