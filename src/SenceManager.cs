using UnityEngine;

/// <summary>
/// Holds the three screens. Title and Main replace each other, and showing one that is up already
/// enables it again (GameManager.OnEnable builds the next board). Ending is an overlay in front of
/// the board, so Main stays up beneath it.
/// </summary>
public class SenceManager : MonoBehaviour {
	public GameObject Title;
	public GameObject Main;
	public GameObject Ending;

	/// <summary>
	/// The finished game's score, shown and recorded by EndingManager; taken from the board's Score
	/// text, since GameManager.Over has already set the saved score to 0.
	/// </summary>
	public int Score;

	public void ShowSence(string name)
	{
		if (name == "Ending") {
			Score = int.Parse (Main.GetComponent<GameManager> ().Score.text);
			Ending.SetActive (true);
			return;
		}
		Title.SetActive (false);
		Main.SetActive (false);
		Ending.SetActive (false);
		if (name == "Title") {
			Title.SetActive (true);
		} else {
			Main.SetActive (true);
		}
	}
}
