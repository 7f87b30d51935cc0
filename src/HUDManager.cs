/*
 * Drives the menu and in-game HUD. Scene buttons store a target in Globals.levelToLoad and then
 * load the "loader" scene. Pause toggles Time.timeScale together with the pause menu. Palette
 * buttons paint the car body's second material and record the colour in Globals, so the game scene
 * applies it again. Start chooses what to do from the loaded level name.
 */
using UnityEngine;

public class HUDManager : MonoBehaviour {

	public GameObject pauseMenuObject;
	public GameObject carBody;
	public Color[] colors;

	private bool isPaused;

	void Start () {
		TPAdmobManager.ShowTopBanner(false);

		if(Application.loadedLevelName == "menu") {
			PopupAdManager.ShowPopupAd();

			// An alpha of zero, as the colour has before any is stored, counts as no colour picked yet,
			// so the first palette entry is applied and stored.
			if(Globals.selectedColor.a == 0) {
				Color col = colors[0];

				// materials[1] is the body paint slot, and every colour path here writes that same
				// index, so the renderer needs at least two materials.
				carBody.transform.renderer.materials[1].color = col; 
				Globals.selectedColor = col;
			} else {
				carBody.transform.renderer.materials[1].color = Globals.selectedColor;
			}
			
		} else if (Application.loadedLevelName == "game") {
			carBody.transform.renderer.materials[1].color = Globals.selectedColor;
		}
	}
	
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)) {
			if(Application.loadedLevelName == "game") {
				pausePressed();
			}
		}
	}
	
	public void pausePressed() {
		isPaused = !isPaused;
		if(isPaused) {
			// Paused time runs at a tiny positive scale, not zero; exitPressed and restartPressed
			// set it back to 1 because they may be called while paused.
			Time.timeScale = 0.00000001f;
			pauseMenuObject.SetActive(true);
		} else {
			Time.timeScale = 1;
			pauseMenuObject.SetActive(false);
		}
	}

	public void freePressed() {
		PopupAdManager.ShowPopupAd();
	}
	
	public void exitPressed() {
		Globals.levelToLoad = "menu";
		Application.LoadLevel("loader");
		Time.timeScale = 1;
	}
	
	public void restartPressed() {
		Globals.levelToLoad = "game";
		Application.LoadLevel("loader");
		Time.timeScale = 1;
	}
	
	public void playPressed() {
		Globals.levelToLoad = "game";
		Application.LoadLevel("loader");
	}
	
	public void exitGamePressed() {
		Application.Quit();
	}

	/// <summary>
	/// Each colorPressedN applies colors[N], so the palette must hold at least six entries.
	/// </summary>
	public void colorPressed0() {
		Color col = colors[0];

		carBody.transform.renderer.materials[1].color = col; 
		Globals.selectedColor = col;
	}

	public void colorPressed1() {
		Color col = colors[1];
		
		carBody.transform.renderer.materials[1].color = col; 
		Globals.selectedColor = col;
	}

	public void colorPressed2() {
		Color col = colors[2];
		
		carBody.transform.renderer.materials[1].color = col; 
		Globals.selectedColor = col;
	}

	public void colorPressed3() {
		Color col = colors[3];
		
		carBody.transform.renderer.materials[1].color = col; 
		Globals.selectedColor = col;
	}

	public void colorPressed4() {
		Color col = colors[4];
		
		carBody.transform.renderer.materials[1].color = col; 
		Globals.selectedColor = col;
	}

	public void colorPressed5() {
		Color col = colors[5];
		
		carBody.transform.renderer.materials[1].color = col; 
		Globals.selectedColor = col;
	}
}
