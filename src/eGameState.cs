/// <summary>
/// Play state of the Player: the lead-in, play, the death fall, and the end of the mission.
/// </summary>
public enum eGameState
{
	Ready,
	Doing,
	Dead,
	End,
}
