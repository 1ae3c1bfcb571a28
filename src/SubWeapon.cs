/// <summary>
/// Sub weapon of a plane (PlayingCardInfozData.nSubWeapon, cast straight to this enum), in the
/// order of the sub weapon timers of ItemTimeUI.
/// </summary>
public enum SubWeapon
{
	Rocket = 0,
	Laser,
	Wingman,
	Missile,
}
