using UnityEngine;

public class GameStartButten : MonoBehaviour {
	public SenceManager SM;
	public AudioManager AM;

	public GameObject  NewPlayGft;

	Color32 Off = new Color32(151,19,58,200);
	Color32 On = new Color32(233,64,93,200);
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseDown()
	{
		iTween.Stop (NewPlayGft);
		FindObjectOfType<PayManager>().ClosePayPlane();
		AM.Play("Click");

	}

	/// <summary>
	/// The scene switch waits for release; the press only stops effects and plays the click.
	/// </summary>
	void OnMouseUp()
	{
		SM.ShowSence ("Main");
	}
}
