/*
 * Pooled critical-hit marker: Show places it at a small random offset from a target through
 * UnitHUD, clears that UnitHUD's target and plays the animation, and Update returns it to the
 * "HUD" pool once the animation stops.
 */
using UnityEngine;

public class EnemyHUDCritical : MonoBehaviour
{
	private const float lifeTime = 1f;

	private UnitHUD hud;
	private Transform tm;
	private bool isInit = false;

	private Vector3 position;
	private float currentLifeTime;

	public Animation anim;
	
	private void Start()
	{
		if( isInit == false )
		{
			Init();
		}
	}

	private void Init()
	{
		hud = GetComponent<UnitHUD>();

		tm = transform;
		tm.localScale = Vector3.one;

		isInit = true;
	}
	
	private void Update()
	{
		if( anim.isPlaying == false )
		{
			PoolManager.Pools["HUD"].Despawn( tm );
		}
	}
	
	public void Show( Transform target )
	{
		if( isInit == false )
		{
			Init();
		}

		gameObject.SetActive( true );
		hud.SetPosition( target, new Vector3( Random.Range( -0.08f, 0.08f ), Random.Range( -0.08f, 0.08f ), 0f ) );
		hud.target = null;

		anim.Play();
	}
}
