/*
 * Runs a 5x5 merge puzzle in which each cube in CubeArray has a numeric type. GetMatch flood-fills
 * the same-type neighbours of a tapped cube and ShowSelectCube lifts that group. Evolution then
 * destroys the group, raises one cube's type and adds score. While IsStart is set, Update fills
 * empty top-row slots, and CheckOver waits for a full grid before IsOver checks for equal
 * neighbours. ReRank and the Tips methods cost a free use or ten diamonds, and the ShowHelp steps
 * walk a new player through a fixed board.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
	public SenceManager SM;
	public AudioManager AM;

	public PayManager PM;

	public tk2dTextMesh Score;
	public tk2dTextMesh Diamonds;

	public tk2dTextMesh Tips_Num;
	public tk2dTextMesh Rerank_Num;

	public tk2dTextMesh Tips_Num_Next;
	public tk2dTextMesh Rerank_Num_Next;

	public tk2dSprite Text;
	public tk2dSprite Arrow;
	
	public tk2dSprite TipsTurnUp;
	public tk2dSprite TipsTurnDown;

	/// <summary>
	/// Indexed [i,j], where i is the column and j the row, with j 0 at the top, matching how
	/// GetCubePosition lays them out.
	/// </summary>
	public CubeScript[,] CubeArray = new CubeScript[5,5];
	/// <summary>
	/// Scratch buffers: CubeSelectArray collects selected cubes in row-major order, and
	/// CubeShowedArray holds the flat copy that ReRank shuffles.
	/// </summary>
	CubeScript[] CubeSelectArray = new CubeScript[25];
	CubeScript[] CubeShowedArray = new CubeScript[25];

	public tk2dSprite reRank;
	public tk2dSprite tips;

	public GameObject Cube;

	public GameObject TipsBox;
	public GameObject Fade;
	public GameObject Fade_1;

	public GameObject Tips_Selected;

	Vector3 Scale_Tip = new Vector3(1.8f,1.8f,0);

	/// <summary>
	/// Cube types in row-major order, with cell [i,j] at index i*5+j (so [2,4] is index 14); this
	/// array is what gets stored under "Info".
	/// </summary>
	int[] SaveInfo = new int[26];

	public int HighestFloor;

	/// <summary>
	/// Number of cubes the last Evolution gathered; Destory reuses it.
	/// </summary>
	public int m;

	Vector3 OverStartPos;
	Vector3 OverEndPos;

	[HideInInspector]
	public bool IsStart;

	/// <summary>
	/// Highest type seen on the board; it is reset to 3 on each enable and only raised by
	/// Evolution.
	/// </summary>
	public int HighestCube = 3;

	[HideInInspector]
	public bool IsTips;

	public tk2dSprite Gifts;

	// Use this for initialization
	void Awake () {
		SSWPrefs.Init ("14155");
		HighestCube = 3;
		OverStartPos = new Vector3 (0,-7,0);
		OverEndPos = new Vector3 (0,3,0);
		IsTips = false;
		TipsBox.SetActive (false);
	}
	
	void OnEnable()
	{

		if(SSWPrefs.GetInt ("IsBuyFirstGift",0)==0)
		{
			Gifts.gameObject.SetActive(true);
		}
		else
		{

		}



		// IsStart stays false until Set has built the grid half a second later, so Update cannot
		// spawn top-row cubes into an unfilled array.
		IsStart = false;
		Invoke ("Set", 0.5f);
		Text.SetSprite ("合并");
		HighestCube = 3;
		Score.text = SSWPrefs.GetString ("score", "0");
		DiamondsInit ();
		
			
		

		
	}
	
	// Update is called once per frame
	void Update () {
		// An empty top-row slot gets a new cube created one row above the board (j -1, y 3.2) and
		// registered at j 0.
		if (IsStart) {
			for (int i = 0; i < 5; i++) {
				if (CubeArray [i, 0] == null) {
					GameObject cube = (GameObject)Instantiate (Cube, GetCubePosition (i, -1), Quaternion.identity);
					CubeScript cubescript = cube.GetComponent<CubeScript> ();
					cubescript.i = i;
					cubescript.j = 0;
					CubeArray [i, 0] = cubescript;
				}
			}
		}

	}

	void Set()
	{
		// A zero "newplayer" flag loads the fixed tutorial layout and schedules ShowHelp1;
		// otherwise the saved layout is loaded.
		if (SSWPrefs.GetInt ("newplayer", 0) == 0) {
			int[] NewInfo = new int[] {1,3,2,3,2,3,2,2,1,1,2,2,3,1,1,3,3,2,2,1,2,2,3,2,2,0};
			SaveInfo=NewInfo;
			Invoke("ShowHelp1",0.5f);
				} else {
			SaveInfo = PlayerPrefsX.GetIntArray ("Info", 0, 25);
			Debug.Log(SaveInfo[24]);
				}

		IsStart = true;

		for(int i=0;i<5;i++)
		{
			for(int j=0;j<5;j++)
			{
				GameObject cube =(GameObject)Instantiate(Cube,GetCubePosition(i,j),Quaternion.identity);
				CubeScript cubescript = cube.GetComponent<CubeScript>();
				cubescript.i = i;
				cubescript.j = j;
				CubeArray[i,j] = cubescript;
				cubescript.type = SaveInfo[i*5+j];
			}
		}

		
	}


	/// <summary>
	/// Recursive four-way flood fill: each same-type neighbour not yet selected is marked before
	/// being searched from, so no cube is visited twice. The starting cube is not marked here, so
	/// callers set its IsSelect first, as ShowHelp2 does. Every slot must hold a cube.
	/// </summary>
	public void GetMatch(int x,int y,int type)
	{
		if(x-1>=0)
		{
			if(CubeArray[x-1,y].type==type&&!CubeArray[x-1,y].IsSelect)
			{
				CubeArray[x-1,y].IsSelect = true;
				GetMatch(x-1,y,type);
			}
		}
		if(x+1<=4)
		{
			if(CubeArray[x+1,y].type==type&&!CubeArray[x+1,y].IsSelect)
			{
				CubeArray[x+1,y].IsSelect=true;
				GetMatch(x+1,y,type);
			}
		}
		if(y-1>=0)
		{
			if(CubeArray[x,y-1].type==type&&!CubeArray[x,y-1].IsSelect)
			{
				CubeArray[x,y-1].IsSelect=true;
				GetMatch(x,y-1,type);
			}
		}
		
		if(y+1<=4)
		{	
			if(CubeArray[x,y+1].type==type&&!CubeArray[x,y+1].IsSelect)
			{
				CubeArray[x,y+1].IsSelect=true;
				GetMatch(x,y+1,type);
			}
		}
	}

	/// <summary>
	/// A group of two or more is lifted via ShakePosition, with the "Up" sprite and sorting order
	/// 3. A lone cube is deselected, tweened back to its grid place over 0.2 s and given its normal
	/// sprite.
	/// </summary>
	public void ShowSelectCube()
	{
		int tmpcount = 0;
		for(int i=0;i<5;i++)
		{
			for(int j=0;j<5;j++)
			{
				if(CubeArray[i,j].IsSelect)
				{
					CubeSelectArray[tmpcount]=CubeArray[i,j];
					tmpcount++;
				}
			}
		}

		if(tmpcount>1)
		{
			for(int i=0;i<tmpcount;i++)
			{
				CubeSelectArray[i].GetComponent<tk2dSprite>().SetSprite("Up"+CubeSelectArray[i].type);
				CubeSelectArray[i].GetComponent<tk2dSprite>().SortingOrder = 3;
				CubeSelectArray[i].transform.position = ShakePosition(CubeSelectArray[i].i,CubeSelectArray[i].j);
			}
		


		}
		else
		{
			CubeSelectArray[0].IsSelect = false;
			CubeSelectArray[0].GetComponent<tk2dSprite>().SetSprite("Up"+CubeSelectArray[0].type);
			CubeSelectArray[0].transform.position = ShakePosition(CubeSelectArray[0].i,CubeSelectArray[0].j);
			iTween.MoveTo(CubeSelectArray[0].gameObject,GetCubePosition(CubeSelectArray[0].i,CubeSelectArray[0].j),0.2f);
			CubeSelectArray[0].GetComponent<tk2dSprite>().SetSprite(CubeSelectArray[0].type.ToString());
		}

	}

	/// <summary>
	/// Collects the selection (m cubes) while updating HighestCube, destroys those cubes, then
	/// raises the cube at (x,y) by one type. ShowHelp3 clears that cube's IsSelect first so it
	/// survives the group's destruction.
	/// </summary>
	public void Evolution(int x,int y)
	{

		m = 0;

		for(int i=0;i<5;i++)
		{
			for(int j=0;j<5;j++)
			{
				if(CubeArray[i,j].type>HighestCube)
				{
					Debug.Log(HighestCube);
					HighestCube = CubeArray[i,j].type;
				}

				if(CubeArray[i,j].IsSelect)
				{
					CubeSelectArray[m]=CubeArray[i,j];
					m++;
				}
			}
		}

		// Adds 3 × the group's type × (m + 1) to the score. In the tutorial four type-1 cubes
		// merge into a fifth, so m is 4 and the score gains 3*1*5 = 15.
		Score.text = (int.Parse(Score.text)+3*CubeSelectArray[0].type*(m+1))+"";

		for(int i=0;i<m;i++)
		{
			Destroy(CubeSelectArray[i].gameObject);
		}

		// The sound is picked by the type before it is raised. Types 9, 18 and 19 play the win
		// sound, types below 9 play their own combine sound, and types above 9 wrap by 9, so type
		// 12 plays "efx_combine_3". Type 9 gets no combine sound.
		if(CubeArray[x,y].type==9||CubeArray[x,y].type==18||CubeArray[x,y].type==19)
		{
			AM.Play("sfx_win_1");
		}

		if(CubeArray[x,y].type<9)
		{
			AM.Play ("efx_combine_"+CubeArray[x,y].type);
		}

		if(CubeArray[x,y].type>9)
		{
			AM.Play ("efx_combine_"+(CubeArray[x,y].type-9));
		}

		CubeArray [x, y].type = CubeArray [x, y].type + 1;

		if(CubeArray[x,y].type>HighestCube)
		{
			HighestCube = CubeArray[x,y].type;
		}

		CubeArray [x, y].GetComponent<tk2dSprite> ().SetSprite (CubeArray [x, y].type.ToString ());


		CubeArray [x, y].Move ();


		// CheckOver starts a second later and keeps polling until no slot is empty.
		Invoke ("CheckOver", 1);

	}

	/// <summary>
	/// Clears selection, calls Move(true) and restores the normal sprite and sorting order 2 on
	/// every present cube, undoing the lift's order 3 and the tutorial's 6.
	/// </summary>
	public void InitCubeArray()
	{
		for(int i=0;i<5;i++)
		{
			for(int j=0;j<5;j++)
			{
				if(CubeArray[i,j]!=null)
				{
					CubeArray[i,j].IsSelect = false;
					CubeArray [i, j].Move(true);
					CubeArray [i, j].GetComponent<tk2dSprite> ().SetSprite (CubeArray [i, j].type.ToString ());
					CubeArray [i, j].GetComponent<tk2dSprite>().SortingOrder = 2;
				}
			
			}
		
		}
	
	}


	/// <summary>
	/// Grid cells are 1.1 apart and centred on x: [0,0] maps to (-2.2, 2.1), [4,4] to (2.2, -2.3),
	/// and j -1 gives the spawn row at y 3.2.
	/// </summary>
	public Vector3 GetCubePosition(int i,int j)
	{
		
		float x = 1.1f*i-2.2f;
		float y = 2.1f-1.1f*j;
		return new Vector3(x,y,0);
	}

	public Vector3 ShakePosition(int i,int j)
	{
		
		return new Vector3(GetCubePosition(i,j).x,GetCubePosition(i,j).y+0.08f,0);

		
	}

	/// <summary>
	/// Returns true only when no two adjacent cubes share a type. Empty slots never match, which is
	/// why CheckOver waits for a full grid before calling this.
	/// </summary>
	public bool IsOver()
	{
		for(int i=0;i<5;i++)
		{
			for (int j=0;j<5;j++)
			{
				if(i-1>=0)
				{
					if(CubeArray[i-1,j]!=null&&CubeArray[i,j]!=null&&CubeArray[i-1,j].type==CubeArray[i,j].type)
					{
						return false;
					}
				}
				if(i+1<=4)
				{
					if(CubeArray[i+1,j]!=null&&CubeArray[i,j]!=null&&CubeArray[i+1,j].type==CubeArray[i,j].type)
					{
						return false;
					}
				}
				if(j-1>=0)
				{
					if(CubeArray[i,j-1]!=null&&CubeArray[i,j]!=null&&CubeArray[i,j-1].type==CubeArray[i,j].type)
					{
						return false;
					}
				}
				if(j+1<=4)
				{
					if(CubeArray[i,j+1]!=null&&CubeArray[i,j]!=null&&CubeArray[i,j+1].type==CubeArray[i,j].type)
					{
						return false;
					}
				}
			}
		}

		return true;
	}

	/// <summary>
	/// Closes the item panel if it is open, wipes the save, plays the over sound, slides Text from
	/// y -7 to y 3 and shows the Ending scene.
	/// </summary>
	public void Over()
	{
		Debug.Log("GameOver");
		if(Fade_1.activeSelf)
		{
			Fade_1.SetActive(false);
			PM.ClosePayPlane(true);
		}
		ClearInfo();
		AM.Play("sfx_over_1");
		Text.transform.position = OverStartPos;
		Text.SetSprite("没有");
		iTween.MoveTo(Text.gameObject,OverEndPos,0.5f);
		SM.ShowSence("Ending");
	}

	/// <summary>
	/// Zeroes the 25 stored layout entries and the score, leaving the live cubes untouched.
	/// </summary>
	public void ClearInfo()
	{
		for(int i=0;i<25;i++)
		{
			SaveInfo [i] = 0;
		}
		PlayerPrefsX.SetIntArray("Info",SaveInfo);
		SSWPrefs.SetString("score","0");
	}

	public void DestoryCube()
	{
		for(int i=0;i<5;i++)
		{
			for(int j=0;j<5;j++)
			{
				Destroy(CubeArray[i,j].gameObject);
			}
		}
	}

	public void Destory()
	{
		for(int i=0;i<m;i++)
		{
			Debug.Log("DestoryCube");
			Destroy(CubeSelectArray[i].gameObject);
		}
	}


	/// <summary>
	/// Reschedules itself every 0.5 s while a slot is empty. Once the grid is full and IsOver
	/// reports no moves, the item offer opens 0.5 s later.
	/// </summary>
	public void CheckOver()
	{
		Debug.Log ("CheckOver");
		for (int i = 0; i < 5; i++) {
			for (int j = 0; j < 5; j++) {
				if (CubeArray [i, j] == null) {
					Invoke("CheckOver",0.5f);			
					return;
				}
			}
		}
		if(IsOver())
		{
			Debug.Log("GameOver");
			Invoke("ShowItemsTips",0.5f);		
		}

	}
	
	public void CheckFloor()
	{
		for(int i=0;i<5;i++)
		{
			for(int j=0;j<5;j++)
			{
				Debug.Log("下标:"+i+" "+j+" Floor:"+CubeArray[i,j].Floor+" Direction:"+CubeArray[i,j].Direction);
			}
		}
	}

	/// <summary>
	/// Stores the row-major layout (index 13 is cell [2,3]) and the score text while moves remain;
	/// a finished board wipes the save instead.
	/// </summary>
	public void Save()
	{	
	
		if(!IsOver())
		{
			for(int i=0;i<25;i++)
			{
				SaveInfo[i]=CubeArray[i/5,i%5].type;
			}
			PlayerPrefsX.SetIntArray("Info",SaveInfo);
			SSWPrefs.SetString("score",Score.text);
		}
		else
		{
			ClearInfo();
		}
	}


	/// <summary>
	/// Closes any open panel, then shuffles the board using a free rerank if one is left, else 10
	/// diamonds. With neither, the store opens and nothing moves. Counters and the over check
	/// refresh in every case.
	/// </summary>
	public void ReRank()
	{
		Debug.Log ("ReRank");

		if(Fade.activeSelf)
		{
			Fade.SetActive(false);
			PM.ClosePayPlane(true);
		}
		if(Fade_1.activeSelf)
		{
			Fade_1.SetActive(false);
			PM.ClosePayPlane(true);
		}


		if(SSWPrefs.GetInt ("Rerank_Num")>=1)
		{
			for(int i=0;i<25;i++)
			{
				CubeShowedArray[i] = CubeArray[i/5,i%5];
			}
			
			for(int k=0;k<25;k++)		
			{			
				// Makes 25 swaps between indices drawn from 0 to 24; the int form of Random.Range
				// excludes its upper bound. When i equals j, nothing moves.
				int i = Random.Range(0, 25);		
				int j = Random.Range(0, 25);		
				CubeScript tmp = CubeShowedArray[i];
				CubeShowedArray[i] = CubeShowedArray[j];
				CubeShowedArray[j] = tmp;
			}
			
			// Writes the cubes back in row-major order, sets each cube's i and j to its new cell,
			// then calls Move on it.
			for(int i=0;i<25;i++)
			{
				CubeArray[i/5,i%5] = CubeShowedArray[i];
				CubeArray[i/5,i%5].i=i/5;
				CubeArray[i/5,i%5].j=i%5;
				CubeShowedArray[i].Move();

			}

			SSWPrefs.SetInt ("Rerank_Num", SSWPrefs.GetInt ("Rerank_Num") - 1);

		}
		else if(SSWPrefs.GetInt ("Diamonds")>=10)
		{
			for(int i=0;i<25;i++)
			{
				CubeShowedArray[i] = CubeArray[i/5,i%5];
			}
			
			for(int k=0;k<25;k++)		
			{			
				int i = Random.Range(0, 25);		
				int j = Random.Range(0, 25);		
				CubeScript tmp = CubeShowedArray[i];
				CubeShowedArray[i] = CubeShowedArray[j];
				CubeShowedArray[j] = tmp;
			}
			
			for(int i=0;i<25;i++)
			{
				CubeArray[i/5,i%5] = CubeShowedArray[i];
				CubeArray[i/5,i%5].i=i/5;
				CubeArray[i/5,i%5].j=i%5;
				CubeShowedArray[i].Move();

			}

			SSWPrefs.SetInt ("Diamonds", SSWPrefs.GetInt ("Diamonds")-10);

		}
		else
		{
			PM.ShowStore();
		}

		DiamondsInit ();
		Invoke("CheckOver",0.5f);
	
	}

	public void ReRank(bool IsFree)
	{
		Debug.Log ("ReRank");


		for(int i=0;i<25;i++)
		{
			CubeShowedArray[i] = CubeArray[i/5,i%5];
		}
		
		for(int k=0;k<25;k++)		
		{			
			int i = Random.Range(0, 25);		
			int j = Random.Range(0, 25);		
			CubeScript tmp = CubeShowedArray[i];
			CubeShowedArray[i] = CubeShowedArray[j];
			CubeShowedArray[j] = tmp;
		}
		
		for(int i=0;i<25;i++)
		{
			CubeArray[i/5,i%5] = CubeShowedArray[i];
			CubeArray[i/5,i%5].i=i/5;
			CubeArray[i/5,i%5].j=i%5;
			CubeShowedArray[i].Move();
			
		}

		Invoke("CheckOver",0.5f);
	}


	/// <summary>
	/// After the tutorial, this clears selections, closes panels and enters tip mode only with a
	/// free tip or at least 10 diamonds, otherwise opening the store. During the tutorial it enters
	/// tip mode directly.
	/// </summary>
	public void TipsShow()
	{
		if (SSWPrefs.GetInt ("newplayer")!=0) {
						InitCubeArray ();

						if (Fade.activeSelf) {
								Fade.SetActive (false);
								PM.ClosePayPlane (true);
						}
						if (Fade_1.activeSelf) {
								Fade_1.SetActive (false);
								PM.ClosePayPlane (true);
						}

						if (SSWPrefs.GetInt ("Tips_Num") < 1 && SSWPrefs.GetInt ("Diamonds") < 10) {
								PM.ShowStore ();
						} else {		
								IsTips = true;
								Text.SetSprite ("选择");
						}
				} else {
				IsTips = true;
				Text.SetSprite ("选择");
				}
	}

	public void TipsClose()
	{
		Text.SetSprite ("合并");
		TipsBox.SetActive (false);
		Tips_Selected = null;
		IsTips = false;
	}

	/// <summary>
	/// Lowers the chosen cube by one type and destroys it at 0, paid with a free tip, else 10
	/// diamonds. Tips_Selected must be set beforehand.
	/// </summary>
	public void Tips_TurnUp()
	{
		if(SSWPrefs.GetInt ("Tips_Num")>=1)
		{
			Tips_Selected.GetComponent<CubeScript>().type--;
			if(Tips_Selected.GetComponent<CubeScript>().type==0)
			{	
				Destroy(Tips_Selected);
			}
			else
			{
				Tips_Selected.GetComponent<CubeScript>().ShowCube();
			}
			
			SSWPrefs.SetInt ("Tips_Num", SSWPrefs.GetInt ("Tips_Num") - 1);
		}
		else if(SSWPrefs.GetInt ("Diamonds")>=10)
		{
			Tips_Selected.GetComponent<CubeScript>().type--;
			if(Tips_Selected.GetComponent<CubeScript>().type==0)
			{	
				Destroy(Tips_Selected);
			}
			else
			{
				Tips_Selected.GetComponent<CubeScript>().ShowCube();
			}

			SSWPrefs.SetInt ("Diamonds", SSWPrefs.GetInt ("Diamonds") - 10);
		}

		DiamondsInit ();
		TipsClose ();
		Invoke("CheckOver",0.5f);

	}
	
	/// <summary>
	/// Lowers the chosen cube by two types, destroying it at 0 or below, so a type-1 cube drops to
	/// -1 and is removed. With neither tips nor diamonds, the store opens.
	/// </summary>
	public void Tips_TurnDown()
	{
		if(SSWPrefs.GetInt ("Tips_Num")>=1)
		{
			Tips_Selected.GetComponent<CubeScript>().type=Tips_Selected.GetComponent<CubeScript>().type-2;
			if(Tips_Selected.GetComponent<CubeScript>().type<=0)
			{	
				Destroy(Tips_Selected);
			}
			else
			{
				Tips_Selected.GetComponent<CubeScript>().ShowCube();
			}
			SSWPrefs.SetInt ("Tips_Num", SSWPrefs.GetInt ("Tips_Num") - 1);
		}
		else if(SSWPrefs.GetInt ("Diamonds")>=10)
		{
			Tips_Selected.GetComponent<CubeScript>().type=Tips_Selected.GetComponent<CubeScript>().type-2;
			if(Tips_Selected.GetComponent<CubeScript>().type<=0)
			{	
				Destroy(Tips_Selected);
			}
			else
			{
				Tips_Selected.GetComponent<CubeScript>().ShowCube();
			}
			
			SSWPrefs.SetInt ("Diamonds", SSWPrefs.GetInt ("Diamonds") - 10);
		}
		else
		{
			PM.ShowStore();
		}



		DiamondsInit ();
		TipsClose ();
		Invoke("CheckOver",0.5f);
		
	}

	void Tips_TurnUp(bool IsFree)
	{
	
			Tips_Selected.GetComponent<CubeScript>().type--;
			if(Tips_Selected.GetComponent<CubeScript>().type==0)
			{	
				Destroy(Tips_Selected);
			}
			else
			{
				Tips_Selected.GetComponent<CubeScript>().ShowCube();
			}

		TipsClose ();
		Invoke("CheckOver",0.5f);

	}

	public void DiamondsInit()
	{
		Diamonds.text = SSWPrefs.GetInt("Diamonds").ToString();
		Tips_Num.text = SSWPrefs.GetInt("Tips_Num").ToString();
		Rerank_Num.text = SSWPrefs.GetInt("Rerank_Num").ToString();

		Tips_Num_Next.text = SSWPrefs.GetInt("Tips_Num").ToString();
		Rerank_Num_Next.text = SSWPrefs.GetInt("Rerank_Num").ToString();
	}

	/// <summary>
	/// ShowNextGifts runs only while Fade_1 is hidden, so repeated over checks do not offer again.
	/// </summary>
	private void ShowItemsTips()
	{
		if(!Fade_1.activeSelf)
		{
			PM.ShowNextGifts();

		}
		Fade_1.SetActive(true);
	
	}

	/// <summary>
	/// Dims the board with Fade and raises Text plus the five connected type-1 cubes of the fixed
	/// layout, (1,3), (1,4), (2,3), (2,4) and (3,4), to sorting order 6.
	/// </summary>
	public void ShowHelp1()
	{
		Fade.SetActive (true);
		Text.SortingOrder = 6;
		Debug.Log ("请点击相邻的方块1");
		Text.SetSprite ("1");
		CubeArray [1, 3].GetComponent<tk2dSprite> ().SortingOrder = 6;
		CubeArray [1, 4].GetComponent<tk2dSprite> ().SortingOrder = 6;
		CubeArray [2, 3].GetComponent<tk2dSprite> ().SortingOrder = 6;
		CubeArray [2, 4].GetComponent<tk2dSprite> ().SortingOrder = 6;
		CubeArray [3, 4].GetComponent<tk2dSprite> ().SortingOrder = 6;


	}

	/// <summary>
	/// Selects the group from (2,4) as a tap would. Because InitCubeArray resets sorting orders,
	/// the five cubes are raised again.
	/// </summary>
	public void ShowHelp2()
	{
		InitCubeArray ();
		CubeArray [2, 4].IsSelect = true;
		GetMatch (2, 4, 1);
		ShowSelectCube ();
		Debug.Log ("看！他们突出来了");
		Text.SetSprite ("2");
		Invoke ("ShowGetTwo", 1);
		CubeArray [1, 3].GetComponent<tk2dSprite> ().SortingOrder = 6;
		CubeArray [1, 4].GetComponent<tk2dSprite> ().SortingOrder = 6;
		CubeArray [2, 3].GetComponent<tk2dSprite> ().SortingOrder = 6;
		CubeArray [2, 4].GetComponent<tk2dSprite> ().SortingOrder = 6;
		CubeArray [3, 4].GetComponent<tk2dSprite> ().SortingOrder = 6;
	}
	private void ShowGetTwo()
	{
		Debug.Log ("选择合适位置，再次点击他们合成2");
		Text.SetSprite ("3");
	}
	
	/// <summary>
	/// Deselects (2,4) so that Evolution destroys the other four and turns (2,4) into type 2.
	/// </summary>
	public void ShowHelp3()
	{
		Debug.Log ("看！相邻的1合成了2");
		Text.SetSprite ("4");
		CubeArray [2, 4].IsSelect = false;
		Evolution (2, 4);
		Invoke("ShowCube1",1);

	}

	private void ShowCube1()
	{
		Debug.Log ("这个三夹在2的中间，让我们用魔棒把他变成2");
		Text.SetSprite ("5");
		CubeArray [2, 3].GetComponent<tk2dSprite> ().SortingOrder = 6;
		CubeArray [2, 4].GetComponent<tk2dSprite> ().SortingOrder = 2;
		tips.SortingOrder = 6;
		Tips_Num.SortingOrder = 6;
		Invoke ("ShowCube2", 1);
	}
	private void ShowCube2()
	{
		Debug.Log ("点击右上方的魔棒道具按钮");
		Text.SetSprite ("6");
	}

	public void ShowHelp4()
	{
		TipsShow ();
	}

	/// <summary>
	/// Makes (2,3) the tip target and previews its lowered types in TipsBox.
	/// </summary>
	public void ShowHelp5()
	{
		int type = CubeArray [2, 3].type;
		Tips_Selected = CubeArray [2, 3].gameObject;	
		TipsBox.SetActive (true);
		
		if (type - 1 >= 0) {		
			TipsTurnUp.SetSprite (( type - 1).ToString());		
		} else {
			TipsTurnDown.SetSprite("0");		
		}
		if (type - 2 >= 0) {		
			TipsTurnDown.SetSprite((type - 2).ToString());			
		} else {		
			TipsTurnDown.SetSprite("0");				
		}
	}

	public void ShowHelp6()
	{
		Debug.Log ("看！它变成了方块2");
		Text.SetSprite ("7");
		Tips_TurnUp (true);
		Invoke("ShowRerank1",1);
	}

	private void ShowRerank1()
	{
		Debug.Log ("让我们再来看看重排道具的作用吧");
		Text.SetSprite ("8");
		Invoke ("ShowRerank2", 1);
	}
	private void ShowRerank2()
	{
		Debug.Log ("点击右上方的重排道具按钮");
		Text.SetSprite ("9");
		tips.SortingOrder = 0;
		Tips_Num.SortingOrder = 0;
		reRank.SortingOrder = 6;
		Rerank_Num.SortingOrder = 6;
	}

	/// <summary>
	/// Hides Fade's renderer while the free shuffle runs.
	/// </summary>
	public void ShowHelp7()
	{
		Debug.Log ("看！方块的位置都发生了变化");
		Fade.renderer.enabled = false;
		Text.SetSprite ("10");
		ReRank (true);
		Invoke ("ShowHelpOver", 2);
	}

	private void ShowHelpOver()
	{
		Debug.Log ("现在让我们开始吧！");
		Text.SetSprite ("11");
		Text.SortingOrder = 0;
		reRank.SortingOrder = 0;
		Rerank_Num.SortingOrder = 0;
		Invoke ("OverHelp", 1);
	}

	/// <summary>
	/// Restores Fade and sets "newplayer" to 1 so Set loads saves from now on. Then it wipes the
	/// stored layout and score, destroys the tutorial board and shows Main.
	/// </summary>
	private void OverHelp()
	{
		Fade.renderer.enabled = true;
		Fade.SetActive(false);
		SSWPrefs.SetInt ("newplayer", 1);

		for (int i = 0; i < 25; i++) {
			SaveInfo [i] = 0;
				}
		
				PlayerPrefsX.SetIntArray ("Info", SaveInfo);
				SSWPrefs.SetString ("score", "0");
		 		
		FindObjectOfType<GameManager>().DestoryCube();
		SM.ShowSence("Main");
	}
}
