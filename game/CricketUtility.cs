/*
 * Static helpers for the cricket game. The two parsers turn comma-separated server replies into
 * RegisteredUserDetails and share one check: the name may hold no digit and the phone field may
 * hold only digits. Either parser returns null when that check fails. The area helpers test or
 * clamp a position against ground corners given as far-left, far-right, near-left and near-right
 * points, working on x and z only.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;

public class CricketUtility : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public static string GetTrimmedMobileNumber(string inputMobileNum)
    {
        if (inputMobileNum.Length < 1)
        {
            return inputMobileNum;
        }

        if (inputMobileNum[0] == '0')
        {
            return inputMobileNum;
        }

        return inputMobileNum;
    }

    /// <summary>
    /// Reads field 1 as the name, field 2 as the phone and field 4 as the score, and does not read
    /// fields 0 and 3. For example "a,Sam,12345,b,40" gives Sam, 12345 and 40, while
    /// "a,Sam2,12345,b,40" returns null because the name holds a digit.
    /// </summary>
    public static RegisteredUserDetails GetUserDetailsOnCheckURL(string serverResponse)
    {
        RegisteredUserDetails userDetails = new RegisteredUserDetails();
        bool dataIsValid = true;

        string[] dataChunks = Regex.Split(serverResponse, ",");
        // A shorter reply is not valid.
        if (dataChunks.Length > 4)
        {
            userDetails.userName = dataChunks[1];
            userDetails.phoneNumber = dataChunks[2];

            if (Regex.Matches(userDetails.userName, @"\d").Count > 0)
            {
                dataIsValid = false;
            }

            // The pattern must run from start to end over digits only, so an empty phone field
            // also matches and passes.
            if (Regex.Matches(userDetails.phoneNumber, @"^[0-9]*$").Count == 0)
            {
                dataIsValid = false;
            }

            if (!System.Int32.TryParse(dataChunks[4], out userDetails.score))
            {
                dataIsValid = false;
            }
        }
        else
        {
            dataIsValid = false;
        }

        // This is tested on the whole reply, so this text anywhere gives null even when every
        // field parsed.
        if (serverResponse.Contains("No user found"))
        {
            dataIsValid = false;
        }

        if (dataIsValid)
        {
            return userDetails;
        }
        return null;
    }

    /// <summary>
    /// Sets responseType on every path, including paths that return null. A reply containing "User
    /// exists!!" carries the fields on its second line, and any other non-empty reply is the
    /// comma-separated fields itself. The name comes first and the phone second, and the score is
    /// always 0.
    /// </summary>
    public static RegisteredUserDetails GetUserDetailsOnRegistrationURL(string serverResponse, ref RegistrationResponseType responseType)
    {
        RegisteredUserDetails userDetails = new RegisteredUserDetails();
        bool dataIsValid = true;
        string[] dataChunks = new string[3];
        string[] userDataChunks = new string[7];

        if (serverResponse != null && serverResponse.Contains("User exists!!"))
        {
            responseType = RegistrationResponseType.alreadyExists;
            //perform split
            dataChunks = Regex.Split(serverResponse, "\n");
            userDataChunks = Regex.Split(dataChunks[1], ",");
        }
        else
        {
            if (serverResponse == null || serverResponse == string.Empty)
            {
                responseType = RegistrationResponseType.emptyData;
                dataIsValid = false;
            }
            else
            {
                responseType = RegistrationResponseType.registered;
                userDataChunks = Regex.Split(serverResponse, ",");
            }
        }

        if (dataIsValid)
        {
            userDetails.userName = userDataChunks[0];
            userDetails.phoneNumber = userDataChunks[1];

            if (Regex.Matches(userDetails.userName, @"\d").Count > 0)
            {
                dataIsValid = false;
            }

            if (Regex.Matches(userDetails.phoneNumber, @"^[0-9]*$").Count == 0)
            {
                dataIsValid = false;
            }

            userDetails.score = 0;
        }

        if (dataIsValid)
        {
            return userDetails;
        }
        return null;
    }

    /// <summary>
    /// Averages each axis over the list. An empty list gives NaN components, because 0 divided by 0
    /// in float arithmetic is NaN.
    /// </summary>
    public static Vector3 GetCentroid(List<Vector3> posList)
    {
        float xPos = 0.0f;
        float yPos = 0.0f;
        float zPos = 0.0f;

        foreach (Vector3 pos in posList)
        {
            xPos += pos.x;
            yPos += pos.y;
            zPos += pos.z;
        }

        xPos /= posList.Count;
        yPos /= posList.Count;
        zPos /= posList.Count;

        return new Vector3(xPos, yPos, zPos);
    }

    /// <summary>
    /// Gives true when target x is left of either left corner or right of either right corner. It
    /// also gives true when target z is beyond either far corner or short of either near corner.
    /// isYMoreThanMax holds the x test and isYLessThanMin holds the z test.
    /// </summary>
    public static bool PositionOutOfBound(Vector3 farL, Vector3 farR, Vector3 nearL, Vector3 nearR, Vector3 target)
    {
        bool finalResult = false;
        bool isYMoreThanMax = false;
        bool isYLessThanMin = false;
        if (target.x < farL.x || target.x < nearL.x || target.x > farR.x || target.x > nearR.x)
        {
            isYMoreThanMax = true;
        }
        if (target.z > farL.z || target.z > farR.z || target.z < nearL.z || target.z < nearR.z)
        {
            isYLessThanMin = true;
        }

        finalResult = isYLessThanMin || isYMoreThanMax;

        return finalResult;
    }

    /// <summary>
    /// Clamps x between farL.x and farR.x and z between nearL.z and farL.z, then sets y to farL.y.
    /// For example, target (5, 0, 9) with farR.x 3 and farL.z 8 becomes (3, farL.y, 8).
    /// </summary>
    public static Vector3 ClampPosition(Vector3 farL, Vector3 farR, Vector3 nearL, Vector3 nearR, Vector3 target)
    {
        Vector3 pos = target;
        if (pos.x > farR.x)
        {
            pos.x = farR.x;
        }
        if (pos.x < farL.x)
        {
            pos.x = farL.x;
        }

        if(pos.z > farL.z){
            pos.z = farL.z;
        }
        if(pos.z < nearL.z){
            pos.z = nearL.z;
        }

        pos.y = farL.y;

        return pos;
    }

    /// <summary>
    /// Does the same clamping against explicit bounds, editing the caller's vector in place through
    /// ref and leaving y unchanged.
    /// </summary>
    public static void ClampPosition(float xMax, float xMin, float zMax, float zMin, ref Vector3 targetPos)
    {
        if (targetPos.x > xMax)
        {
            targetPos.x = xMax;
        }
        if (targetPos.x < xMin)
        {
            targetPos.x = xMin;
        }
        if (targetPos.z > zMax)
        {
            targetPos.z = zMax;
        }
        if (targetPos.z < zMin)
        {
            targetPos.z = zMin;
        }
    }


    /// <summary>
    /// Returns target with only z replaced by nearL.z.
    /// </summary>
    public static Vector3 GetRelativePosition(Vector3 farL, Vector3 farR, Vector3 nearL, Vector3 nearR, Vector3 target)
    {
        Vector3 finalPos = target;

        finalPos.z = nearL.z;

        return finalPos;
    }
}
