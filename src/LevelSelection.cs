/*
 * Drives the level-selection screen. Unlock progress is a 1-based count of open levels, stored in
 * PlayerPrefs under GameConstants.unlockedLevels and defaulting to 1. checkLevelsAreLocked hides
 * overlays from that count, and checkIfUnlocked tests a tapped level against it before selectLevel
 * stores GameConstants.activeLevel. The onSuccess purchase callbacks raise the count or set other
 * flags, then refresh the overlays and close the panels. Navigation methods play btnSound, load a
 * scene and make AdController calls.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class LevelSelection : MonoBehaviour {	
	public AudioSource btnSound;
	public GameObject loading;
	public GameObject[] locks;
	public GameObject storePanel;
	public GameObject gift0Panel;
	public GameObject gift1Panel;
	public GameObject selectBtn;
	/// <summary>
	/// Visible page: 1 shows first and 2 shows second; starting from 0, the nextLevels call in
	/// Start brings it to 1.
	/// </summary>
	public int currentPart;
	public GameObject first;
	public GameObject second;
	public GameObject levelLockedPanel;

	void OnEnable()
	{

		AdController._AdController.u3dCallAndroidPopGift ("1");
    }

	// Use this for initialization
	void Start () {
		checkLevelsAreLocked ();
		// Time.timeScale is global and survives scene loads, so a value left at 0 by another scene
		// is undone here.
		Time.timeScale = 1;
		// Besides showing page 1, this plays btnSound and calls ShowInterAD once when the screen
		// opens.
		nextLevels ();
		selectBtn.SetActive (false);
		Screen.orientation = ScreenOrientation.LandscapeRight;
	}
	public void checkLevelsAreLocked()
	{
		// This only hides overlays and never shows one again. Lock i belongs to level i + 1: with
		// unlockedLevels = 3, locks 0 to 2 are hidden and lock 3 onwards stays visible.
		for (int i = 0; i < locks.Length; i++)
		{
			Debug.Log ("i: "+i);
			if (i < PlayerPrefs.GetInt (GameConstants.unlockedLevels, 1))
			{
				locks [i].SetActive (false);
			}
		}
	}
	// Update is called once per frame
	void Update () {
		
	}
	public void toggleLockPanel(bool val)
	{
		if(val)
			levelLockedPanel.SetActive (true);
		else
			levelLockedPanel.SetActive (false);
	}
	public void toggleStorePanel(bool val)
	{
		if(val)
			storePanel.SetActive (true);
		else
			storePanel.SetActive (false);
	}
	public void showGiftPanel(string val)
	{
		if (val.Equals ("0")){
			gift0Panel.SetActive (true);
			gift1Panel.SetActive (false);
		}
		else if(val.Equals("1")){
			gift1Panel.SetActive (true);
			gift0Panel.SetActive (false);
		}
	}
	public void giftBtn(string val)
	{
		AdController._AdController.u3dCallAndroidPay (val);
	}
	public void unlockAll()
	{
		// A count of 60 lets every level up to 60 pass checkIfUnlocked.
		PlayerPrefs.SetInt (GameConstants.unlockedLevels,60);
		PlayerPrefs.Save ();
		checkLevelsAreLocked ();
	}
	public void toGamePlay()
	{
		btnSound.Play ();
		loading.SetActive (true);
		// LoadScene takes effect on the next frame, so the ad calls below still run.
		SceneManager.LoadScene ("GamePlay");
		AdController._AdController.ShowADHeibao ();
		AdController._AdController.u3dCallAndroidPopTimerGift ("1");

	}
	public void toVehicleSelection()
	{
		btnSound.Play ();
		SceneManager.LoadScene ("VehicleSelection");
		AdController._AdController.ShowADHeibao ();
		AdController._AdController.u3dCallAndroidPopGift ("1");
	}
	public void toModeSelection()
	{
		btnSound.Play ();
		SceneManager.LoadScene ("ModeSelection");
		AdController._AdController.ShowADHeibao ();
		AdController._AdController.u3dCallAndroidPopGift ("1");
	}
	public void toMainMenu()
	{
		btnSound.Play ();
		SceneManager.LoadScene ("MainMenu");
		AdController._AdController.ShowInterAD ();
		AdController._AdController.ShowADHeibao ();
		AdController._AdController.u3dCallAndroidPopGift ("1");
	}
	public void selectLevel(int num)
	{
		btnSound.Play ();
		// A tap on a locked level leaves GameConstants.activeLevel unchanged.
		if (checkIfUnlocked (num)) {
			GameConstants.activeLevel = num;
		}

	}
	/// <summary>
	/// With a stored count of 3, levels 1 to 3 return true and show selectBtn. Level 4 returns
	/// false, hides selectBtn and makes both u3dCallAndroidPopGift calls.
	/// </summary>
	public bool checkIfUnlocked(int levelToCheck)
	{
		if (levelToCheck > PlayerPrefs.GetInt (GameConstants.unlockedLevels, 1)) {
			AdController._AdController.u3dCallAndroidPopGift ("0");
			AdController._AdController.u3dCallAndroidPopGift ("1");
			selectBtn.SetActive (false);
			return false;
		}
		selectBtn.SetActive (true);
		return true;

	}
	public void nextLevels()
	{
		btnSound.Play ();
		currentPart += 1;
		// Wraps forward: 1 → 2 → 1.
		if (currentPart > 2) {
			currentPart = 1;
		}
		switch (currentPart) {
		case 1:
			first.SetActive (true);
			second.SetActive (false);
			break;
		case 2:
			first.SetActive (false);
			second.SetActive (true);
			break;
		}
		AdController._AdController.ShowInterAD ();
	}
	public void prevLevels()
	{
		btnSound.Play ();
		currentPart -= 1;
		// Wraps backward: 2 → 1 → 0, and 0 becomes 2.
		if (currentPart == 0) {
			currentPart = 2;
		}
		switch (currentPart) {
		case 1:
			first.SetActive (true);
			second.SetActive (false);
			break;
		case 2:
			first.SetActive (false);
			second.SetActive (true);
			break;
		}
	}

	/// <summary>
	/// Takes a bare product ID. Each known ID writes its flags to PlayerPrefs and saves them, and
	/// the level-changing IDs also refresh the overlays and close the store and lock panels. Any
	/// unknown ID reaches default and grants removeAds.
	/// </summary>
	public void onSuccess(string product){
		
		Debug.Log ("onSuccess: "+product);
		switch (product) {
		// Test product ID: grants removeAds and all 60 levels.
		case "android.test.purchased":
			PlayerPrefs.SetInt (GameConstants.removeAds,1);
			PlayerPrefs.SetInt (GameConstants.unlockedLevels,60);
			PlayerPrefs.Save ();
			checkLevelsAreLocked ();
			toggleStorePanel (false);
			toggleLockPanel (false);
			break;

		//New Product IDs
		case "tas.sfm.removeads":
			PlayerPrefs.SetInt (GameConstants.removeAds,1);
			PlayerPrefs.Save ();
			TsAdsManager.HideAdmob ();
			Debug.Log ("removeAd Complete: ");
			break;

		case "tas.sfm.unlockselection":
			PlayerPrefs.SetInt (GameConstants.car1,1);
			PlayerPrefs.SetInt (GameConstants.car2,1);
			PlayerPrefs.Save ();
			checkLevelsAreLocked ();
			toggleStorePanel (false);
			toggleLockPanel (false);
			Debug.Log ("unlock Slection Complete: ");
			break;

		case "tas.sfm.unlocklevels":
			PlayerPrefs.SetInt (GameConstants.unlockedLevels,60);
			PlayerPrefs.Save ();
			checkLevelsAreLocked ();
			toggleStorePanel (false);
			toggleLockPanel (false);
			Debug.Log ("unlock levels Complete: ");
			break;

		case "tas.sfm.unlockall":
			PlayerPrefs.SetInt (GameConstants.removeAds,1);
			PlayerPrefs.SetInt (GameConstants.car1,1);
			PlayerPrefs.SetInt (GameConstants.car2,1);
			PlayerPrefs.SetInt (GameConstants.unlockedLevels,60);
			// GetInt reads the in-memory values just set, so the refresh is correct even though
			// Save comes after it.
			checkLevelsAreLocked ();
			toggleStorePanel (false);
			toggleLockPanel (false);
			PlayerPrefs.Save ();
			Debug.Log ("unlock ALll Complete: ");
			break;
		
		default:
			PlayerPrefs.SetInt (GameConstants.removeAds,1);
			PlayerPrefs.Save ();
			Debug.Log ("default removeAds");
			break;
		}

	}
	/// <summary>
	/// Handles purchases the same way as the string overload but is keyed on product.id. Each known
	/// ID also logs an Analytics event, and the test and unlock-all cases also call
	/// TsAdsManager.HideAdmob.
	/// </summary>
	public void onSuccess(Sdkbox.Product product){
		
		Debug.Log ("onSuccess: "+product.name);
		switch (product.id) {
		case "android.test.purchased":
			PlayerPrefs.SetInt (GameConstants.removeAds,1);
			PlayerPrefs.SetInt (GameConstants.unlockedLevels,60);
			PlayerPrefs.Save ();
			TsAdsManager.HideAdmob ();
			checkLevelsAreLocked ();
			toggleStorePanel (false);
			toggleLockPanel (false);
			Analytics.LogEvent("InAppPurchase","testPurchased",1);

			break;
			//New Product IDs
		case "tas.sfm.removeads":
			PlayerPrefs.SetInt (GameConstants.removeAds,1);
			PlayerPrefs.Save ();
			TsAdsManager.HideAdmob ();
			Debug.Log ("removeAd Complete: ");
			Analytics.LogEvent("InAppPurchase","removeAds",1);
			break;

		case "tas.sfm.unlockselection":
			PlayerPrefs.SetInt (GameConstants.car1,1);
			PlayerPrefs.SetInt (GameConstants.car2,1);
			PlayerPrefs.Save ();
			checkLevelsAreLocked ();
			toggleStorePanel (false);
			toggleLockPanel (false);
			Debug.Log ("unlock Slection Complete: ");
			Analytics.LogEvent("InAppPurchase","UnlockSelection",1);
			break;

		case "tas.sfm.unlocklevels":
			PlayerPrefs.SetInt (GameConstants.unlockedLevels,60);
			PlayerPrefs.Save ();
			checkLevelsAreLocked ();
			toggleStorePanel (false);
			toggleLockPanel (false);
			Debug.Log ("unlock levels Complete: ");
			Analytics.LogEvent("InAppPurchase","unlockLevels",1);
			break;

		case "tas.sfm.unlockall":
			PlayerPrefs.SetInt (GameConstants.removeAds,1);
			PlayerPrefs.SetInt (GameConstants.car1,1);
			PlayerPrefs.SetInt (GameConstants.car2,1);
			PlayerPrefs.SetInt (GameConstants.unlockedLevels,60);
			checkLevelsAreLocked ();
			toggleStorePanel (false);
			toggleLockPanel (false);
			PlayerPrefs.Save ();
			TsAdsManager.HideAdmob ();
			Debug.Log ("unlock ALll Complete: ");
			Analytics.LogEvent("InAppPurchase","unlockAll",1);
			break;

		default:
			PlayerPrefs.SetInt (GameConstants.removeAds,1);
			PlayerPrefs.Save ();
			Debug.Log ("default removeAds");
			break;
		}

	}
}
