using UnityEngine;

public class GameStartScript : MonoBehaviour {
	public SenceManager SM;
	public tk2dSprite HelpTable;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Destroys any live tiles before the board scene reopens.
	/// </summary>
	void OnMouseDown()
	{



		if(FindObjectOfType<GameManager>()!=null)
		{
			FindObjectOfType<GameManager>().DestoryCube();
		}
		SM.ShowSence ("Main");
		HelpTable.gameObject.SetActive(false);

	}
}
