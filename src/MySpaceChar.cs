/*
 * Animates a character sprite: AniPlay cycles frames 01 to 03 every 0.2 seconds while AniState is
 * PLAY, idles on NONE and stops on END.
 */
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
		int frame = 1;
		Image.spriteName = "man_silhouette_0" + frame;
		while (true)
		{
			if (AniState == ANISTATE.PLAY)
			{
				// Frame wraps from 3 back to 1, so frame 4 never shows.
				frame ++;
				if (frame >= 4)
				{
					frame = 1;
				}
				yield return new WaitForSeconds(0.2f);
				Image.spriteName = "man_silhouette_0" + frame;
			}
			if (AniState == ANISTATE.END)
			{
				break;
			}
			yield return null;
		}
	}
}
