using UnityEngine;

/// <summary>
/// The gameplay batsman's AI: the tutorial's bat sizing by difficulty, plus a count of rounds lost in a
/// row on the same match, which BatsmanMoveController uses to make the batsman easier to beat.
/// </summary>
public class AIcontroller : TutorialAIcontroller
{
    public static new AIcontroller instance { get { return TutorialAIcontroller.instance as AIcontroller; } }

    public static int failCount;

    private static int failedMatchIndex = -1;

    public static void RaiseFailCount()
    {
        failCount++;
    }

    public static void ResetFailCount()
    {
        failCount = 0;
    }

    /// <summary>
    /// Picking the same match again keeps the count; picking another one restarts it.
    /// </summary>
    public static void UpdateFailedMatchData(int matchIndex)
    {
        if (matchIndex != failedMatchIndex)
        {
            failedMatchIndex = matchIndex;
            failCount = 0;
        }
    }
}
