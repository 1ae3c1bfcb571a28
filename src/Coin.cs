/*
 * A pickup that stops and adds its point value to the player's coins when absorbed, and skips its
 * update while paused.
 */
using UnityEngine;
 
/// <summary>
/// 코인
/// </summary>
public class Coin : Item {
	public				int					point;
	public				NcSpriteAnimation	spriteAnimation;

	protected override	void				Update()
	{
		if (PatternManager.Instance.NowPause) { return; }
		base.Update();
	}
	public		override	void				Init(Vector3 position, Vector3 velOffset)
	{
		base.Init(position, velOffset);
		if (spriteAnimation != null){
			// Integer Random.Range excludes the maximum, so the frame rate is 16 to 23.
			spriteAnimation.m_fFps = Random.Range(16, 24);;
		}
	}
	protected	override	void				Absorb()
	{
		velocity.Set(0, 0, 0);
		Player.Instance.AddCoin(point);
	}
}
