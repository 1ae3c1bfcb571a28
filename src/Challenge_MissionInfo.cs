/*
 * Plain data records for challenge missions, all deriving from Protocol. _ChallengeInfo holds a
 * key, current and previous leaderboard keys, start and end dates split into year, month and day
 * ints, and fifteen per-stage ints. _ChallengeMission holds a stage, a wave and score values, with
 * lists of best scores and of the _ChallengeCard entries used.
 */
using UnityEngine;
using System.Collections.Generic;

public class _ChallengeCard : Protocol
{
    public int	nIdx;
    public int	nPlayerCardInfoIdx;
    public int	nHP;
    public int	nSP;
}

public class _ChallengeMission : Protocol
{
	public string	szChallengeInfoKey	= string.Empty;
	public int		nStage;
	public int		nWave;
	public int		nBestScore;
    /// <summary>
    /// Both lists start empty rather than null, so code can add entries or count them without
    /// creating the list first.
    /// </summary>
    public List<int>    BestScores = new List<int>();
	public List<_ChallengeCard>		UsedCards = new List<_ChallengeCard>();
	
	public void	Set ()
	{
	}
}

public class _ChallengeInfo : Protocol
{
	public string	szKey;
	public string	szLeaderBoardKey;
	public string	szPrevLeaderBoardKey;
	public int	nStartYear;
	public int	nStartMonth;
	public int	nStartDay;
	public int	nEndYear;
	public int	nEndMonth;
	public int	nEndDay;
	
	public int	nStage01;
	public int	nStage02;
	public int	nStage03;
	public int	nStage04;
	public int	nStage05;
	public int	nStage06;
	public int	nStage07;
	public int	nStage08;
	public int	nStage09;
	public int	nStage10;
	public int	nStage11;
	public int	nStage12;
	public int	nStage13;
	public int	nStage14;
	public int	nStage15;
}
