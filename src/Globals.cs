/*
 * Static fields carry the level to load and the car colour between scenes.
 */
using UnityEngine;

public class Globals : MonoBehaviour {

	public static string levelToLoad;
	public static Color selectedColor;

	void Start () {
	
	}
	
	void Update () {
	
	}
}
