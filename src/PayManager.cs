/*
 * Slides the store and gift panels on and off screen with iTween, starts purchases through
 * EasySDK, and credits diamonds, tips and reranks stored in SSWPrefs. Awake parks every panel off
 * screen. Each Show method first runs the fast ClosePayPlane(bool) and then tweens one panel into
 * view. Each Get method adds currency, then refreshes this store's diamond label, and also the
 * GameManager's label when its object is active. The parameterless ClosePayPlane also hides a fade
 * and can schedule game over.
 */
using UnityEngine;

public class PayManager : MonoBehaviour {

	public GameObject Store;
	public GameObject NewPlayerGift;
	public GameObject FirstGift;
	public GameObject NextGift;
	public GameManager GM;

	public tk2dTextMesh Diamonds;



    /// <summary>
    /// Shown and hidden positions differ only in x (0 versus 7), so panels slide sideways; NextGift
    /// uses y 1.8 instead of -0.5.
    /// </summary>
    Vector3 showpayPos = new Vector3(0,-0.5f,-1.2f);
    Vector3 showNextGiftPos = new Vector3(0, 1.8f, -1.2f);
	Vector3 closePayPos = new Vector3 (7,-0.5f,-1.2f);
	Vector3 closeNextGiftPos = new Vector3 (7,1.8f,-1.2f);

    

	// Use this for initialization
	void  Awake () {
		Store.transform.position = closePayPos;
		NewPlayerGift.transform.position = closePayPos;
		FirstGift.transform.position = closePayPos;
		NextGift.transform.position = closeNextGiftPos;
	}
	
	// Update is called once per frame
	void  Update () {
	
	}
	//展示钻石商城
	public void ShowStore(){
		DiamondsInit ();
		// The close tweens last 0.1 s, matching the 0.1 s delay of the show tween that follows.
		ClosePayPlane (true);
		iTween.MoveTo (Store, iTween.Hash ("position", showpayPos, "time", 0.5f,"delay",0.1f));
	}
	//展示新手礼包
	public void ShowNewPlayerGifts(){
		ClosePayPlane (true);
		iTween.MoveTo (NewPlayerGift, iTween.Hash ("position", showpayPos, "time", 0.5f,"delay",0.1f));}
	
	//展示首次礼包
	void ShowFirstGifts(){
		ClosePayPlane (true);
		iTween.MoveTo (FirstGift, iTween.Hash ("position", showpayPos, "time", 0.5f,"delay",0.1f));
	}
	//展示后续礼包
	public void ShowNextGifts(){
		ClosePayPlane (true);
		iTween.MoveTo (NextGift, iTween.Hash ("position", showNextGiftPos, "time", 0.5f,"delay",0.1f));
	}
	//关掉所有菜单
	public void ClosePayPlane(){
		      //背景
		if (GM.Fade_1.activeSelf){
			GM.Fade_1.SetActive(false);
		}
		iTween.MoveTo (Store, closePayPos, 0.5f);
		iTween.MoveTo (NewPlayerGift, closePayPos, 0.5f);
		iTween.MoveTo (FirstGift, closePayPos, 0.5f);
		iTween.MoveTo (NextGift, closeNextGiftPos, 0.5f);

		//调用游戏结束界面
		if (GM.CubeArray [4, 4] != null && GM.IsOver () && SSWPrefs.GetInt ("Diamonds") < 9 && SSWPrefs.GetInt ("Tips_Num") < 1 && SSWPrefs.GetInt ("Rerank_Num") < 1) {
			Invoke ("GameOver", 0.5f);
		}
	}//关掉所有菜单
	/// <summary>
	/// A faster 0.1 s close that skips the fade and the game-over check; the argument is not read.
	/// </summary>
	public void ClosePayPlane(bool IsAll){
		iTween.MoveTo (Store, closePayPos, 0.1f);
		iTween.MoveTo (NewPlayerGift, closePayPos, 0.1f);
		iTween.MoveTo (FirstGift, closePayPos, 0.1f);
		iTween.MoveTo (NextGift, closeNextGiftPos, 0.1f);
	}

	//关掉所有菜单并结束游戏
	public void ClosePayOver(){
		iTween.MoveTo (Store, closePayPos, 0.5f);
		iTween.MoveTo (NewPlayerGift, closePayPos, 0.5f);
		iTween.MoveTo (FirstGift, closePayPos, 0.5f);
		iTween.MoveTo ( NextGift, closeNextGiftPos, 0.5f);
		// Invoke finds GameOver by its string name, so renaming that method would stop this call
		// from reaching it.
		Invoke ("GameOver", 0.5f);
	}

	void GameOver(){
		GM.Over ();
	}

	void  DiamondsInit(){
		Diamonds.text = SSWPrefs.GetInt ("Diamonds").ToString();
	}
	//支付
	void  Buy_1(){
		// Each Buy method only starts a purchase with its pay code and credits nothing itself.
		EasySDK.CallPurchases("PAYCODE_PLACEHOLDER_02");
	}
	void  Buy_2(){
		EasySDK.CallPurchases("PAYCODE_PLACEHOLDER_03");
	}
	void  Buy_3(){
		EasySDK.CallPurchases("PAYCODE_PLACEHOLDER_04");
	}
	void  Buy_4(){
		EasySDK.CallPurchases("PAYCODE_PLACEHOLDER_05");
	}
	
	void  BuyGifts_First(){
		EasySDK.CallPurchases("PAYCODE_PLACEHOLDER_01");
	}
    void BuyGifts_Next()
    {
        EasySDK.CallPurchases("PAYCODE_PLACEHOLDER_06");
    }
	public void Get_1(){
		// Read, add, write back: a balance of 10 becomes 65.
		SSWPrefs.SetInt ("Diamonds", SSWPrefs.GetInt ("Diamonds") + 55);
		DiamondsInit ();
		// The GameManager label is refreshed only when its object is active.
		if (GM.gameObject.activeSelf) {
			GM.DiamondsInit();
		}
	}
	
	
	public void Get_2(){
		SSWPrefs.SetInt ("Diamonds", SSWPrefs.GetInt ("Diamonds")+120);
		DiamondsInit();
		if (GM.gameObject.activeSelf) {
			GM.DiamondsInit();
		}
	}
	
	public void Get_3(){
		SSWPrefs.SetInt ("Diamonds", SSWPrefs.GetInt ("Diamonds") + 220);
		DiamondsInit();
		if (GM.gameObject.activeSelf) {
			GM.DiamondsInit();
		}
	}
	
	public void Get_4(){
		SSWPrefs.SetInt ("Diamonds", SSWPrefs.GetInt ("Diamonds") + 400);
		DiamondsInit();
		if (GM.gameObject.activeSelf) {
			GM.DiamondsInit();
		}
	}
    void  BuyGifts_NewPlayer()
    {
		SSWPrefs.SetInt ("Diamonds", SSWPrefs.GetInt ("Diamonds") + 20);
		SSWPrefs.SetInt("Rerank_Num",SSWPrefs.GetInt("Rerank_Num")+2);
		SSWPrefs.SetInt("Tips_Num",SSWPrefs.GetInt("Tips_Num")+2);
		// Sets the IsGetNewPlayerGift flag to 1 after granting 20 diamonds and 2 each of reranks
		// and tips.
		SSWPrefs.SetInt ("IsGetNewPlayerGift", 1);
		DiamondsInit ();
		ClosePayPlane ();
		if (GM.gameObject.activeSelf) {
			GM.DiamondsInit();
		}
	}
    //获得首次礼包
    public void GetGifts_First()
    {

		SSWPrefs.SetInt ("Diamonds", SSWPrefs.GetInt ("Diamonds") + 300);
		SSWPrefs.SetInt ("IsBuyFirstGift", 1);
		// The GameManager is found by a scene search here, not through the GM field.
		FindObjectOfType<GameManager> ().Gifts.gameObject.SetActive (false);
		DiamondsInit ();
		ClosePayPlane ();
		if (GM.gameObject.activeSelf) {
			GM.DiamondsInit();
		}
    }
	public void GetGifts_Next(){
		SSWPrefs.SetInt ("Diamonds", SSWPrefs.GetInt ("Diamonds") + 200);
		SSWPrefs.SetInt("Rerank_Num",SSWPrefs.GetInt("Rerank_Num")+5);
		SSWPrefs.SetInt("Tips_Num",SSWPrefs.GetInt("Tips_Num")+5);
		DiamondsInit ();
		ClosePayPlane ();
		if (GM.gameObject.activeSelf) {
			GM.DiamondsInit();
		}
		// Unlike the other Get methods, this one also hides GM.Fade.
		if (GM.Fade.activeSelf){
			GM.Fade.SetActive(false);
		}
	}
}
