/*
 * Declares a two-method interface for starting and stopping tweens, plus enumerations shared
 * across the game. Nothing here holds state or runs logic.
 */
using UnityEngine;
public interface ITweens
{
    void StartTween();

    void StopTween();
}
public enum RegistrationResponseType
{
    registered,
    alreadyExists,
    networkError,
	emptyData
}
public enum AnimationTypeUI
{
    showHideScale,
    showHidePosition
}
public enum TweenMode
{
    once,
    loop,
    pingpong,
    pingpongOnce
}
public enum GameSceneMode
{
    firstTime,
    matchStart,
    EveryOtherNormalBall
}
public enum WinningCondition
{
    runWicketBallAllSatisfy,
    dropWicket,
}
public enum TransformMode
{
    normalLocal,
    rect
}
public enum BallStartPositionMode
{
    overTheWicket,
    roundTheWicket
    
}
public enum BatsmanType
{
    lefty,
    righty
}
public enum TouchMouseState
{
    mouseDownStationary,
    mouseDownMoving
}
public enum CheckUserStatus
{
    noSuchUserFound,
    networkError,
    userFound
}
public enum SwipeGestureType
{
    SwipeToInside,
    SwipeToOutSide
}
public enum CurrentBallPositionMode
{
    relative,
    absolute
}
public enum MousePosStartRegionForSwipe
{
    StartedFromLeftSide,
    StartedFromRightSide
}
public enum MatchResult
{
    Won,
    Lost
}
public enum AImode
{
	/// <summary>
	/// Declared without explicit values, so easy is 0 and hardest is 3, and the declaration order
	/// sets the numeric rank.
	/// </summary>
	easy,
	normal,
	hard,
	hardest

}
public enum OpponentCountries
{
	/// <summary>
	/// Numbering starts at 1, so India is 2 and Pakistan is 8. A default-initialised value is 0 and
	/// matches no member.
	/// </summary>
	WestIndies = 1,
	India,
	SriLanka,
	Australia,
	NewZeland,
	SouthAfrica,
	England,
	Pakistan
}
public enum Mood_Parse
{

	md_normal,
	md_xml,
	md_json
}
