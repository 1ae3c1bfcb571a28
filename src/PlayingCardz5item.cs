/*
 * Groups up to five card items into one row of the card list. Init spawns them from the owning
 * PlayingCardListUI2's pool, initializes each with its key, card data and exp, parents them under
 * this row and spaces them across it. GetPlayingCardItem reads one slot by column, and Reset
 * returns the slots' items to the same pool. Reset relies on the list stored by Init, so before
 * Init it only clears the slots.
 */
using UnityEngine;

public class PlayingCardz5Item : MonoBehaviour {
    public const int numCardInRow = 5;
    const float sizeCardX = 128f;
    const float sizeCardY = 190f;
    PlayingCardItem[] playingCardItem = new PlayingCardItem[numCardInRow];
    PlayingCardListUI2 cardList;

    void Awake()
    {
        for (int i = 0; i < numCardInRow; ++i)
            playingCardItem[i] = null;
    }

    void Start()
    {

    }
	
    void Update () {
	
    }

    /// <summary>
    /// Despawns each filled slot back to the list's pool and clears every slot, so
    /// GetPlayingCardItem returns null afterwards.
    /// </summary>
    public void Reset() {
        for (int i = 0; i < numCardInRow; ++i) {
            if (playingCardItem[i] != null && cardList != null)
                cardList.pool.Despawn(playingCardItem[i].transform);
            playingCardItem[i] = null;
        }
    }

	public void Init(PlayingCardListUI2 playingCardList2, int numCardz, int[] key, PlayingCardInfozData[] cardData, int[] exp)
    {
        if (playingCardList2 == null)
            return;

        if (numCardz <= 0)
            return;
        cardList = playingCardList2;

        // The count is capped at five and at the shortest input array; for example numCardz 8 with
        // key length 6 and cardData length 4 fills 4 slots, and every array must be non-null.
        numCardz = Mathf.Min(numCardInRow, Mathf.Min(numCardz, Mathf.Min(key.Length, Mathf.Min(cardData.Length, exp.Length))));

        for (int i = 0; i < numCardz; ++i)
        {
            Transform p2Pool = playingCardList2.pool.Spawn(playingCardList2.PlayingCardItemPrefab);
            p2Pool.localScale = Vector3.one;
            PlayingCardz5Item p2 = p2Pool.GetComponent<PlayingCardz5Item>();

            playingCardItem[i] = p2Pool.GetComponent<PlayingCardItem>();

            if (playingCardItem[i] != null)
            {
                playingCardItem[i].Init(key[i], cardData[i], exp[i]);
                playingCardItem[i].transform.parent = this.transform;
                // Cards sit 128 units apart and centre on slot 2: i = 0 gives x = -256, i = 2
                // gives 0, i = 4 gives 256.
                playingCardItem[i].transform.localPosition = new Vector3(sizeCardX * (i-2), 0f, 0f);
            }
        }
    }

    /// <summary>
    /// An index outside 0 to 4 returns null instead of throwing, as does an empty slot.
    /// </summary>
    public PlayingCardItem GetPlayingCardItem(int idx) {
        if (idx < 0 || idx >= numCardInRow)
            return null;
        return playingCardItem[idx];
    }
}
