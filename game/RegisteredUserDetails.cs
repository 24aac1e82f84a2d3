/*
 * Serializable record of a user's name, phone number and score, starting empty.
 */
using System;
using UnityEngine;

[Serializable]
public class RegisteredUserDetails
{
    public string userName, phoneNumber;
    public int score;

    public RegisteredUserDetails()
    {
        userName = phoneNumber = string.Empty;
        score = 0;
    }
}
