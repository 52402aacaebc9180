/*
 * Builds rank entries at Start, pairing rank numbers starting at 1 with GameConstants titles and
 * RankIcons sprites, then looks them up by rank number.
 */
using UnityEngine;
public class PlayerRankController : MonoBehaviour {

	RankData[] rankData;
	public Sprite[] RankIcons;
	public int TotalRankCount = 16;

	// Use this for initialization
	void Start () 
	{
		rankData = new RankData[TotalRankCount];
		initializeRanks();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void initializeRanks()
	{
		for(int loopCount = 0; loopCount<TotalRankCount; loopCount++)
		{
			rankData[loopCount] = new RankData(loopCount+1,GameConstants.RankTitles[loopCount],RankIcons[loopCount]);
		}
	}
	public RankData getPlayerRankInfo(int id)
	{
		// Ids start at 1, so id 1 gives index 0; id 0 or ids above TotalRankCount fall outside the
		// array.
		return rankData[id-1];
	}
}
