using UnityEngine;

public class MusicScript : MonoBehaviour {

	public AudioManager AM;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Toggles the music and passes its own sprite so the icon can change.
	/// </summary>
	void OnMouseDown()
	{
		AM.Musicoff (GetComponent<tk2dSprite>());
	}
}
