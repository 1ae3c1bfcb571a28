/*
 * Destructible boss part with its own HP pool, set to HPRatio times the boss's MaxHP, plus a
 * floating HP bar and a timed list of shots. After EnemyBossPattern calls Init the part is off and
 * ignores bullets. TurnOn enables it, spawns its HUD and plays the on animation. Each ShootBullet
 * restarts the shot list, which UpdatePattern then fires entry by entry as the delays pass. Damage
 * lowers HP after defence and element factors. At zero, Break swaps materials, toggles objects,
 * plays effects and the boss animation, removes the HUD and shakes the camera.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One timed shot: Launcher fires it Delay seconds after ShootBullet, and Index picks the bullet
/// pattern or the laser. laserDuration is used only for lasers.
/// </summary>
[System.Serializable]
public class BossBulletPatternData
{
    public EnemyBossBulletLauncher Launcher;
    public BossBulletPatternType type;
    public int Index;
    public float Delay;
    public float laserDuration;
}

public class EnemyBossPart : MonoBehaviour {
    public EnemyBase boss;

    public Transform HUD;
    private UnitHUD unitHud;
    private UISlider barHP;

    public float HPRatio;

    public Renderer ObjRenderer;
    public Material NormalMaterial;

    public Material BreakMaterial;

    public Renderer[] ObjRenderers;
    public Material[] NormalMaterials;

    public Material[] BreakMaterials;

    public GameObject[] BreakObjs;

    public GameObject[] BreakDisappearObjs;

    public Transform BreakEffect;

    public string BreakAnimName;

    public List<BossBulletPatternData> Bullets;

    //Animation
    public Animation ShootAnimObj;
    public string ShootAnimName;
    public Animation PartOnAnimObj;
    public string PartOnAnimName;
    public Animation PartBreakAnimObj;
    public string PartBreakAnimName;

    public bool IsOn { get; private set; }
    public bool IsBreak { get; private set; }

    public float CurHP { get; private set; }
    public float MaxHP { get; private set; }

    private float shine;


    public void Init(EnemyBase enemy) {
        MaxHP = enemy.MaxHP * HPRatio;
        CurHP = enemy.MaxHP * HPRatio;

        IsOn = false;
        IsBreak = false;

        
        if(ObjRenderer != null && NormalMaterial != null) {
            ObjRenderer.material = NormalMaterial;
        }

        // Renderers and materials pair by index, up to the shorter of the two arrays.
        for (int i = 0; i < Mathf.Min(ObjRenderers.Length, NormalMaterials.Length); ++i) {
            ObjRenderers[i].material = NormalMaterials[i];
        }


        for (int i = 0; i < BreakObjs.Length; i++) {
            BreakObjs[i].SetActive(false);
        }
        for (int i = 0; i < BreakDisappearObjs.Length; i++) {
            BreakDisappearObjs[i].SetActive(true); 
        }

        // Sorting by Delay lets UpdatePattern stop at the first entry that is not yet due.
        Bullets.Sort((a, b) => a.Delay < b.Delay ? -1 : 1);

        //init
        bulletTime = 0;
        // -1 means the shot list is idle until ShootBullet starts it.
        bulletIdx = -1;

        shine = 0;
    }

    private void InitHUD()
    {
        // Without a collider there are no bounds to size the bar from, so no HUD is made.
        if (collider == null)
        {
            return;
        }

        if (HUD == null)
        {
            var obj = new GameObject("HUD");
            HUD = obj.transform;
            HUD.parent = transform;

            // A generated HUD sits just past the collider's lower z edge. Its width scale is three
            // times the bounds width, clamped to 0.7..2, so bounds 0.5 wide give 1.5 and bounds
            // 0.1 wide give 0.7.
            float yPos = -collider.bounds.size.z / 2f - 0.05f;
            float s = Mathf.Clamp(collider.bounds.size.x * 3, 0.7f, 2f);
            HUD.localPosition = new Vector3(0, 0, yPos);
            HUD.localScale = new Vector3(s, 0.8f, 1);
        }

        Transform hudTransform = null;
        if (PoolManager.Pools.ContainsKey("HUD"))
        {
            hudTransform = PoolManager.Pools["HUD"].Spawn(GlobalVariables.Instance.EnemyHUD());
        }
        if (hudTransform != null)
        {
            float hudScaleX = HUD.transform.localScale.x;
            float hudScaleY = HUD.transform.localScale.y;

            hudTransform.position = new Vector3(100, 0, 0);
            // Both axes use the y scale, and the extra width is applied through SetWidth instead;
            // for example, scales 1.5 and 0.8 give (int)187.5 = 187.
            hudTransform.localScale = new Vector3(hudScaleY, hudScaleY, 1);

            unitHud = hudTransform.GetComponent<UnitHUD>();
            unitHud.target = transform;
            unitHud.offset = HUD.transform.localPosition;

            barHP = unitHud.GetComponent<UISlider>();
            barHP.value = 1;

            EnemyHpBar hPBar = unitHud.GetComponent<EnemyHpBar>();
            hPBar.SetWidth((int)((hudScaleX / hudScaleY) * 100));
            hPBar.SetElemental(boss.elemental);

            hudTransform.gameObject.SetActive(true);
        }
    }
    private void DespawnHUD()
    {
        if (unitHud != null)
        {
            // The HUD is detached from this part before it goes back to the pool.
            unitHud.target = null;
            barHP = null;
            PoolManager.Pools["HUD"].Despawn(unitHud.transform);
            unitHud = null;
        }
    }

    public void TurnOn() {
        IsOn = true;
        InitHUD();
        PartOnAnimPlay();
    }

    void Update() {
        if (shine > 0) {
            shine -= Time.deltaTime * 12;
            if (shine < 0) {
                shine = 0;
            }
            if(ObjRenderer != null) {
                ObjRenderer.material.SetFloat("_Shine", shine);
            }

            // Entries of ObjRenderers must be non-null, because they are not checked here.
            for(int i=0; i<ObjRenderers.Length; ++i) {
                ObjRenderers[i].material.SetFloat("_Shine", shine);
            }
        }

        if (dotShineTime > 0)
        {
            dotShineTime -= Time.deltaTime;
        }
    }

    float bulletTime;
    int bulletIdx = -1;
    public void UpdatePattern(float dt)
    {        
        if (bulletIdx >= 0 && bulletIdx < Bullets.Count)
        {
            bulletTime += dt;
            // Every entry whose delay has passed fires in the same frame, in sorted order. With
            // delays 0, 0.5 and 0.5 and 0.6 s elapsed, all three fire at once. When the index
            // reaches Count the list stops until the next ShootBullet. Entries of any other type
            // are skipped but still consumed.
            while (bulletIdx < Bullets.Count)
            {
                if (Bullets[bulletIdx].Delay <= bulletTime)
                {
                    if (Bullets[bulletIdx].type == BossBulletPatternType.Bullet)
                    {
                        Bullets[bulletIdx].Launcher.ShootBullet(Bullets[bulletIdx].Index);
                    }
                    else if (Bullets[bulletIdx].type == BossBulletPatternType.Laser)
                    {
                        Bullets[bulletIdx].Launcher.ShootLaser(Bullets[bulletIdx].Index, Bullets[bulletIdx].laserDuration);
                    }
                }
                else
                {
                    break;
                }

                bulletIdx += 1;
            }
        }
    }

    public void ShootBullet()
    {
        if (IsOn == false || IsBreak) {
            return;
        }

        // A new ShootBullet restarts the list from the first entry, even if the previous run was
        // unfinished.
        bulletIdx = 0;
        bulletTime = 0;

        if (ShootAnimObj != null)
        {
            if (ShootAnimObj.isPlaying)
            {
                ShootAnimObj.Stop();
            }

            if (string.IsNullOrEmpty(ShootAnimName))
            {
                ShootAnimObj.Play();
            }
            else
            {
                ShootAnimObj.Play(ShootAnimName);
            }
        }
    }

    private void PartOnAnimPlay()
    {
        if (PartOnAnimObj != null)
        {
            if (PartOnAnimObj.isPlaying)
            {
                PartOnAnimObj.Stop();
            }

            if (string.IsNullOrEmpty(PartOnAnimName))
            {
                PartOnAnimObj.Play();
            }
            else
            {
                PartOnAnimObj.Play(PartOnAnimName);
            }
        }
    }

    private void PartBreakAnimPlay()
    {
        if (PartBreakAnimObj != null)
        {
            if (PartBreakAnimObj.isPlaying)
            {
                PartBreakAnimObj.Stop();
            }

            if (string.IsNullOrEmpty(PartBreakAnimName))
            {
                PartBreakAnimObj.Play();
            }
            else
            {
                PartBreakAnimObj.Play(PartBreakAnimName);
            }
        }
    }
    
    void OnTriggerEnter(Collider collider) {
        if (IsBreak) {
            return;
        }

        if (IsOn == false) {
            return;
        }

        // Hits reach Damaged through the bullet's HitEnemy callback.
        if(collider.tag == "Bullet") {
            Bullet bullet = collider.GetComponent<Bullet>();
            bullet.HitEnemy(gameObject, boss.elemental, Damaged, true, true);
        }
    }

    /// <summary>
    /// Time left before another hit may restart the flash.
    /// </summary>
    float dotShineTime;

    public void Damaged(Elemental elemental, float damage, float ignoreDefense, float armorPen, bool isDot = false) {
        if (IsBreak) {
            return;
        }

        float defence = boss.defence * boss.hpFactor;
        // ignoreDefense removes that fraction of defence. Damage 100, defence 40, hpFactor 1 and
        // ignoreDefense 0.25 give 100 - 30 = 70 before the element factor.
        damage -= (1f - ignoreDefense) * defence;

        damage *= ElementalRatios.GetDamageFactor(elemental, boss.elemental);

        // Every hit removes at least 1 HP.
        if (damage < 1) {
            damage = 1;
        }
        CurHP -= damage;

        if (isDot == false) {
            AudioManager.Instance.PlayEnemyHitClip();
        }

        if(barHP != null)
        {
            barHP.value = CurHP / MaxHP;
        }
                
        if (dotShineTime <= 0) {
            dotShineTime = Random.Range(0.03f, 0.1f);

            shine = 1f;
        }

        // Break runs once, because later calls return early on IsBreak.
        if (CurHP <= 0) {
            Break();
        }
    }

    void Break() {
        IsBreak = true;

        PartBreakAnimPlay();

        if (ObjRenderer != null) {
            if (BreakMaterial != null) {
                ObjRenderer.material = BreakMaterial;
            }

            // Shine is cleared on the new material so the broken look is not left flashing.
            ObjRenderer.material.SetFloat("_Shine", 0f);
        }

        for (int i = 0; i < ObjRenderers.Length; ++i) {
            // Renderers without a matching break material keep their material but still have their
            // shine cleared.
            if (i < BreakMaterials.Length) {
                ObjRenderers[i].material = BreakMaterials[i];
            }

            ObjRenderers[i].material.SetFloat("_Shine", 0f);
        }

        for (int i = 0; i < BreakObjs.Length; i++) {
            BreakObjs[i].SetActive(true);
        }
        for (int i = 0; i < BreakDisappearObjs.Length; i++) {
            BreakDisappearObjs[i].SetActive(false);
        }

        if(BreakEffect != null) {
            GlobalVariables.SpawnEffect(BreakEffect, transform.position);
        }

        if(!string.IsNullOrEmpty(BreakAnimName)) {
            boss.animation.Play(BreakAnimName);
        }

        DespawnHUD();
        GlobalVariables.ShakeCamera();
    }
}
