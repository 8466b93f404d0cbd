// Stand-ins for 2D Toolkit (tk2d), the renderer: tk2dSprite, tk2dTextMesh and tk2dSpriteAnimator.
// Nothing is drawn and there are no images: a sprite keeps the name of the one it shows, a text mesh
// its text and an animator the clip it plays, so that the screen can be printed.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public string spriteName;
	public int SortingOrder;
	public Vector3 scale = Vector3.one;

	public void SetSprite(string name) => spriteName = name;
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public int SortingOrder;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public string clipName;

	public void Play(string name) => clipName = name;
}
