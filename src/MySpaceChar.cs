using UnityEngine;
using System.Collections;

public class MySpaceChar : MonoBehaviour {

	public enum ANISTATE {
		NONE, PLAY, END
	}
	public ANISTATE AniState = new ANISTATE();

	public UISprite Image;

	void Start () {
	
	}
	

	void Update () {
	
	}

	public IEnumerator AniPlay()
	{
		int num = 1;
		Image.spriteName = "man_silhouette_0" + num;
		while (true)
		{
			if (AniState == ANISTATE.PLAY)
			{
				num ++;
				if (num >= 4)
				{
					num = 1;
				}
				yield return new WaitForSeconds(0.2f);
				Image.spriteName = "man_silhouette_0" + num;
			}
			if (AniState == ANISTATE.END)
			{
				break;
			}
			yield return null;
		}
	}
}
