/*
 * Runs the end screen: each time the object is enabled, the title slides in from the right, and
 * after a 0.5 s delay the best-tile frame grows from zero while the replay and share buttons slide
 * down. Every frame it shows SM.Score, raises the stored "BestScore" in SSWPrefs when the score
 * exceeds it, and shows the sprite for GameManager.HighestCube.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndingManager : MonoBehaviour {
	public SenceManager SM;
	public AudioManager AM;
	public tk2dTextMesh Score;
	public tk2dTextMesh BestScore;
	public tk2dSprite BestCube;
	public tk2dSprite BG;
	public tk2dSprite RePlayButten;
	public tk2dSprite ShareButten;
	public tk2dSprite Ending;
	public tk2dSprite BestCubeBG;
	private int ScoreNum;
	private int BestScoreNum;
	public Vector3 EndingStart;
	public Vector3 EndingEnd;
	public Vector3 RePlayStart;
	public Vector3 RePlayEnd;
	public Vector3 ShareStart;
	public Vector3 ShareEnd;

	private void OnEnable()
	{
		EndingFlash ();
	}

	/// <summary>
	/// Awake runs before OnEnable on first activation, so these positions are set before
	/// EndingFlash reads them.
	/// </summary>
	void Awake ()
	{
		
		
		EndingStart = new Vector3(6.5f,1f,-0.7f);
		EndingEnd = new Vector3(0f,1f,-0.7f);


		RePlayStart = new Vector3(-1.2f,0,-0.7f);
		RePlayEnd = new Vector3(-1.2f,-2.8f,-0.7f);


		ShareStart = new Vector3(1.2f,0,-0.7f);
		ShareEnd = new Vector3(1.2f,-2.8f,-0.7f);

		iTween.Init(Ending.gameObject);
		iTween.Init(BestCubeBG.gameObject);
		iTween.Init(RePlayButten.gameObject);
		iTween.Init(ShareButten.gameObject);
		

	}
	void Update ()
	{
		ScoreNum = SM.Score;
		Score.text = ScoreNum.ToString ();
		// The stored best is raised right after the sound plays, so the sound repeats only when
		// the score beats the new stored value.
		if (SSWPrefs.GetInt ("BestScore") < ScoreNum) {
			AM.Play ("sfx_best_1");
			SSWPrefs.SetInt ("BestScore", ScoreNum);
		}
		BestScore.text = SSWPrefs.GetInt ("BestScore").ToString ();
		BestCube.SetSprite ("Up" + FindObjectOfType<GameManager>().HighestCube.ToString());
	}


	/// <summary>
	/// Resets every element to its start state before tweening, so each re-enable replays the full
	/// intro.
	/// </summary>
	void EndingFlash()
	{
		Ending.transform.localPosition = EndingStart;
		RePlayButten.transform.localPosition = RePlayStart;
		ShareButten.transform.localPosition = ShareStart;
		BestCubeBG.transform.localScale = Vector3.zero;
		iTween.MoveTo(Ending.gameObject,EndingEnd,0.5f);
		iTween.ScaleTo(BestCubeBG.gameObject,iTween.Hash("scale",Vector3.one,"time",0.5f,"delay",0.5f));
		iTween.MoveTo(RePlayButten.gameObject,iTween.Hash("position",RePlayEnd,"time",0.5f,"delay",0.5f));
		iTween.MoveTo(ShareButten.gameObject,iTween.Hash("position",ShareEnd,"time",0.5f,"delay",0.5f));
	}

}
