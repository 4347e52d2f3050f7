using System.Collections;
using UnityEngine;
 
 
public class ScreenShot : MonoBehaviour
{

	// For capturing screen shots

	int count;
 
	void Update()
	{
		//the K button triggers the screenshot, may be easier as single button or attached to another action
		if (Input.GetKeyDown("k"))
		{
			StartCoroutine (ScreenshotEncode());
		}
	}
 
	IEnumerator ScreenshotEncode()
	{
		//waits until render of the finished frame
		yield return new WaitForEndOfFrame();

		// creates a new texture based on on the current resolution
		Texture2D texture = new Texture2D (Screen.width, Screen.height, TextureFormat.RGB24, false);
		texture.ReadPixels (new Rect (0, 0, Screen.width, Screen.height), 0, 0);

		//Saving the texture to png file
		texture.Apply ();
		yield return 0;
		byte[] bytes = texture.EncodeToPNG ();
		// count starts at 0 each run, so files from an earlier run with the same number get
		// overwritten.
		System.IO.File.WriteAllBytes (Application.dataPath + "/Desktop/testscreen-" + count + ".png", bytes);
		count++;
		// The texture is destroyed after encoding so each capture frees its memory.
		Object.DestroyObject(texture);
	}
}
