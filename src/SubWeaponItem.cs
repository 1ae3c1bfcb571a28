using UnityEngine;
 
/// <summary>
/// 서브웨폰 아이템
/// </summary>
public class SubWeaponItem : Item {
	private				SubWeapon		subWeapon;		// 서브 웨폰 종류
	private				int				level;			// 서브 웨폰 레벨
	private				int				selectedPlaneIdx = -1;

	public				GameObject[]	SubWeaponObjs;
	public				GameObject[]	levels;
 
	public		override void Init(Vector3 position, Vector3 velOffset)
	{
		base.Init(position, velOffset);

		// 서브 웨폰 종류
		subWeapon = (SubWeapon)Player.Instance.playerPlane.PlaneData.SubWeapon; 
		// Remembered so that Update can despawn this item once the player switches planes.
		selectedPlaneIdx = PlayerPlanes.Instance.SelectedPlaneIdx;

		// 서브 웨폰 레벨
		int playerLuck = Player.Instance.playerPlane.PlaneData.Luck;
		SetLevel(LevelFromLuck(playerLuck));

		// 서브 웨폰 아이템에 표시
		for(int i=0; i < SubWeaponObjs.Length; i++) {
			if (i == (int)subWeapon){
				SubWeaponObjs[i].SetActive(true);
			}
			else {
				SubWeaponObjs[i].SetActive(false);
			}
		}
	}
	// 운에 따른 레벨 결정
	private				int				LevelFromLuck(int luck)
	{
		int level = luck / 10 + 1;
		// Random.Range(0, 9) yields 0 to 8, so a remainder of 9 always adds a level. Example: luck
		// 27 gives level 3, which becomes 4 when the roll is under 7 (7 in 9).
		if ( luck % 10 > Random.Range(0, 9) ) { level++; }
		
		return level;
	}
	private				void			SetLevel(int level)
	{
		this.level = level;
		// 서브 웨폰 아이템에 표시
		for(int i=0; i < levels.Length; i++) {
			// Only the level-1 entry is shown. A level above levels.Length shows no entry.
			if (i == level-1){
				levels[i].SetActive(true);
			}
			else {
				levels[i].SetActive(false);
			}
		}
	}
	protected	override void Update()
	{
		base.Update();

		// 비행기가 바꼈으면 사라짐
		if ( selectedPlaneIdx != PlayerPlanes.Instance.SelectedPlaneIdx ) {
			velocity.Set(0, 0, 0);
			// Despawned through the pool instead of destroyed, so the item can be reused.
			PoolManager.Pools[ReadOnlyValues.ITEM_POOL_NAME].Despawn(tm);
		}
	}
	protected override	void	Absorb()
	{
		Player.Instance.GetSubWeapon(level);
		velocity.Set(0, 0, 0);
	}
}
