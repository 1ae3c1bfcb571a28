/*
 * Main hit box of a raid boss, holding a separate HP pool equal to HPRatio times the boss's MaxHP.
 * Hits count only while it is on, not a dummy and not broken. Init leaves it a dummy, so SetReal
 * must be called before damage lands; SetReal also shows and resets the raid HP bar. When its HP
 * runs out it zeroes the boss's CurHP and hides the bar.
 */
using UnityEngine;

public class EnemyBossCollider : MonoBehaviour {
    public EnemyBase boss;
    public bool IsOn { get; set; }
    public bool IsDummy { get; set; }

    private bool IsBreak { get; set; }
    private float CurHP { get; set; }
    private float MaxHP { get; set; }

    public Renderer[] ObjRenderers;
    public float HPRatio;

    private float shine;
    private float dotShineTime;

    public void Init(EnemyBase enemy) {        
        MaxHP = enemy.MaxHP * HPRatio;
        CurHP = MaxHP;

        IsOn = true;
        IsDummy = true;
        IsBreak = false;
    }
    public void SetDummy() {
        IsOn = true;
        IsDummy = true;
    }
    public void TurnOff() {
        IsOn = false;
    }
    public void SetReal() {
        IsOn = true;
        IsDummy = false;

        GameUI.Instance.RaidBossHPBar.gameObject.SetActive(true);
        GameUI.Instance.RaidBossHPBar.Init();
    }


    void Update() {
        if (shine > 0f) {
            // Shine fades at 12 per second, so a full flash of 1 lasts about 0.08 s. It is written
            // to every material of every renderer.
            shine -= Time.deltaTime * 12;
            if (shine < 0f) {
                shine = 0f;
            }
            for (int i = 0; i < ObjRenderers.Length; i++) {
                Renderer renderer = ObjRenderers[i];
                if (renderer != null) {
                    for (int j = 0; j < renderer.materials.Length; ++j) {
                        renderer.materials[j].SetFloat("_Shine", shine);
                    }
                }
            }
        }

        if (dotShineTime > 0f) {
            dotShineTime -= Time.deltaTime;
        }
    }

    public void Damaged(Elemental elemental, float damage, float ignoreDefense, float armorPen, bool isDot = false) {
        if (IsOn == false) {
            return;
        }
        if (IsDummy == true) {
            return;
        }
        if (IsBreak == true) {
            return;
        }

        //elemental은 무시.. 보스는 그런거 없음


        float defence = boss.defence;
        // Defence is subtracted as a flat amount and the result is floored at 1, so damage 30
        // against defence 50 still removes 1 HP.
        damage -= defence;
        if (damage < 1f) {
            damage = 1f;
        }
        CurHP -= damage;
        GameUI.Instance.RaidBossHPBar.SetHPBar(CurHP / MaxHP);

        if (isDot == false) {
            AudioManager.Instance.PlayEnemyHitClip();
        }

        // dotShineTime throttles the flash: after one flash, hits in the next 0.03 to 0.1 s do not
        // restart it, so rapid damage-over-time ticks don't keep the boss lit.
        if (dotShineTime <= 0f) {
            dotShineTime = Random.Range(0.03f, 0.1f);
            shine = 1f;
        }

        if (CurHP <= 0f) {
            Break();
        }
    }

    void Break() {
        IsBreak = true;
        boss.CurHP = 0f;
        GameUI.Instance.RaidBossHPBar.gameObject.SetActive(false);
    }

    protected virtual void OnTriggerEnter(Collider collider) {
        if (IsOn == false) {
            return;
        }

        if (boss.IsDead == true) {
            return;
        }

        if (collider.tag == "Bullet") {
            Bullet bullet = collider.GetComponent<Bullet>();
            bullet.HitEnemy(gameObject, boss.elemental, Damaged, true, false);
        }
    }
}
