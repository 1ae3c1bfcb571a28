/*
 * Tracks the bomb count and the weapon and cooldown multipliers for one scene, reached through a
 * static Instance that Awake sets and OnDestroy clears. Start calls Init, which refreshes the bomb
 * count, resets each multiplier to 1, then raises it when its item id is listed in
 * GlobalVariables.Instance.IngameItems. UseBomb and UpdateBombNum read counts from UserData and
 * push them to skillBtnUI.
 */
using UnityEngine;
using System;

public class ItemManager : MonoBehaviour
{
    public SkillBtnUI skillBtnUI;

    private static ItemManager instance = null;
    public static ItemManager Instance
    {
        get
        {
            return instance;
        }

        private set
        {

        }
    }

    private int sendedMsg;
    

#region Unity에서 기본으로 제공 하는 메서드 처리
    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }

    // Use this for initialization
    void Start()
    {
        Init();
    }

#endregion


    void Init()
    {
        UpdateBombNum();

        // Resetting first means a repeated Init drops old boosts; with a null item list all three
        // stay 1.
        MainWeaponPowerUp = 1f;
        SubWeaponPowerUp = 1f;
        CoolTimeReduce = 1f;

        if (GlobalVariables.Instance.IngameItems != null)
        {
            if (GlobalVariables.Instance.IngameItems.Contains((int)IngameItem.PowerUp))
            {
                MainWeaponPowerUp = 1.7f;
            }

            if (GlobalVariables.Instance.IngameItems.Contains((int)IngameItem.SecondaryPowerUp))
            {
                SubWeaponPowerUp = 1.7f;
            }

            if (GlobalVariables.Instance.IngameItems.Contains((int)IngameItem.ReduceCooltime))
            {
                CoolTimeReduce = 0.9f;
            }
        }
    }

#region Main
    /// <summary>
    /// 폭탄을 사용한다.
    /// </summary>
    /// <returns>사용 가능 여부</returns>
    public bool UseBomb()
    {
        // The count is refreshed even when this returns false, so the button always matches
        // UserData.
        bool bResult = UserData.Instance.UseItemBomb();
        UpdateBombNum();

        return bResult;
    }

    /// <summary>
    /// 폭탄 사용을 서버로 보낸다.
    /// </summary>
    /// <param name="idx">사용한 폭탄의 위치</param>
    public void SendUseBomb(int idx)
    {
    }

    public void UpdateBombNum()
    {
        BombNum = UserData.Instance.GetNumItemBomb();
        // skillBtnUI must be assigned before Start, since Init reaches this line.
        skillBtnUI.SetNum(BombNum);
    }

    #endregion

    #region Property
    /// <summary>
    /// 폭탄의 현재 수량
    /// </summary>
    public int BombNum
    {
        get;
        private set;
    }

    public float MainWeaponPowerUp = 1f;

    public float SubWeaponPowerUp = 1f;

    public float CoolTimeReduce = 1f;
    #endregion
}
