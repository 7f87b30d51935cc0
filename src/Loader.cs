/*
 * Intermediate scene that at once loads the level named in Globals.levelToLoad.
 */
using UnityEngine;

public class Loader : MonoBehaviour {

	void Start () {
		Application.LoadLevel(Globals.levelToLoad);
	}
}
