/*
 * On tap, stops refilling, destroys every cube, and then either saves the layout and score if
 * moves remain or wipes the save, before showing the Title scene.
 */
using UnityEngine;

public class HomeScript : MonoBehaviour {
	public SenceManager SM;
	public AudioManager AM;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseDown()
	{
		AM.Play("Click");
		FindObjectOfType<GameManager>().IsStart=false;
		FindObjectOfType<GameManager> ().DestoryCube ();
		if(!FindObjectOfType<GameManager>().IsOver())
		{
			FindObjectOfType<GameManager>().Save();
		}
		else
		{
			FindObjectOfType<GameManager>().ClearInfo();
		}
		SM.ShowSence ("Title");
	}
}
