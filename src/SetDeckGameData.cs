using System.Collections.Generic;

/// <summary>
/// 세트덱 게임데이터
/// </summary>
public class SetDeckGameData
{
    /// <summary>
    /// Skills built from the table rows, keyed by each row's nSkillIdx. __numSetDeckSkill counts
    /// only the keys whose first row was accepted.
    /// </summary>
    private SetDeckInfoz __infoz;
    private int __numSetDeckSkill;
    private Dictionary<int, SetDeckSkill> __setDeckSkill;

    /// <summary>
    /// 디폴트 생성자
    /// </summary>
    public SetDeckGameData() { }

    /// <summary>
    /// 생성자
    /// </summary>
    /// <param name="infoz">세트덱 인포즈</param>
    public SetDeckGameData(SetDeckInfoz infoz)
    {
        __infoz = infoz;
        BuildSetDeck();
    }

    /// <summary>
    /// 세트덱이 적용되는 데이터의 개수를 조회함
    /// </summary>
    public int NumSetDeckItem { get { return __numSetDeckSkill; } }

    public int Size {
        get { return __numSetDeckSkill; }
    }

    /// <summary>
    /// 세트덱이 적용되는 데이터의 정보를 조회함
    /// </summary>
    /// <param name="idx">세트덱 스킬의 인덱스</param>
    /// <returns>세트 스킬</returns>
    public SetDeckSkill GetSetDeckSkill(int idx)
    {
        // Valid indexes run from 1 to the count, because the count is used as if skill indexes
        // were 1-based. A key outside that range returns null, even when it exists in the
        // dictionary.
        if ((idx < 1) || (idx > __numSetDeckSkill)) {
            return null;
        }

        return __setDeckSkill[idx];
    }

    /// <summary>
    /// 세트덱을 구성함
    /// </summary>
    public void BuildSetDeck()
    {
        // Rebuilding starts from an empty dictionary and a count of zero.
        __numSetDeckSkill = 0;
        __setDeckSkill = null;
        __setDeckSkill = new Dictionary<int, SetDeckSkill>();

        // The loop starts at 1, so row 0 of the table never becomes a set deck.
        for (int i = 1; i < __infoz.dataArray.Length; i++) {
            // 이미 구성된 같은 세트덱이 있는 경우
            // 세트덱을 합성해야 함
            if (__setDeckSkill.ContainsKey(__infoz.dataArray[i].nSkillIdx)) {
                // Rows that share an nSkillIdx become further effects of the same skill. Each such
                // row must list the same card set as the first row.
                SetDeckSkill setDeckSkill = __setDeckSkill[__infoz.dataArray[i].nSkillIdx];
                if (setDeckSkill != null) {
                    if (__setDeckSkill[__infoz.dataArray[i].nSkillIdx].AddSetDeckInfozData(__infoz.dataArray[i]) == false) {
                        DebugEx.LogError("Error: Building SetDeckInfoz: effect merging.");
                    }
                }
                else {
                    DebugEx.LogError("Error: Building SetDeckInfoz: cannot find merged effect.");
                }
            }
            // 같은 세트덱이 없는 경우
            else {
                SetDeckSkill setDeckSkill = new SetDeckSkill();
                // The entry is added before the first row is validated. A rejected first row
                // therefore leaves an empty skill in the dictionary that the count does not
                // include.
                __setDeckSkill.Add(__infoz.dataArray[i].nSkillIdx, setDeckSkill);
                if (setDeckSkill.AddSetDeckInfozData(__infoz.dataArray[i]) == false) {
                    DebugEx.LogError("Error: Building SetDeckInfoz: new effect.");
                }
                else {
                    __numSetDeckSkill ++;
                }
            }
        }
    }
    
    /// <summary>
    /// 현재 카드덱 구성에서 매칭된 세트덱 스킬 인덱스를 반환함
    /// </summary>
    /// <param name="cardIdxs">카드덱 구성</param>
    /// <returns>매칭된 스킬 인덱스</returns>
    public int[] GetMatchedSkillIdxs(int[] cardIdxs)
    {
        // Every skill whose cards all appear in the deck is returned, so one deck can match
        // several skills.
        List<int> result = new List<int>();

        foreach (KeyValuePair<int, SetDeckSkill> setDeckEffect in __setDeckSkill) {
            if (setDeckEffect.Value != null) {
                // cardIdxs must hold at least five entries, otherwise an index exception is
                // thrown. Slots with values below 0 count as empty.
                if (setDeckEffect.Value.IsMatched(cardIdxs[0], cardIdxs[1], cardIdxs[2], cardIdxs[3], cardIdxs[4])) {
                    result.Add(setDeckEffect.Value.SkillIdx);
                }
            }
        }

        return result.ToArray();
    }
    
    /// <summary>
    /// 스킬에 대한 세트덱을 관리함
    /// </summary>
    public class SetDeckSkill
    {
        /// <summary>
        /// The number of distinct card kinds taken from the first row. Duplicate entries and
        /// entries of -1 are left out.
        /// </summary>
        private int __numCardKind = 0;                          ///< 세트덱을 이루는 카드 종류 개수
        private int __numSetDeckEffect = 0;                     ///< 세트덱을 구성하는 항목 개수
        /// <summary>
        /// Holds the distinct kinds in the first __numCardKind slots. Every later slot is -1.
        /// </summary>
        private int[] __cardIdx = new int[GlobalVariables.CardCountInDeck];               ///< 세트덱을 이루는 카드 종류
        private SetDeckInfozData[] __setDeckInfozData = new SetDeckInfozData[GlobalVariables.MaxSetDeckEffect];   ///< 세트덱 정보
        private bool[] usedMatching = new bool[GlobalVariables.CardCountInDeck];

        /// <summary>
        /// 생성자
        /// </summary>
        public SetDeckSkill() { }
    
        /// <summary>
        /// 카드 종류 개수를 조회함
        /// </summary>
        public int NumCardKind { get { return __numCardKind; } }

        /// <summary>
        /// 카드 종류를 조회함
        /// </summary>
        /// <param name="i">카드 인덱스</param>
        /// <returns>카드 인덱스</returns>
        public int GetCardIdx(int i)
        {
            // Returns -1 both for an index out of range and for an unused slot.
            if ((i < 0) || (i >= GlobalVariables.CardCountInDeck)) {
                return -1;
            }

            return __cardIdx[i];
        }

        /// <summary>
        /// 세트덱 발동 항목 개수를 조회함
        /// </summary>
        public int NumSetDeckEffect { get { return __numSetDeckEffect; } }

        /// <summary>
        /// 세트덱 스킬 인덱스를 조회함
        /// </summary>
        public int SkillIdx { 
            get {
                // Every value in this skill comes from its first row. -1 means no row has been
                // added yet.
                if (__setDeckInfozData[0] == null) {
                    return -1;
                }

                return __setDeckInfozData[0].nSkillIdx;
            } 
        }

        /// <summary>
        /// 세트덱 전사 클래스를 조회함
        /// </summary>
        public int Class { 
            get {
                if (__setDeckInfozData[0] == null) {
                    return -1;
                }

                return __setDeckInfozData[0].nClass;
            } 
        }

        /// <summary>
        /// 세트덱 명칭을 조회함
        /// </summary>
        /// <returns>세트덱 명칭</returns>
        public string GetNameString()
        {
            return LanguageData.SetDeckNameString(SkillIdx);
        }
        
        /// <summary>
        /// 세트덱 설명을 조회함
        /// </summary>
        /// <returns>세트덱 설명</returns>
        public string GetDescString()
        {
            string result = string.Empty;
            
            // Produces one formatted part per effect, separated by ", ". Each type string gets
            // nVar1 and nVar2 as {0} and {1}.
            for (int i = 0; i < __numSetDeckEffect; i ++) {
                if (__setDeckInfozData[i] == null) {
                    continue;
                }
                
                if (i > 0) {
                    result += ", ";
                }

                result += string.Format(LanguageData.SetDeckTypeString(__setDeckInfozData[i].nType), __setDeckInfozData[i].nVar1, __setDeckInfozData[i].nVar2);
            }
            
            return result;
        }

        /// <summary>
        /// 세트덱 발동 정보를 조회함
        /// </summary>
        /// <param name="idx">세트덱 인덱스</param>
        /// <returns>세트덱 발동 인포즈</returns>
        public SetDeckInfozData GetSetDeckInfozData(int idx)
        {
            // The bound is the array capacity, not __numSetDeckEffect, so slots that were never
            // filled come back as null.
            if ((idx < 0) || (idx >= __setDeckInfozData.Length)) {
                return null;
            }

            return __setDeckInfozData[idx];
        }

        /// <summary>
        /// 세트덱 발동 항목을 추가함
        /// </summary>
        /// <param name="setDeckInfozData">세트덱 발동 인포즈</param>
        /// <returns>세트덱 발동 항목</returns>
        public bool AddSetDeckInfozData(SetDeckInfozData setDeckInfozData)
        {
            // Rejects the row when it is null or when MaxSetDeckEffect rows are already stored.
            if ((setDeckInfozData == null) || (__numSetDeckEffect >= GlobalVariables.MaxSetDeckEffect)) {
                return false;
            }

            // 이미 생성된 항목이 있는 경우
            if (__numSetDeckEffect > 0) {
                // 추가하려는 세트덱 항목과 기존 카드 종류가 일치하지 않으면 글로벌 코드 무결점 위배 비정상 상황임
                if (IsAbsoluteMathched(setDeckInfozData.nPlayingCardIdx0, setDeckInfozData.nPlayingCardIdx1, 
                                        setDeckInfozData.nPlayingCardIdx2, setDeckInfozData.nPlayingCardIdx3, setDeckInfozData.nPlayingCardIdx4) == false) {
                    return false;
                }

                __setDeckInfozData[__numSetDeckEffect] = new SetDeckInfozData();
                __setDeckInfozData[__numSetDeckEffect] = setDeckInfozData;
                __numSetDeckEffect ++;
            }
            // 기존에 생성된 항목이 없는 경우
            else {
                // The first row decides the card kinds. Every slot is cleared to -1 first so that
                // stale kinds cannot count in IsMatched.
                for (int i = 0; i < GlobalVariables.CardCountInDeck; i ++) {
                    __cardIdx[i] = -1;
                }

                __setDeckInfozData[0] = new SetDeckInfozData();
                __setDeckInfozData[0] = setDeckInfozData;
                __numSetDeckEffect = 1;
                __numCardKind = 0;

                // Each card is kept only if it is at least 0 and differs from every earlier slot.
                // For example, cards 5,5,7,-1,7 give the kinds {5,7}, with __numCardKind set to 2.
                if (setDeckInfozData.nPlayingCardIdx0 > -1) {
                    __cardIdx[__numCardKind ++] = setDeckInfozData.nPlayingCardIdx0;
                }
                if ((setDeckInfozData.nPlayingCardIdx1 > -1) && (setDeckInfozData.nPlayingCardIdx1 != setDeckInfozData.nPlayingCardIdx0)) {
                    __cardIdx[__numCardKind ++] = setDeckInfozData.nPlayingCardIdx1;
                }
                if ((setDeckInfozData.nPlayingCardIdx2 > -1) && (setDeckInfozData.nPlayingCardIdx2 != setDeckInfozData.nPlayingCardIdx0) && (setDeckInfozData.nPlayingCardIdx2 != setDeckInfozData.nPlayingCardIdx1)) {
                    __cardIdx[__numCardKind ++] = setDeckInfozData.nPlayingCardIdx2;
                }
                if ((setDeckInfozData.nPlayingCardIdx3 > -1) && (setDeckInfozData.nPlayingCardIdx3 != setDeckInfozData.nPlayingCardIdx0) && (setDeckInfozData.nPlayingCardIdx3 != setDeckInfozData.nPlayingCardIdx1) && (setDeckInfozData.nPlayingCardIdx3 != setDeckInfozData.nPlayingCardIdx2)) {
                    __cardIdx[__numCardKind ++] = setDeckInfozData.nPlayingCardIdx3;
                }
                if ((setDeckInfozData.nPlayingCardIdx4 > -1) && (setDeckInfozData.nPlayingCardIdx4 != setDeckInfozData.nPlayingCardIdx0) && (setDeckInfozData.nPlayingCardIdx4 != setDeckInfozData.nPlayingCardIdx1) && (setDeckInfozData.nPlayingCardIdx4 != setDeckInfozData.nPlayingCardIdx2) && (setDeckInfozData.nPlayingCardIdx4 != setDeckInfozData.nPlayingCardIdx3)) {
                    __cardIdx[__numCardKind ++] = setDeckInfozData.nPlayingCardIdx4;
                }
            }

            return true;
        }

        /// <summary>
        /// 세트덱 효과가 카드 세트와 일치하는지 확인함
        /// <para>다른 카드가 더 있는 것까지는 판별 가능함</para>
        /// <para>부족한 경우는 판별 불가능</para>
        /// </summary>
        /// <returns>일치 여부</returns>
        public bool IsMatched(int cardIdx0, int cardIdx1, int cardIdx2, int cardIdx3, int cardIdx4)
        {
            // Each required kind counts at most once, because of the else-if chain. A deck holding
            // extra cards still matches.
            int countPassCards = 0;        // 일치하는 카드 개수

            for (int i = 0; i < GlobalVariables.CardCountInDeck; i ++) {
                if (__cardIdx[i] > -1) {
                    if ((cardIdx0 == __cardIdx[i]) && (cardIdx0 > -1)) {
                        countPassCards ++;
                    }
                    else if ((cardIdx1 == __cardIdx[i]) && (cardIdx1 > -1)) {
                        countPassCards ++;
                    }
                    else if ((cardIdx2 == __cardIdx[i]) && (cardIdx2 > -1)) {
                        countPassCards ++;
                    }
                    else if ((cardIdx3 == __cardIdx[i]) && (cardIdx3 > -1)) {
                        countPassCards ++;
                    }
                    else if ((cardIdx4 == __cardIdx[i]) && (cardIdx4 > -1)) {
                        countPassCards ++;
                    }
                }
            }

            
            // A match means every required kind was found. With no kinds at all, 0 == 0 and any
            // deck matches.
            if (countPassCards == __numCardKind) {
                return true;
            }
            else {
                return false;
            }
        }

        /// <summary>
        /// 세트덱 효과가 카드 세트와 절대적으로 일치하는지 확인함
        /// <para>다른 카드가 더 있는 것까지는 판별하지 않음</para>
        /// <para>부족한 경우는 판별 불가능</para>
        /// </summary>
        /// <returns>일치 여부</returns>
        public bool IsAbsoluteMathched(int cardIdx0, int cardIdx1, int cardIdx2, int cardIdx3, int cardIdx4)
        {
            // The number of distinct non-negative inputs must equal the number of kinds, and every
            // kind must be present. Duplicate inputs such as 5,5 against the kinds {5,7} count once
            // and fail the count check.
            int countCards = 0;        // 유효한 카드 개수

            // 먼저 패스했나 확인
            if (__setDeckInfozData[0] == null) {
                return false;
            }
            
            if (cardIdx0 > -1) {
                countCards ++;
            }
            if ((cardIdx1 > -1) && (cardIdx1 != cardIdx0)) {
                countCards ++;
            }
            if ((cardIdx2 > -1) && (cardIdx2 != cardIdx0) && (cardIdx2 != cardIdx1)) {
                countCards ++;
            }
            if ((cardIdx3 > -1) && (cardIdx3 != cardIdx0) && (cardIdx3 != cardIdx1) && (cardIdx3 != cardIdx2)) {
                countCards ++;
            }
            if ((cardIdx4 > -1) && (cardIdx4 != cardIdx0) && (cardIdx4 != cardIdx1) && (cardIdx4 != cardIdx2) && (cardIdx4 != cardIdx3)) {
                countCards ++;
            }
            
            if (countCards != __numCardKind) {
                return false;
            }

            if (IsMatched(cardIdx0, cardIdx1, cardIdx2, cardIdx3, cardIdx4) == false) {
                return false;
            }

            return true;
        }
    }
}
