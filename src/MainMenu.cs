/*
 * Runs the main menu. Start makes sure the unlocked-level count exists (1 on first launch), hides
 * the remove-ads button once that purchase is recorded and forces landscape. Buttons play
 * btnSound, then load another scene, open a link from GameConstants or toggle the exit panel, and
 * Escape calls AdController's exit. onSuccess records purchases in the same PlayerPrefs keys that
 * the level screen reads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour {
    public AudioSource btnSound;
    public GameObject exitPanel;
	public GameObject removeAdsBtn;
	// Use this for initialization
	void Start () {
		Time.timeScale = 1;
        // Seeding the key here lets later screens rely on it; the level screen also treats a
        // missing key as 1.
        if (!PlayerPrefs.HasKey(GameConstants.unlockedLevels))
            PlayerPrefs.SetInt(GameConstants.unlockedLevels, 1);
		if (PlayerPrefs.GetInt (GameConstants.removeAds, 0) == 1)
			removeAdsBtn.SetActive (false);
		Screen.orientation = ScreenOrientation.LandscapeRight;
	}
	
	// Update is called once per frame
	void Update () {
		// On Android the back button arrives as KeyCode.Escape, so this also handles the system
		// back press.
		if (Input.GetKeyUp (KeyCode.Escape)) {
			print ("123123123");
			AdController._AdController.exit ();
		
		}
	}

	public void toLevelSelection()
	{
		btnSound.Play ();
		SceneManager.LoadScene ("LevelSelection");
		AdController._AdController.ShowADHeibao ();
	}
	public void toVehicleSelection()
	{
		btnSound.Play ();
		SceneManager.LoadScene ("VehicleSelection");
		AdController._AdController.ShowADHeibao ();
	}
	public void toModeSelection()
	{
		btnSound.Play ();
		SceneManager.LoadScene ("ModeSelection");
		AdController._AdController.ShowADHeibao ();
		AdController._AdController.u3dCallAndroidPopGift ("1");

	}
	public void RateUs(){

		btnSound.Play ();
		Application.OpenURL(GameConstants.rateUsLink);
	}
	/// <summary>
	/// Maps 1 to 3 onto the three marketing links; any other value only plays the sound.
	/// </summary>
	public void Marketing(int val){
		btnSound.Play ();
		switch (val) {
		case 1:
			Application.OpenURL(GameConstants.marketingLink1);
			break;
		case 2:
			Application.OpenURL(GameConstants.marketingLink2);
			break;
		case 3:
			Application.OpenURL(GameConstants.marketingLink3);
			break;

		default:
			break;
		}
	}

	public void MoreApps(){
		btnSound.Play ();
		Application.OpenURL(GameConstants.moreAppsLink);
	}
	public void toggleExitScreen(bool val){
			if (val) {
				exitPanel.SetActive (true);

			}
			else {
				exitPanel.SetActive (false);
			}
	}
	public void YesExit()
	{
		Application.Quit();
	}
	public void NoResumePlay(){
			toggleExitScreen (false);
	}


	/// <summary>
	/// Unknown IDs fall to default and grant removeAds. Only the unlock-all case hides removeAdsBtn
	/// immediately; the other cases leave it visible until the next Start.
	/// </summary>
	public void onSuccess(Sdkbox.Product product){

		Debug.Log ("onSuccess: " + product.name);
		switch (product.id)
		{
        //testPurchsed / Purchased
		case "android.test.purchased":
                PlayerPrefs.SetInt(GameConstants.car1, 1);
                PlayerPrefs.SetInt(GameConstants.car2, 1);
                PlayerPrefs.Save();
			break;
		//removeAd/ removeAds
		case "tas.sfm.removeads":
			PlayerPrefs.SetInt (GameConstants.removeAds,1);
			PlayerPrefs.Save ();
			Debug.Log ("removeAd Complete: ");
			break;
        //unlock all characters ( characters)
        case "tas.sfm.unlockselection":
                PlayerPrefs.SetInt (GameConstants.car1,1);
                PlayerPrefs.SetInt (GameConstants.car2,1);
                PlayerPrefs.Save();
			Debug.Log ("unlock Slection Complete: ");
			break;
        //unlock all level / levels
        case "tas.sfm.unlocklevels":
                // Stores 60 as the unlocked count, which the level screen compares against each
                // level number.
                PlayerPrefs.SetInt(GameConstants.unlockedLevels,60);
                PlayerPrefs.Save();
                Debug.Log ("unlock levels Complete: ");
			break;
        //all for all
        case "tas.sfm.unlockall":
			PlayerPrefs.SetInt (GameConstants.removeAds,1);
			PlayerPrefs.SetInt (GameConstants.car1,1);
			PlayerPrefs.SetInt (GameConstants.car2,1);
			PlayerPrefs.SetInt (GameConstants.unlockedLevels,60);
			PlayerPrefs.Save ();
			removeAdsBtn.SetActive (false);
			Debug.Log ("unlock ALll Complete: ");
			break;
		//DEfault

		default:
			PlayerPrefs.SetInt (GameConstants.removeAds,1);
			PlayerPrefs.Save ();
			Debug.Log ("default removeAds");
			break;
		}

	}
}
