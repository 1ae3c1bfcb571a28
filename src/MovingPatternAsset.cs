/*
 * Holds one MovingPatternInfozData row as plain public fields, so MovingPattern can read the
 * movement without the table. A new instance holds zeros until InitInfo copies a row into it.
 */
using UnityEngine;

/// <summary>
/// One enemy movement (a MovingPatternInfoz row) as MovingPattern plays it: up to three straight
/// phases with turns between them, in pattern coordinates (640x960 design screen, y down). Int
/// flags count as set above 0; a negative changeTime changes phase on crossing changeY instead.
/// </summary>
public class MovingPatternAsset : ScriptableObject
{
	/// <summary>
	/// These bounds, like every other field here, keep the table's units and coordinates unchanged.
	/// </summary>
	public float boundedMinX;
	public float boundedMinY;
	public float boundedMaxX;
	public float boundedMaxY;
	public float time;
	/// <summary>
	/// Int flags count as set only above 0, so a value of 0 or any negative value means off.
	/// </summary>
	public int dependOnWave;
	public int setInitPosition;
	public float initPositionX;
	public float initPositionY;
	public int isDirectionFixed;
	public float fixedDirection;
	/// <summary>
	/// Phase 0 takes eight columns. Phases 1 and 2 repeat the same eight with suffixes 1 and 2.
	/// </summary>
	public float direction0;
	public float initSpeed0;
	public float accDistance0;
	public float endSpeed0;
	public int isGuided0;
	public float guidedDistance0;
	public float guidedAngularVelocity0;
	public float guidedAngleMax0;
	public float direction1;
	public float initSpeed1;
	public float accDistance1;
	public float endSpeed1;
	public int isGuided1;
	public float guidedDistance1;
	public float guidedAngularVelocity1;
	public float guidedAngleMax1;
	public float direction2;
	public float initSpeed2;
	public float accDistance2;
	public float endSpeed2;
	public int isGuided2;
	public float guidedDistance2;
	public float guidedAngularVelocity2;
	public float guidedAngleMax2;
	/// <summary>
	/// The 01 columns control the switch from phase 0 to phase 1. For example, if changeTime01 is
	/// -1, the switch waits until changeY01 is crossed instead of waiting for a time.
	/// </summary>
	public float changeY01;
	public float changeTime01;
	public float angularTime01;
	/// <summary>
	/// The 12 columns control the switch from phase 1 to phase 2 in the same way.
	/// </summary>
	public float changeY12;
	public float changeTime12;
	public float angularTime12;

	/// <summary>
	/// Copies all 41 columns one to one, with no scaling or conversion, and overwrites anything an
	/// earlier call set. A column added to MovingPatternInfozData has to be copied here as well, or
	/// it stays at its old value.
	/// </summary>
	public void InitInfo(MovingPatternInfozData data)
	{
		boundedMinX = data.fBoundedMinX;
		boundedMinY = data.fBoundedMinY;
		boundedMaxX = data.fBoundedMaxX;
		boundedMaxY = data.fBoundedMaxY;
		time = data.fTime;
		dependOnWave = data.nDependOnWave;
		setInitPosition = data.nSetInitPosition;
		initPositionX = data.fInitPositionX;
		initPositionY = data.fInitPositionY;
		isDirectionFixed = data.nIsDirectionFixed;
		fixedDirection = data.fFixedDirection;
		direction0 = data.fDirection0;
		initSpeed0 = data.fInitSpeed0;
		accDistance0 = data.fAccDistance0;
		endSpeed0 = data.fEndSpeed0;
		isGuided0 = data.nIsGuided0;
		guidedDistance0 = data.fGuidedDistance0;
		guidedAngularVelocity0 = data.fGuidedAngularVelocity0;
		guidedAngleMax0 = data.fGuidedAngleMax0;
		direction1 = data.fDirection1;
		initSpeed1 = data.fInitSpeed1;
		accDistance1 = data.fAccDistance1;
		endSpeed1 = data.fEndSpeed1;
		isGuided1 = data.nIsGuided1;
		guidedDistance1 = data.fGuidedDistance1;
		guidedAngularVelocity1 = data.fGuidedAngularVelocity1;
		guidedAngleMax1 = data.fGuidedAngleMax1;
		direction2 = data.fDirection2;
		initSpeed2 = data.fInitSpeed2;
		accDistance2 = data.fAccDistance2;
		endSpeed2 = data.fEndSpeed2;
		isGuided2 = data.nIsGuided2;
		guidedDistance2 = data.fGuidedDistance2;
		guidedAngularVelocity2 = data.fGuidedAngularVelocity2;
		guidedAngleMax2 = data.fGuidedAngleMax2;
		changeY01 = data.fChangeY01;
		changeTime01 = data.fChangeTime01;
		angularTime01 = data.fAngularTime01;
		changeY12 = data.fChangeY12;
		changeTime12 = data.fChangeTime12;
		angularTime12 = data.fAngularTime12;
	}
}
