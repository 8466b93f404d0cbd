/*
 * Controls one numbered tile on a grid held in GameManager.CubeArray, indexed [i,j] with j
 * counting rows downward. On Start a tile of type 0 draws a random value, then it shows its sprite
 * and tweens to its cell. Each FixedUpdate drops it one row while the cell below is empty, moving
 * its own reference in the shared array, and shows a shadow while it is selected. A click either
 * selects the tile and asks GameManager for matches, or confirms a selection through
 * GameManager.Evolution and plays the Com overlay animations. In tips mode a click instead fills
 * GameManager's tips box with sprites derived from the tile's value.
 */
using UnityEngine;
using UnityEngine.UI;

public class CubeScript : MonoBehaviour {
	/// <summary>
	/// Column index into CubeArray; it also sets the x coordinate in InitPosition.
	/// </summary>
	public int i;
	/// <summary>
	/// Row index into CubeArray, growing downward; FixedUpdate stops falling at row 4.
	/// </summary>
	public int j;
	/// <summary>
	/// Tile value; 0 makes Start pick a random one, and 1 to 20 have sprites in ShowCube.
	/// </summary>
	public int type;
	public int Floor;
	/// <summary>
	/// Scratch coordinates shared by InitPosition and DestoryPosition, so each call can leave
	/// values the next call reuses.
	/// </summary>
	private float x;
	private float y;
	/// <summary>
	/// Compared against "Right", "Left", "Up" and "Down" in DestoryPosition; any other value
	/// matches no branch.
	/// </summary>
	public string Direction;
	public bool IsSelect;
	public tk2dSprite Shadow;
	/// <summary>
	/// Nine overlay animators that Awake hides and Com shows, scales and places per value.
	/// </summary>
	public tk2dSpriteAnimator ComAnomated1;
	public tk2dSpriteAnimator ComAnomated2;
	public tk2dSpriteAnimator ComAnomated3;
	public tk2dSpriteAnimator ComAnomated4;
	public tk2dSpriteAnimator ComAnomated5;
	public tk2dSpriteAnimator ComAnomated6;
	public tk2dSpriteAnimator ComAnomated7;
	public tk2dSpriteAnimator ComAnomated8;
	public tk2dSpriteAnimator ComAnomated9;
	int com=3;
	int t=3;
	/// <summary>
	/// Hiding every overlay here means only those that Com enables are visible; IsSelect false
	/// keeps the shadow off.
	/// </summary>
	void Awake () {
		IsSelect = false;
		Floor = 0;
		iTween.Init(gameObject);
		ComAnomated1.gameObject.SetActive(false);
		ComAnomated2.gameObject.SetActive(false);
		ComAnomated3.gameObject.SetActive(false);
		ComAnomated4.gameObject.SetActive(false);
		ComAnomated5.gameObject.SetActive(false);
		ComAnomated6.gameObject.SetActive(false);
		ComAnomated7.gameObject.SetActive(false);
		ComAnomated8.gameObject.SetActive(false);
		ComAnomated9.gameObject.SetActive(false);
	}
	void Start () {
		// A preset nonzero type keeps its value and only needs its sprite shown.
		if(type == 0){
			RandomType();
		}else{
			ShowCube();
		}
		Move();
	}
	void FixedUpdate () {
		// The j<4 test runs first, so CubeArray is never read past row 4. The tile falls one row
		// per physics step, writes itself into the new slot before clearing the old one, and each
		// step restarts the 0.2 s tween toward the new cell.
		if(j<4 && FindObjectOfType<GameManager>().CubeArray[i,j+1] == null){
			j++;
			FindObjectOfType<GameManager>().CubeArray[i,j] = this;
			FindObjectOfType<GameManager>().CubeArray[i,j-1] = null;
			Move();
		}
		if(IsSelect){
			if(!Shadow.gameObject.activeSelf){
				Shadow.gameObject.SetActive(true);
			}
			// With type 0 the shadow stays visible but keeps whichever sprite it last had.
			if(type!=0){
				Shadow.SetSprite("Shadow"+type);
			}
		}else{
			if(Shadow.gameObject.activeSelf){
				Shadow.gameObject.SetActive(false);
			}
		}
	}
	/// <summary>
	/// Grid-to-world mapping with a 1.103 pitch; for i=2, j=1 it gives x = 2.206-2.2 = 0.006 and y
	/// = 2.106-1.103 = 1.003.
	/// </summary>
	public Vector3 InitPosition () {
		x = 1.103f*i-2.2f;
		y = 2.106f-1.103f*j;
		return new Vector3(x,y,0);
	}
	/// <summary>
	/// Returns the centre of one neighbouring cell chosen by Direction; "Up" with i=1, j=2 gives x
	/// = -1.097 and y = 2.106-3.309 = -1.203, the row below. When Direction matches no branch, the
	/// x and y left by the previous call are returned.
	/// </summary>
	public Vector3 DestoryPosition () {
		if(Direction == "Right"){
			x = 1.103f*(i-1)-2.2f;
			y = 2.106f-1.103f*j;
		}
		if(Direction == "Left"){
			x = 1.103f*(i+1)-2.2f;
			y = 2.106f-1.103f*j;
		}
		if(Direction == "Up"){
			x = 1.103f*i-2.2f;
			y = 2.106f-1.103f*(j+1);
		}
		if(Direction == "Down"){
			x = 1.103f*i-2.2f;
			y = 2.106f-1.103f*(j-1);
		}
		return new Vector3(x,y,0);
	}
	void RandomType () {
		type = GetRangeNumber();
		ShowCube();
	}
	public void ShowCube ()
	{
		// The sprite name is the decimal text of type; values outside 1 to 20 leave the current
		// sprite unchanged.
		switch (type) {
		case 1:
			GetComponent<tk2dSprite> ().SetSprite ("1");
			break;
		case 2:
			GetComponent<tk2dSprite> ().SetSprite ("2");
			break;
		case 3:
			GetComponent<tk2dSprite> ().SetSprite ("3");
			break;
		case 4:
			GetComponent<tk2dSprite> ().SetSprite ("4");
			break;
		case 5:
			GetComponent<tk2dSprite> ().SetSprite ("5");
			break;
		case 6:
			GetComponent<tk2dSprite> ().SetSprite ("6");
			break;
		case 7:
			GetComponent<tk2dSprite> ().SetSprite ("7");
			break;
		case 8:
			GetComponent<tk2dSprite> ().SetSprite ("8");
			break;
		case 9:
			GetComponent<tk2dSprite> ().SetSprite ("9");
			break;
		case 10:
			GetComponent<tk2dSprite> ().SetSprite ("10");
			break;
		case 11:
			GetComponent<tk2dSprite> ().SetSprite ("11");
			break;
		case 12:
			GetComponent<tk2dSprite> ().SetSprite ("12");
			break;
		case 13:
			GetComponent<tk2dSprite> ().SetSprite ("13");
			break;
		case 14:
			GetComponent<tk2dSprite> ().SetSprite ("14");
			break;
		case 15:
			GetComponent<tk2dSprite> ().SetSprite ("15");
			break;
		case 16:
			GetComponent<tk2dSprite> ().SetSprite ("16");
			break;
		case 17:
			GetComponent<tk2dSprite> ().SetSprite ("17");
			break;
		case 18:
			GetComponent<tk2dSprite> ().SetSprite ("18");
			break;
		case 19:
			GetComponent<tk2dSprite> ().SetSprite ("19");
			break;
		case 20:
			GetComponent<tk2dSprite> ().SetSprite ("20");
			break;
		default:
			break;
		}
	}
	void OnMouseDown(){
	// Outside tips mode the click drives selection; in tips mode it only fills the tips box.
	if (FindObjectOfType<GameManager> ().IsTips == false) {
	
				GameManager GM = FindObjectOfType<GameManager> ();
				// The first click on an unselected tile starts a selection; a click on the already
				// selected tile confirms it.
				if (IsSelect == false) {
					FindObjectOfType<AudioManager> ().Play ("Click");
					// InitCubeArray runs before this tile is flagged, and GetMatch then receives
					// this tile's cell and value before ShowSelectCube is called.
					GM.InitCubeArray ();
					IsSelect = true;
					GM.GetMatch (i, j, type);
					GM.ShowSelectCube ();
				} else {
					// Evolution receives the cell before Com plays, and Com reads type as it
					// stands after Evolution returns.
					IsSelect = false;
					GM.Evolution (i, j);
					Com (type);
				}
		}else{
			FindObjectOfType<GameManager>().Tips_Selected = gameObject;
			FindObjectOfType<GameManager>().TipsBox.SetActive(true);
			// Negative results fall back to sprite "0"; type 1 gives "0" and "0", type 3 gives "2"
			// and "1".
			if(type-1>=0){
				FindObjectOfType<GameManager>().TipsTurnUp.SetSprite((type-1).ToString());
			}else{
				FindObjectOfType<GameManager>().TipsTurnUp.SetSprite("0");
			}
			if(type-2>=0){
				FindObjectOfType<GameManager>().TipsTurnDown.SetSprite((type-2).ToString());
			}else{
				FindObjectOfType<GameManager>().TipsTurnDown.SetSprite("0");
			}
			Debug.Log(type);
			// The box sits 1.26 above the tile, and the arrow takes the tile's world x as its
			// local x.
			FindObjectOfType<GameManager>().TipsBox.transform.position = new Vector3(0,transform.position.y+1.26f,0);
			FindObjectOfType<GameManager>().Arrow.transform.localPosition = new Vector3(transform.position.x,-0.85f,0);
		}
	}

	/// <summary>
	/// Tweens to the cell over 0.2 s, then ReFreshPosition snaps to InitPosition for the current i
	/// and j, so the tile lands exactly on its cell even if j changed mid-tween.
	/// </summary>
	public void Move () {
		iTween.MoveTo(gameObject,iTween.Hash("position",InitPosition(),"time",0.2));
		Invoke("ReFreshPosition",0.2f);
	}
	/// <summary>
	/// Only true acts, placing the tile at once with no tween; false does nothing.
	/// </summary>
	public void Move (bool IsUp) {
		if(IsUp){
			transform.position = InitPosition();
		}
	}
	void ReFreshPosition () {
		transform.position = InitPosition();
	}
	/// <summary>
	/// Picks a value from 1 up, whose ceiling rises with GameManager.HighestCube. With H = 5,
	/// Range(10,42) yields 10 to 41, giving 1 to 4. With H = 8, Range(10,53) gives 1 to 5. From H =
	/// 10 the result also shifts up by H-10, so H = 12 gives Range(10,61), then 1 to 6 plus 2,
	/// which is 3 to 8.
	/// </summary>
	public int GetRangeNumber () {
		int Number;
		int Temp = 1;
		int HighCube = FindObjectOfType<GameManager>().HighestCube;
		if(HighCube<7){
			Number = Random.Range(10,37+HighCube);
		}else{
			Number = Random.Range(10,37+HighCube+HighCube);
		}
		Temp = Number/10;
		if(HighCube>=10){
			Temp = Temp+(HighCube-10);
		}
		return Temp;
	}
	/// <summary>
	/// Enables overlay animators in a layout chosen by Style, sets their sprite scale and local
	/// offset, and plays named clips. Styles 4 to 13 have layouts and any other value does nothing.
	/// Overlays are never hidden again here, so ones from an earlier call stay active.
	/// </summary>
	public void Com (int Style) {
		Vector3 size3 = new Vector3(0.33f,0.33f,0);
		Vector3 size5 = new Vector3(0.5f,0.5f,0);
		Vector3 size66 = new Vector3(0.66f,0.66f,0);
		Vector3 size9 = new Vector3(0.9f,0.9f,0);

		Vector3 thirdTopLeft = new Vector3(-0.33f,0.33f,0);
		Vector3 thirdTop = new Vector3(0f,0.33f,0);
		Vector3 thirdTopRight = new Vector3(0.33f,0.33f,0);

		Vector3 thirdLeft = new Vector3(-0.33f,0f,0);
		Vector3 thirdRight = new Vector3(0.33f,0f,0);

		Vector3 thirdBottomLeft = new Vector3(-0.33f,-0.33f,0);
		Vector3 thirdBottom = new Vector3(0f,-0.33f,0);
		Vector3 thirdBottomRight = new Vector3(0.33f,-0.33f,0);

		Vector3 halfTopLeft = new Vector3(-0.25f,0.25f,0);
		Vector3 halfTopRight = new Vector3(0.25f,0.25f,0);
		Vector3 halfBottomLeft = new Vector3(-0.25f,-0.25f,0);
		Vector3 halfBottomRight = new Vector3(0.25f,-0.25f,0);

		switch (Style) {
		case 4:
			ComAnomated1.gameObject.SetActive (true);
			ComAnomated1.gameObject.GetComponent<tk2dSprite> ().scale = size9;
			ComAnomated1.transform.localPosition = Vector3.zero;
			ComAnomated1.Play("com1-0");
			break;
		case 5:
			ComAnomated1.gameObject.SetActive (true);
			ComAnomated1.gameObject.GetComponent<tk2dSprite> ().scale = size9;
			ComAnomated1.transform.localPosition = Vector3.zero;
			ComAnomated1.Play("com2-0");
			break;
		case 6:
			ComAnomated1.gameObject.SetActive (true);
			ComAnomated2.gameObject.SetActive (true);

			ComAnomated1.gameObject.GetComponent<tk2dSprite> ().scale = size9;
			ComAnomated1.transform.localPosition = Vector3.zero;

			ComAnomated2.gameObject.GetComponent<tk2dSprite> ().scale = size9;
			ComAnomated2.transform.localPosition = Vector3.zero;

			ComAnomated1.Play("com1-0");
			ComAnomated2.Play("com3-0");
			break;
		case 7:
			ComAnomated1.gameObject.SetActive (true);
			ComAnomated2.gameObject.SetActive (true);

			ComAnomated1.gameObject.GetComponent<tk2dSprite> ().scale = size9;
			ComAnomated1.transform.localPosition = Vector3.zero;

			ComAnomated2.gameObject.GetComponent<tk2dSprite> ().scale = size9;
			ComAnomated2.transform.localPosition = Vector3.zero;

			ComAnomated1.Play("com1-0");
			ComAnomated2.Play("com4-0");
			break;
		// Three animators stacked vertically at +0.33, 0 and -0.33, plus a fourth at the centre.
		case 8:
			ComAnomated1.gameObject.SetActive (true);
			ComAnomated2.gameObject.SetActive (true);
			ComAnomated3.gameObject.SetActive (true);
			ComAnomated4.gameObject.SetActive (true);

			ComAnomated1.gameObject.GetComponent<tk2dSprite> ().scale = size9;
			ComAnomated1.transform.localPosition = thirdTop;

			ComAnomated2.gameObject.GetComponent<tk2dSprite> ().scale = size9;
			ComAnomated2.transform.localPosition = Vector3.zero;

			ComAnomated3.gameObject.GetComponent<tk2dSprite> ().scale = size9;
			ComAnomated3.transform.localPosition = thirdBottom;

			ComAnomated4.gameObject.GetComponent<tk2dSprite> ().scale = size9;
			ComAnomated4.transform.localPosition = Vector3.zero;

			ComAnomated1.Play("com5-0");
			ComAnomated2.Play("com5-1");
			ComAnomated3.Play("com5-2");
			ComAnomated4.Play("com1-0");
			break;
		// Three animators share the centre at scales 0.9, 0.66 and 0.33.
		case 9:
			ComAnomated1.gameObject.SetActive (true);
			ComAnomated2.gameObject.SetActive (true);
			ComAnomated3.gameObject.SetActive (true);

			ComAnomated1.gameObject.GetComponent<tk2dSprite> ().scale = size9;
			ComAnomated1.transform.localPosition = Vector3.zero;

			ComAnomated2.gameObject.GetComponent<tk2dSprite> ().scale = size66;
			ComAnomated2.transform.localPosition = Vector3.zero;

			ComAnomated3.gameObject.GetComponent<tk2dSprite> ().scale = size3;
			ComAnomated3.transform.localPosition = Vector3.zero;

			ComAnomated1.Play("com1-0");
			ComAnomated2.Play("com1-1");
			ComAnomated3.Play("com1-2");
			break;
		// Four half-scale animators, one per quadrant at ±0.25.
		case 10:
			ComAnomated1.gameObject.SetActive (true);
			ComAnomated2.gameObject.SetActive (true);
			ComAnomated3.gameObject.SetActive (true);
			ComAnomated4.gameObject.SetActive (true);

			ComAnomated1.gameObject.GetComponent<tk2dSprite> ().scale = size5;
			ComAnomated1.transform.localPosition = halfTopLeft;

			ComAnomated2.gameObject.GetComponent<tk2dSprite> ().scale = size5;
			ComAnomated2.transform.localPosition = halfTopRight;

			ComAnomated3.gameObject.GetComponent<tk2dSprite> ().scale = size5;
			ComAnomated3.transform.localPosition = halfBottomLeft;

			ComAnomated4.gameObject.GetComponent<tk2dSprite> ().scale = size5;
			ComAnomated4.transform.localPosition = halfBottomRight;

			ComAnomated1.Play("com2-0");
			ComAnomated2.Play("com2-3");
			ComAnomated3.Play("com2-5");
			ComAnomated4.Play("com2-8");
			break;
		case 11:
			ComAnomated1.gameObject.SetActive (true);
			ComAnomated2.gameObject.SetActive (true);
			ComAnomated3.gameObject.SetActive (true);
			ComAnomated4.gameObject.SetActive (true);

			ComAnomated1.gameObject.GetComponent<tk2dSprite> ().scale = size5;
			ComAnomated1.transform.localPosition = halfTopLeft;

			ComAnomated2.gameObject.GetComponent<tk2dSprite> ().scale = size5;
			ComAnomated2.transform.localPosition = halfTopRight;

			ComAnomated3.gameObject.GetComponent<tk2dSprite> ().scale = size5;
			ComAnomated3.transform.localPosition = halfBottomLeft;

			ComAnomated4.gameObject.GetComponent<tk2dSprite> ().scale = size5;
			ComAnomated4.transform.localPosition = halfBottomRight;

			ComAnomated1.Play("com3-0");
			ComAnomated2.Play("com3-3");
			ComAnomated3.Play("com3-5");
			ComAnomated4.Play("com3-8");
			break;
		// Animators 5 to 8 reuse the same quadrants as 1 to 4, so two clips overlap in each
		// quadrant.
		case 12:
			ComAnomated1.gameObject.SetActive (true);
			ComAnomated2.gameObject.SetActive (true);
			ComAnomated3.gameObject.SetActive (true);
			ComAnomated4.gameObject.SetActive (true);
			ComAnomated5.gameObject.SetActive (true);
			ComAnomated6.gameObject.SetActive (true);
			ComAnomated7.gameObject.SetActive (true);
			ComAnomated8.gameObject.SetActive (true);

			ComAnomated1.gameObject.GetComponent<tk2dSprite> ().scale = size5;
			ComAnomated1.transform.localPosition = halfTopLeft;

			ComAnomated2.gameObject.GetComponent<tk2dSprite> ().scale = size5;
			ComAnomated2.transform.localPosition = halfTopRight;

			ComAnomated3.gameObject.GetComponent<tk2dSprite> ().scale = size5;
			ComAnomated3.transform.localPosition = halfBottomLeft;

			ComAnomated4.gameObject.GetComponent<tk2dSprite> ().scale = size5;
			ComAnomated4.transform.localPosition = halfBottomRight;

			ComAnomated5.gameObject.GetComponent<tk2dSprite> ().scale = size5;
			ComAnomated5.transform.localPosition = halfTopLeft;

			ComAnomated6.gameObject.GetComponent<tk2dSprite> ().scale = size5;
			ComAnomated6.transform.localPosition = halfTopRight;

			ComAnomated7.gameObject.GetComponent<tk2dSprite> ().scale = size5;
			ComAnomated7.transform.localPosition = halfBottomLeft;

			ComAnomated8.gameObject.GetComponent<tk2dSprite> ().scale = size5;
			ComAnomated8.transform.localPosition = halfBottomRight;

			ComAnomated1.Play("com2-0");
			ComAnomated2.Play("com2-1");
			ComAnomated3.Play("com2-2");
			ComAnomated4.Play("com2-3");
			ComAnomated5.Play("com3-5");
			ComAnomated6.Play("com3-6");
			ComAnomated7.Play("com3-7");
			ComAnomated8.Play("com3-8");
			break;
		// A 3×3 grid of third-scale animators with 0.33 spacing, filled row by row from top left.
		case 13:
			ComAnomated1.gameObject.SetActive (true);
			ComAnomated2.gameObject.SetActive (true);
			ComAnomated3.gameObject.SetActive (true);
			ComAnomated4.gameObject.SetActive (true);
			ComAnomated5.gameObject.SetActive (true);
			ComAnomated6.gameObject.SetActive (true);
			ComAnomated7.gameObject.SetActive (true);
			ComAnomated8.gameObject.SetActive (true);
			ComAnomated9.gameObject.SetActive (true);

			ComAnomated1.gameObject.GetComponent<tk2dSprite> ().scale = size3;
			ComAnomated1.transform.localPosition = thirdTopLeft;

			ComAnomated2.gameObject.GetComponent<tk2dSprite> ().scale = size3;
			ComAnomated2.transform.localPosition = thirdTop;

			ComAnomated3.gameObject.GetComponent<tk2dSprite> ().scale = size3;
			ComAnomated3.transform.localPosition = thirdTopRight;

			ComAnomated4.gameObject.GetComponent<tk2dSprite> ().scale = size3;
			ComAnomated4.transform.localPosition = thirdLeft;

			ComAnomated5.gameObject.GetComponent<tk2dSprite> ().scale = size3;
			ComAnomated5.transform.localPosition = Vector3.zero;

			ComAnomated6.gameObject.GetComponent<tk2dSprite> ().scale = size3;
			ComAnomated6.transform.localPosition = thirdRight;

			ComAnomated7.gameObject.GetComponent<tk2dSprite> ().scale = size3;
			ComAnomated7.transform.localPosition = thirdBottomLeft;

			ComAnomated8.gameObject.GetComponent<tk2dSprite> ().scale = size3;
			ComAnomated8.transform.localPosition = thirdBottom;

			ComAnomated9.gameObject.GetComponent<tk2dSprite> ().scale = size3;
			ComAnomated9.transform.localPosition = thirdBottomRight;

			ComAnomated1.Play("com2-0");
			ComAnomated2.Play("com2-1");
			ComAnomated3.Play("com2-2");
			ComAnomated4.Play("com2-3");
			ComAnomated5.Play("com2-4");
			ComAnomated6.Play("com2-5");
			ComAnomated7.Play("com2-6");
			ComAnomated8.Play("com2-7");
			ComAnomated9.Play("com2-8");
			break;
		}
	}
	/// <summary>
	/// Only the GameObject is destroyed; the CubeArray entry pointing at this tile is left for
	/// other code to clear.
	/// </summary>
	public void Destory () {
		Debug.Log("Destory");
		Destroy(gameObject);
	}
}
