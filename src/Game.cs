/*
 * Ends a round: a win adds Track.cur_prize to the saved Balance, then shows a result label that
 * stays up, since -1 never expires.
 */
using UnityEngine;

public class Game : MonoBehaviour
{
	public void Complete(bool win, int stars)
	{
		if (win)
			PlayerPrefs.SetInt("Balance", PlayerPrefs.GetInt("Balance") + Track.cur_prize);
		GetComponent<ShowLabel>().Show(win ? "You win! Stars: " + stars : "You lose", -1);
	}
}
