/*
 * Boot scene: initialises both ad networks, starts preloading an AdMob and a Chartboost
 * interstitial, then loads the menu 2.5 seconds later.
 */
using System.Collections;
using UnityEngine;


public class Initializer : MonoBehaviour
{
	void Awake()
	{
	}

	void Start()
	{
		// init ads and start preloading interstitials
		TPAdmobManager.Init();
		TPChartboostManager.Init();

		TPAdmobManager.RequestInterstitial( false );
		TPChartboostManager.CacheInterstitial( true );
		StartCoroutine("waitAndLoadMenu");
	}

	private IEnumerator waitAndLoadMenu() {
				yield return new WaitForSeconds (2.5f);
		 
				Application.LoadLevel("menu");
		}
}
