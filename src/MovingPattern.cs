/*
 * Moves a transform along a path read from a MovingPatternAsset: up to three straight phases,
 * joined by timed turns to the next phase's heading. Call Init, then Update each frame with the
 * base position; IsEnd reports when the path is over. The drawn position is PatternPosition plus
 * BasePosition, so a path can ride on a moving base. Within a phase, speed ramps linearly from the
 * start speed to the end speed over a set distance, and the phase may then steer toward the
 * player.
 */
using UnityEngine;

public class MovingPattern {
	private Vector3 PatternPosition { get; set; }
	private Vector3 BasePosition { get; set; }
	private Vector3 Position { get { return PatternPosition + BasePosition; } }
	/// <summary>
	/// Heading angle in degrees, clockwise from +Z on the XZ plane: 0 gives (0,0,1) and 90 gives
	/// (1,0,0).
	/// </summary>
	private Vector3 Direction {
		get {
			float rad = Mathf.Deg2Rad * angle;
			return new Vector3(Mathf.Sin(rad), 0f, Mathf.Cos(rad));
		}
	}
	/// <summary>
	/// Scaled by distUnit the same way as UpdateState's displacement, so turns move at the speed
	/// the last phase reached.
	/// </summary>
	private Vector3 Velocity { get { return this.Direction * speed / distUnit; } }

	// private enums
	private enum State {
		BeforeStart,
		State0,
		Change01,
		State1,
		Change12,
		State2,
		End
	}

	// private variables
	private State state;
	private float elapsedTime;

	private Transform tm;

	private MovingPatternAsset asset;

	private float minX;
	private float minZ;
	private float maxX;
	private float maxZ;

	private float stateTime;

	// state variables
	private float movingDist;
	private float angle;
	private float speed;

	/// <summary>
	/// Set once the guide target has been captured, so the player's position is read only once per
	/// phase.
	/// </summary>
	private bool nowGuide;
	private Vector3 guideTargetPosition = Vector3.zero;

	// common variables
	private float initSpeed;
	private float accDistance;
	private float endSpeed;
	private bool isGuided;
	private float guidedDistance;
	private float guidedAngularVelocity;
	private float guidedAngleMax;

	// change variables
	private float changeAngularVelocity;
	private float changeDirection;

	// cache
	private float initAngle;
	private float distUnit;

	/// <summary>
	/// Starts in End, so IsEnd stays true until Init receives an asset.
	/// </summary>
	public MovingPattern() {
		tm = null;
		asset = null;

		state = State.End;
		elapsedTime = 0;

		distUnit = LAUtils.distUnit;
	}

	public void Init(Transform tm, MovingPatternAsset asset) {
		this.tm = tm;
		this.asset = asset;

		if (asset != null) {
			state = State.BeforeStart;
			elapsedTime = 0;

			Vector2 MinPlayableArea = new Vector2(asset.boundedMinX, asset.boundedMinY);
			Vector2 MaxPlayableArea = new Vector2(asset.boundedMaxX, asset.boundedMaxY);

			Vector3 MinPlayableUnityArea = LAUtils.UnityCordFromPatternCord(MinPlayableArea);
			Vector3 MaxPlayableUnityArea = LAUtils.UnityCordFromPatternCord(MaxPlayableArea);

			// Min and max are taken after conversion, so the box is ordered however the conversion
			// maps the axes.
			minX = Mathf.Min(MinPlayableUnityArea.x, MaxPlayableUnityArea.x);
			maxX = Mathf.Max(MinPlayableUnityArea.x, MaxPlayableUnityArea.x);
			minZ = Mathf.Min(MinPlayableUnityArea.z, MaxPlayableUnityArea.z);
			maxZ = Mathf.Max(MinPlayableUnityArea.z, MaxPlayableUnityArea.z);
		} else {
			state = State.End;
		}
	}

	public void Update(float dt, Vector3 BasePosition) {
		if (tm == null) return;

		// With no asset, the transform is simply pinned to the base position.
		if (asset == null) {
			tm.transform.position = BasePosition;
			return;
		}
		// The timeout and bounds checks return before the position is written, leaving the
		// transform where it was.
		elapsedTime += dt;
		// elapsedTime counts from Init across all phases, so asset.time caps the whole path.
		if (elapsedTime >= asset.time) {
			state = State.End;
			return;
		}
		// Tested on the position written by the previous Update; leaving the box ends the path.
		if (tm.position.x < minX || tm.position.x > maxX || tm.position.z < minZ || tm.position.z > maxZ) {
			state = State.End;
			return;
		}
		if (asset.dependOnWave > 0) {
			this.BasePosition = BasePosition;
		}
		if (state == State.BeforeStart) {
			this.BasePosition = BasePosition;
			// Without a set start position, the current offset from the base is kept so the object
			// does not jump.
			if (asset.setInitPosition > 0) {
				PatternPosition = LAUtils.UnityVecFromPatternVec(new Vector2(asset.initPositionX, asset.initPositionY));
			} else {
				PatternPosition = tm.transform.position - BasePosition;
			}
			state = State.State0;
			InitState(
				asset.direction0,
				asset.initSpeed0,
				asset.accDistance0,
				asset.endSpeed0,
				asset.isGuided0,
				asset.guidedDistance0,
				asset.guidedAngularVelocity0,
				asset.guidedAngleMax0);
		} else if (state == State.State0) {
			// A non-negative changeTime01 switches on phase time. A negative one switches when the
			// object crosses the Z of changeY01 in its direction of travel: moving toward +Z with
			// a target z of 3, the turn begins once z exceeds 3.
			Vector3 changeTarget = LAUtils.UnityCordFromPatternCord(new Vector2(0, asset.changeY01));
			float changeTargetZ = changeTarget.z;
			if (asset.changeTime01 >= 0) {
				if (stateTime >= asset.changeTime01) {
					state = State.Change01;
					InitChange(asset.angularTime01, asset.direction1);
				} else {
					UpdateState(dt);
				}
			} else if ((Velocity.z >= 0 && changeTargetZ < tm.position.z) || (Velocity.z < 0 && changeTargetZ > tm.position.z)) {
				state = State.Change01;
				InitChange(asset.angularTime01, asset.direction1);
			} else {
				UpdateState(dt);
			}
		} else if (state == State.Change01) {
			// UpdateChange clamps to the target heading, so this 0.01 degree test is met once the
			// turn ends.
			if (Mathf.Abs(asset.direction1 - angle) < 0.01f) {
				state = State.State1;
				InitState(
					asset.direction1,
					asset.initSpeed1,
					asset.accDistance1,
					asset.endSpeed1,
					asset.isGuided1,
					asset.guidedDistance1,
					asset.guidedAngularVelocity1,
					asset.guidedAngleMax1);
			} else {
				UpdateChange(dt);
			}
		} else if (state == State.State1) {
			Vector3 changeTarget = LAUtils.UnityCordFromPatternCord(new Vector2(0, asset.changeY12));
			float changeTargetZ = changeTarget.z;
			if (asset.changeTime12 >= 0) {
				if (stateTime >= asset.changeTime12) {
					state = State.Change12;
					InitChange(asset.angularTime12, asset.direction2);
				} else {
					UpdateState(dt);
				}
			} else if ((Velocity.z >= 0 && changeTargetZ < tm.position.z) || (Velocity.z < 0 && changeTargetZ > tm.position.z)) {
				state = State.Change12;
				InitChange(asset.angularTime12, asset.direction2);
			} else {
				UpdateState(dt);
			}
		} else if (state == State.Change12) {
			if (Mathf.Abs(asset.direction2 - angle) < 0.01f) {
				state = State.State2;
				InitState(
					asset.direction2,
					asset.initSpeed2,
					asset.accDistance2,
					asset.endSpeed2,
					asset.isGuided2,
					asset.guidedDistance2,
					asset.guidedAngularVelocity2,
					asset.guidedAngleMax2);
			} else {
				UpdateChange(dt);
			}
		} else if (state == State.State2) {
			UpdateState(dt);
		} else {
			DebugEx.LogError("unknown state");
		}

		tm.transform.position = Position;
	}

	/// <summary>
	/// Resets per-phase progress and loads one phase's settings; isGuided counts as on when it is
	/// above zero.
	/// </summary>
	public void InitState(
		float direction,
		float initSpeed,
		float accDistance,
		float endSpeed,
		int isGuided,
		float guidedDistance,
		float guidedAngularVelocity,
		float guidedAngleMax) {

		this.movingDist = 0;
		this.nowGuide = false;
		this.stateTime = 0;

		this.initAngle = direction;
		this.angle = direction;
		this.speed = initSpeed;

		this.isGuided = isGuided > 0;

		this.initSpeed = initSpeed;
		this.accDistance = accDistance;
		this.endSpeed = endSpeed;

		this.guidedDistance = guidedDistance;
		this.guidedAngularVelocity = guidedAngularVelocity;
		this.guidedAngleMax = guidedAngleMax;
		this.guideTargetPosition = Vector3.zero;

		SetDirection();
	}

	public void UpdateState(float dt) {
		stateTime += dt;
		// Distance comes from the closed form, and the step is its difference from movingDist, so
		// per-frame rounding does not build up.
		float distanceFromStart = this.DistFromTime(this.initSpeed, this.endSpeed, this.accDistance, this.stateTime);
		this.speed = this.VelocityFromTime(this.initSpeed, this.endSpeed, this.accDistance, this.stateTime);
		float dDist = distanceFromStart - this.movingDist;
		this.PatternPosition += this.Direction * dDist / this.distUnit;
		this.movingDist += dDist;
		// Steering starts once the phase has covered guidedDistance. The target is the player's
		// position at that moment, or the origin when there is no Player.
		if (this.isGuided && this.movingDist > this.guidedDistance) {
			if (!this.nowGuide) {
				guideTargetPosition = Player.Instance != null ? Player.Instance.Position : Vector3.zero;
				this.nowGuide = true;
			}
			float targetZ = guideTargetPosition.z;
			float targetX = guideTargetPosition.x;
			float coordZ = targetZ - Position.z;
			float coordX = targetX - Position.x;
			if (coordZ > 0) {
				float rad = Mathf.Atan2(coordX, coordZ);
				float deg = Mathf.Rad2Deg * rad;
				// Each call turns by guidedAngularVelocity × Time.deltaTime, capped at the target
				// heading and at initAngle ± guidedAngleMax. With initAngle 0, a max of 30, 90°/s,
				// a deltaTime of 0.1 and a target of 60, the angle goes 9, 18, 27 and then stays
				// at 30.
				if (this.angle < deg) {
					this.angle = Mathf.Min(this.angle + this.guidedAngularVelocity * Time.deltaTime, deg, this.initAngle + this.guidedAngleMax);
				} else if (this.angle > deg) {
					this.angle = Mathf.Max(this.angle - this.guidedAngularVelocity * Time.deltaTime, deg, this.initAngle - this.guidedAngleMax);
				}
				this.SetDirection();
			}
		}
	}

	/// <summary>
	/// Picks the rate that finishes the turn in angularTime: turning from 0 to 90 degrees in 0.5
	/// gives 180 degrees per second.
	/// </summary>
	public void InitChange(float angularTime, float direction) {
		float dAngle = direction - angle;
		changeAngularVelocity = Mathf.Abs(dAngle / angularTime);
		changeDirection = direction;
	}

	/// <summary>
	/// Turns toward changeDirection without overshooting and moves at the speed the previous phase
	/// ended with.
	/// </summary>
	public void UpdateChange(float dt) {
		float dAngle = Mathf.Abs(dt * changeAngularVelocity);
		if (angle < changeDirection) {
			angle = Mathf.Min(angle + dAngle, changeDirection);
		} else {
			angle = Mathf.Max(angle - dAngle, changeDirection);
		}
		this.SetDirection();
		this.PatternPosition += this.Velocity * dt;
	}

	public bool IsEnd() {
		return state == State.End;
	}

	private void SetDirection() {
		if (asset != null && asset.isDirectionFixed > 0) {
			float rad = Mathf.Deg2Rad * asset.fixedDirection;
			tm.rotation = Quaternion.LookRotation(new Vector3(Mathf.Sin(rad), 0f, Mathf.Cos(rad)));
		} else {
			tm.rotation = Quaternion.LookRotation(this.Direction);
		}
	}

	/// <summary>
	/// AccTime = 2D/(sI+sE) is the time to cover D while speed changes linearly, since the mean
	/// speed is (sI+sE)/2. With sI 2, sE 6 and D 8, AccTime is 2 and the speed at t = 1 is 4. A
	/// zero speed sum gives AccTime 0, so the end speed applies at once.
	/// </summary>
	private float VelocityFromTime(float InitSpeed, float EndSpeed, float AccDistance, float t) {
		float sI = InitSpeed;
		float sE = EndSpeed;
		float D = AccDistance;
		float AccTime = (sI + sE) == 0 ? 0 : 2 * D / (sI + sE);
		if (t <= 0) {
			return InitSpeed;
		} else if (t < AccTime) {
			return InitSpeed + (EndSpeed - InitSpeed) * t / AccTime;
		} else {
			return EndSpeed;
		}
	}

	/// <summary>
	/// Integral of VelocityFromTime: during the ramp it is the mean of the start and current speeds
	/// times t, and after it, D plus the constant end speed times the extra time. With sI 2, sE 6
	/// and D 8, t = 1 gives 3 and t = 3 gives 8 + 6 = 14.
	/// </summary>
	private float DistFromTime(float InitSpeed, float EndSpeed, float AccDistance, float t) {
		float sI = InitSpeed;
		float sE = EndSpeed;
		float D = AccDistance;
		float AccTime = (sI + sE) == 0 ? 0 : 2 * D / (sI + sE);
		if (t < 0) {
			return 0;
		} else if (t < AccTime) {
			float velocity = (sE - sI) * t / AccTime + sI;
			float distance = (velocity + sI) * t / 2;
			return distance;
		} else {
			float afterAccTime = t - AccTime;
			float afterAccDistance = afterAccTime * sE;
			return D + afterAccDistance;
		}
	}
}
