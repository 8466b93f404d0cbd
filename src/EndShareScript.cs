using UnityEngine;
using UnityEngine.UI;

public class EndShareScript : MonoBehaviour {
	public GameManager GM;
	public int HighestCube;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnMouseDown(){
		// The highest value is read at each share, so it is the game just ended.
		HighestCube = GM.HighestCube;
		// The percentage in the share text is HighestCube-1; the text changes from 10 upward.
		if(HighestCube <10){
			EasySDK.CallShare("我合到了"+HighestCube+",成功击败了全国"+(HighestCube-1)+"%的玩家，只差一步就能合到10了，快和朋友一起来玩吧！","我合到了"+HighestCube+",成功击败了全国"+(HighestCube-1)+"%的玩家，只差一步就能合到10了，快和朋友一起来玩吧！");
		}else{
			EasySDK.CallShare("我成功合到了"+HighestCube+"，我已经超越全国"+(HighestCube-1)+"%的玩家，你求我再收了神通，你分享我再收你为徒儿哦！","我成功合到了"+HighestCube+"，我已经超越全国"+(HighestCube-1)+"%的玩家，你求我再收了神通，你分享我再收你为徒儿哦！");
		}
	}
}
