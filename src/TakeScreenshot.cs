/*
 * On each F9 press, saves a screenshot under the first unused name screenshot<n>.png, with n
 * counting up from the last number this instance used.
 */
using UnityEngine;
using System.IO;



public class TakeScreenshot : MonoBehaviour
{		
	private int screenshotCount;

	void Update()
	{
		if (Input.GetKeyDown("f9"))
		{
			string filename;
			do
			{
				screenshotCount++;
				filename = "screenshot" + screenshotCount + ".png";
			}
			while (File.Exists(filename));
			Application.CaptureScreenshot(filename); 
		}
	}
}
