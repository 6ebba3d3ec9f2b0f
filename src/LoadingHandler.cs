/*
 * Shows an interstitial ad, then loads the scene at build index 1.
 */
using UnityEngine;


public class LoadingHandler : MonoBehaviour {
	
	private void LoadLevel()
	{
		InterstitialAdShow.Instance.ShowInterstitial ();
		// Index 1 follows the scene order in the build settings.
		Application.LoadLevel (1);
	}
}
