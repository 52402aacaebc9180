/*
 * Holds a rank's id, title and symbol, all set by its constructor.
 */
using UnityEngine;

public class RankData {
	public int id;
	public string RankTitle;
	public Sprite RankSymbol;

	public RankData (int id, string title, Sprite symbol) {
		this.id = id;
		RankTitle = title;
		RankSymbol = symbol;
	}
}
