using UnityEngine;

/// <summary>
/// Plain data filled in by the CricketUtility parsers.
/// </summary>
public class RegisteredUserDetails
{
    public string phoneNumber;
    public string userName;
    public int score;
}
