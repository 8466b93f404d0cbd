/*
 * Gives this object's particle system a random start color, chosen from seven fixed colors, each
 * with its own random alpha. Start must build all seven colors before RandomColor runs, because
 * RandomColor only copies one of them into the particle system's startColor.
 */
using UnityEngine;
using System;

public class ParticleScript : MonoBehaviour {
	//方块颜色
	int type;
	Color32 cubecolor1;
	Color32 cubecolor2;
	Color32 cubecolor3;
	Color32 cubecolor4;
	Color32 cubecolor5;
	Color32 cubecolor6;
	Color32 cubecolor7;
	// Use this for initialization
	void  Start () {
		//初始化方块颜色
		cubecolor1 = new Color32 (217, 19, 140, RandomAlpha());
		cubecolor2 = new Color32 (231, 51, 159, RandomAlpha());
		cubecolor3 = new Color32 (254, 110, 164, RandomAlpha());
		cubecolor4 = new Color32 (254, 158, 164, RandomAlpha());
		cubecolor5 = new Color32 (254, 179, 155, RandomAlpha());
		cubecolor6 = new Color32 (254, 58, 143, RandomAlpha());
		cubecolor7 = new Color32 (229, 196, 175, RandomAlpha());
		RandomColor ();
	}
	
	// Update is called once per frame
	void  Update () {
	
	}

	void RandomColor(){
		// The int overload of Random.Range excludes its upper bound, so type is 1 to 7 and one of
		// the seven cases always matches.
		type = UnityEngine.Random.Range (1, 8);//随机选撞击颜色
		switch (type) {
		case 1:
			transform.particleSystem.startColor = cubecolor1;
			break;
		case 2:
			transform.particleSystem.startColor = cubecolor2;
			break;
		case 3:
			transform.particleSystem.startColor = cubecolor3;
			break;
		case 4:
			transform.particleSystem.startColor = cubecolor4;
			break;
		case 5:
			transform.particleSystem.startColor = cubecolor5;
			break;
		case 6:
			transform.particleSystem.startColor = cubecolor6;
			break;
		case 7:
			transform.particleSystem.startColor = cubecolor7;
			break;
		}
	}


	private byte RandomAlpha(){
		// The int Range(100, 200) returns 100 to 199, which always fits a byte, so the conversion
		// cannot overflow.
		return Convert.ToByte (UnityEngine.Random.Range (100, 200));
	}
}
