/*
 * Advances the tutorial one step per tap, using count (reset on each enable) to pick the next
 * ShowHelp step. The collider is disabled for one to three seconds so that taps cannot skip ahead.
 * Taps after the sixth step do nothing.
 */
using UnityEngine;

public class HelpManager : MonoBehaviour {
	public GameManager GM;
	
	int count;
	// Use this for initialization

	void OnEnable () {
		 count = 0;
	}

	void OnMouseDown()
	{
		switch(count)
		{
		case 0:
			GM.ShowHelp2();
			Debug.Log(count);
			count++;
			collider.enabled = false;
			Invoke("ColliderWake",1);
			break;
		case 1:
			GM.ShowHelp3();
			count++;
			collider.enabled = false;
			Invoke("ColliderWake",2);
			break;
		case 2:
			GM.ShowHelp4();
			count++;
			collider.enabled = false;
			Invoke("ColliderWake",1);
			break;
		case 3:
			GM.ShowHelp5();
			count++;
			collider.enabled = false;
			Invoke("ColliderWake",1);
			break;
		case 4:
			GM.ShowHelp6();
			count++;
			collider.enabled = false;
			Invoke("ColliderWake",3);
			break;
		case 5:
			GM.ShowHelp7();
			count++;
			collider.enabled = false;
			Invoke("ColliderWake",2);
			break;
		}

	}

	void ColliderWake()
	{
		collider.enabled = true;
	}
}
