/*
 * Pooled floating damage number, used in two steps: SetDamage picks a sprite-font prefix from the
 * element, writes the number, halves the scale and stores one of three clip names chosen by the
 * ratio r; Show then positions it with a random jitter and plays that stored clip. Show plays
 * whatever clip name SetDamage last stored, so SetDamage is expected to run first. Update despawns
 * the object to the "HUD" pool as soon as its Animation reports nothing playing.
 */
using UnityEngine;

public class EnemyHUDDamage : MonoBehaviour
{
	private const float lifeTime = 1f;

	private static readonly string BluePrefix = "num_blue_";
	private static readonly string RedPrefix = "num_red_";
	private static readonly string GreenPrefix = "num_green_";
	private static readonly string YellowPrefix = "num_yellow_";
	private static readonly string PurplePrefix = "num_pupple_";

	public UISpriteLabel spriteLabel;
	private UnitHUD hud;
	private Transform tm;
	private bool isInit = false;

	private Vector3 position;
	private float currentLifeTime;

	static private bool direction = true;
	
	private static readonly string clipNameNormal = "EnemyHUDDamage_Show";
	private static readonly string clipNameBig = "EnemyHUDDamage_Show_Big";
	private static readonly string clipNameSmall = "EnemyHUDDamage_Show_Small";
	private string clipName = string.Empty;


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

		isInit = true;
	}
	
	private void Update()
	{
		// If the stored clip does not start playing, isPlaying is already false and the number is
		// despawned on the next frame.
		if( animation.isPlaying == false )
		{
			PoolManager.Pools["HUD"].Despawn( tm );
		}
	}

	/// <summary>
	/// An element other than the five handled here only logs an error and leaves the label's
	/// previous prefix in place.
	/// </summary>
	private void SetElemental( Elemental elemental )
	{
		if( elemental == Elemental.Red )
		{
			spriteLabel.prefix = RedPrefix;
		}
		else if( elemental == Elemental.Blue )
		{
			spriteLabel.prefix = BluePrefix;
		}
		else if( elemental == Elemental.Green )
		{
			spriteLabel.prefix = GreenPrefix;
		}
		else if( elemental == Elemental.Yellow )
		{
			spriteLabel.prefix = YellowPrefix;
		}
		else if( elemental == Elemental.Purple )
		{
			spriteLabel.prefix = PurplePrefix;
		}
		else
		{
			DebugEx.LogError( "unknown Elemental" );
		}
	}
	
	public void SetDamage( Elemental elemental, int damage, float r )
	{
		if( isInit == false )
		{
			Init();
		}

		SetElemental( elemental );
		spriteLabel.SetText( damage.ToString() );
		transform.localScale = new Vector3( 0.5f, 0.5f, 1 );

		// Ratio bands: r 1.2 selects the big clip, r 0.8 the small clip, and anything from 0.9 up
		// to 1.05 inclusive the normal clip.
		if( r > 1.05f )
		{
			clipName = clipNameBig;
		}
		else if( r < 0.9f )
		{
			clipName = clipNameSmall;
		}
		else
		{
			clipName = clipNameNormal;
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

		GetComponent<Animation>().Play( clipName );
	}

	private static bool GetDirection()
	{
		direction = !direction;
		return direction;
	}
}
