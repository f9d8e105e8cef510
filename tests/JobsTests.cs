/*
 * xUnit tests that open each scene through Scenes.Open and call the scripts' public methods as
 * buttons would. They check PlayerPrefs, which objects are shown and the lines the stub engine and
 * services print. The constructor resets the static state the stubs keep for the whole process and
 * sends Console output into a StringWriter; Dispose restores it. Because Console.Out and those
 * statics are shared, parallel tests are turned off. Printed returns the captured text and clears
 * it, so each check sees only what was printed since the previous call.
 */
using Sdkbox;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static GameConstants;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh install, opens a scene as play/ does and reads what the stand-ins print.
public class JobsTests : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter();
	List<MonoBehaviour> scripts;

	public JobsTests()
	{
		PlayerPrefs.DeleteAll();
		(activeLevel, activeCharacter) = (1, 1);
		(Time.timeScale, Screen.orientation) = (0, ScreenOrientation.Portrait);
		Console.SetOut(output);
	}

	public void Dispose() => Console.SetOut(console);

	T Open<T>(string scene)
	{
		scripts = Scenes.Open(scene);
		// Returns the first in build order. In GamePlay the player holding the characters comes
		// before the body, so Open<LoadPlayer> gives the player.
		return scripts.OfType<T>().First();
	}

	string Printed()
	{
		var text = output.ToString();
		output.GetStringBuilder().Clear();
		return text;
	}

	static string Scene => SceneManager.GetActiveScene().name;

	/// <summary>
	/// The order is removeAds, car1, car2, unlockedLevels; a key never set reads 0.
	/// </summary>
	static (int, int, int, int) Granted() => (PlayerPrefs.GetInt(removeAds), PlayerPrefs.GetInt(car1),
		PlayerPrefs.GetInt(car2), PlayerPrefs.GetInt(unlockedLevels));

	[Fact]
	public void MenuOpensAFirstRunWithOneLevelAndHidesRemoveAdsOnceBought()
	{
		var menu = Open<MainMenu>("MainMenu");
		Assert.Equal(1, PlayerPrefs.GetInt(unlockedLevels));
		Assert.True(menu.removeAdsBtn.activeSelf);
		Assert.Equal((1f, ScreenOrientation.LandscapeRight), (Time.timeScale, Screen.orientation));
		PlayerPrefs.SetInt(unlockedLevels, 7);
		PlayerPrefs.SetInt(removeAds, 1);
		// Reopening reads the stored values: 7 is kept rather than reset to the first-run 1, and a
		// stored removeAds hides the button.
		menu = Open<MainMenu>("MainMenu");
		Assert.Equal(7, PlayerPrefs.GetInt(unlockedLevels));
		Assert.False(menu.removeAdsBtn.activeSelf);
	}

	[Fact]
	public void MenuButtonsLoadTheirScenesWithTheirAds()
	{
		var menu = Open<MainMenu>("MainMenu");
		Printed();
		menu.toLevelSelection();
		Assert.Equal("sound: btnSound\nscene loaded: LevelSelection\nad: ShowADHeibao()\n", Printed());
		menu.toVehicleSelection();
		Assert.Equal("VehicleSelection", Scene);
		menu.toModeSelection();
		Assert.EndsWith("ModeSelection\nad: ShowADHeibao()\nad: u3dCallAndroidPopGift(1)\n", Printed());
	}

	[Fact]
	public void MenuLinksOpenTheLinksOfGameConstantsAndOtherNumbersNone()
	{
		var menu = Open<MainMenu>("MainMenu");
		Printed();
		menu.RateUs();
		menu.MoreApps();
		foreach (var link in new[] { 0, 1, 2, 3, 4 })
			menu.Marketing(link);
		// Substring(8) drops the eight characters of "opened: ". Numbers 0 and 4 open nothing, so
		// seven calls open five links.
		var opened = Printed().Split('\n').Where(l => l.StartsWith("opened: ")).Select(l => l.Substring(8));
		Assert.Equal(new[] { rateUsLink, moreAppsLink, marketingLink1, marketingLink2, marketingLink3 }, opened);
	}

	[Fact]
	public void EscapeAsksTheAdBridgeToExitAndTheExitPanelShowsAndHides()
	{
		var menu = Open<MainMenu>("MainMenu");
		Scenes.Send(scripts, "Update");
		Assert.DoesNotContain("ad: exit()", Printed());
		// Runs one frame with Escape released, then clears the key as the host does, so later
		// Updates see no key.
		Input.released = KeyCode.Escape;
		Scenes.Send(scripts, "Update");
		Input.released = KeyCode.None;
		Assert.Contains("ad: exit()", Printed());
		menu.toggleExitScreen(true);
		Assert.True(menu.exitPanel.activeSelf);
		menu.NoResumePlay();
		Assert.False(menu.exitPanel.activeSelf);
		menu.YesExit();
		Assert.True(Application.hasQuit);
	}

	[Theory]
	[InlineData("android.test.purchased", 0, 1, 1)]
	[InlineData("tas.sfm.removeads", 1, 0, 1)]
	[InlineData("tas.sfm.unlockselection", 0, 1, 1)]
	[InlineData("tas.sfm.unlocklevels", 0, 0, 60)]
	[InlineData("tas.sfm.unlockall", 1, 1, 60)]
	[InlineData("unknown", 1, 0, 1)]
	public void MenuPurchaseGrantsWhatItsProductIdSays(string id, int ads, int cars, int levels)
	{
		var menu = Open<MainMenu>("MainMenu");
		menu.onSuccess(new Product { name = id, id = id });
		// cars is checked for car1 and car2 alike. For example, an unknown id grants only
		// removeAds, and levels stays at the 1 the menu writes on a first run.
		Assert.Equal((ads, cars, cars, levels), Granted());
		// The remove-ads button hides only for unlockall, even for ids where removeAds is granted.
		Assert.Equal(id != "tas.sfm.unlockall", menu.removeAdsBtn.activeSelf);
	}

	[Fact]
	public void MarketingPutsEachIconOnItsButtonAndOpensTheStorePageOfEachLink()
	{
		var marketing = Open<Marketing>("MainMenu");
		Assert.Equal(marketing.icons, marketing.buttons.Select(b => b.GetComponent<Image>().sprite));
		Printed();
		foreach (var link in new[] { 0, 1, 2, 3, 4 })
			marketing.marketingLink(link);
		var pages = marketing.links.Select(l => "opened: https://play.google.com/store/apps/details?id=" + l + "\n");
		// Numbers 0 and 4 print MarketingLink Default and open nothing; 1 to 3 open the store
		// pages of links[0] to links[2].
		Assert.Equal("MarketingLink Default\n" + string.Concat(pages) + "MarketingLink Default\n", Printed());
	}

	[Fact]
	public void LevelSelectionOpensWithALockOnEachLevelPastTheUnlockedOnes()
	{
		PlayerPrefs.SetInt(unlockedLevels, 3);
		var levels = Open<LevelSelection>("LevelSelection");
		Assert.StartsWith("ad: u3dCallAndroidPopGift(1)\n", Printed());
		// Element i of locks belongs to level i + 1; with 3 levels unlocked, elements 3 to 9 stay
		// shown.
		Assert.Equal(Enumerable.Range(1, 10).Select(level => level > 3), levels.locks.Select(l => l.activeSelf));
		Assert.Equal((true, false, false), (levels.first.activeSelf, levels.second.activeSelf, levels.selectBtn.activeSelf));
	}

	[Fact]
	public void SelectingAnUnlockedLevelMakesItActiveAndALockedOneAsksForGifts()
	{
		PlayerPrefs.SetInt(unlockedLevels, 3);
		var levels = Open<LevelSelection>("LevelSelection");
		levels.selectLevel(3);
		Assert.Equal((3, true), (activeLevel, levels.selectBtn.activeSelf));
		Printed();
		levels.selectLevel(4);
		Assert.Equal((3, false), (activeLevel, levels.selectBtn.activeSelf));
		// A locked level leaves activeLevel at 3, hides the select button and asks for gifts 0 and
		// 1, in that order.
		Assert.Contains("ad: u3dCallAndroidPopGift(0)\nad: u3dCallAndroidPopGift(1)\n", Printed());
	}

	[Fact]
	public void PagesWrapAround()
	{
		var levels = Open<LevelSelection>("LevelSelection");
		// Paging wraps: going back from the first page shows the second, and two steps forward
		// return to the first.
		levels.prevLevels();
		Assert.Equal((false, true), (levels.first.activeSelf, levels.second.activeSelf));
		levels.nextLevels();
		Assert.Equal((true, false), (levels.first.activeSelf, levels.second.activeSelf));
		levels.nextLevels();
		levels.nextLevels();
		Assert.Equal((true, false), (levels.first.activeSelf, levels.second.activeSelf));
	}

	[Fact]
	public void PanelsShowAndHideAndOneGiftPanelShowsAtATime()
	{
		var levels = Open<LevelSelection>("LevelSelection");
		var panels = new[] { levels.levelLockedPanel, levels.storePanel, levels.gift0Panel, levels.gift1Panel };
		levels.toggleLockPanel(true);
		levels.toggleStorePanel(true);
		levels.showGiftPanel("0");
		Assert.Equal(new[] { true, true, true, false }, panels.Select(p => p.activeSelf));
		levels.toggleLockPanel(false);
		levels.toggleStorePanel(false);
		levels.showGiftPanel("1");
		// The lock and store panels open and close independently; showing gift 1 hides gift 0.
		Assert.Equal(new[] { false, false, false, true }, panels.Select(p => p.activeSelf));
	}

	[Fact]
	public void AGiftAsksBillingToPayAndUnpaidGrantsNothing()
	{
		var levels = Open<LevelSelection>("LevelSelection");
		Printed();
		levels.giftBtn("1");
		Assert.Equal("pay: u3dCallAndroidPay(1): unpaid\n", Printed());
		// Opened on a fresh install without the menu, LevelSelection leaves unlockedLevels unset,
		// so it reads 0 too.
		Assert.Equal((0, 0, 0, 0), Granted());
	}

	[Fact]
	public void UnlockAllOpensAllLevels()
	{
		var levels = Open<LevelSelection>("LevelSelection");
		levels.unlockAll();
		// 60 is stored although the scene has only ten locks, and all ten hide.
		Assert.Equal(60, PlayerPrefs.GetInt(unlockedLevels));
		Assert.All(levels.locks, l => Assert.False(l.activeSelf));
	}

	[Fact]
	public void LevelSelectionButtonsLoadTheirScenesWithTheirAds()
	{
		var levels = Open<LevelSelection>("LevelSelection");
		Printed();
		levels.toGamePlay();
		Assert.Equal("sound: btnSound\nshown: loading\nscene loaded: GamePlay\nad: ShowADHeibao()\nad: u3dCallAndroidPopTimerGift(1)\n", Printed());
		levels.toVehicleSelection();
		Assert.Equal("VehicleSelection", Scene);
		levels.toModeSelection();
		Assert.EndsWith("ModeSelection\nad: ShowADHeibao()\nad: u3dCallAndroidPopGift(1)\n", Printed());
		levels.toMainMenu();
		// Going back to the menu adds ShowInterAD ahead of the two calls the other scenes make.
		Assert.EndsWith("MainMenu\nad: ShowInterAD()\nad: ShowADHeibao()\nad: u3dCallAndroidPopGift(1)\n", Printed());
	}

	[Theory]
	[InlineData("android.test.purchased", 1, 0, 60)]
	[InlineData("tas.sfm.removeads", 1, 0, 3)]
	[InlineData("tas.sfm.unlockselection", 0, 1, 3)]
	[InlineData("tas.sfm.unlocklevels", 0, 0, 60)]
	[InlineData("tas.sfm.unlockall", 1, 1, 60)]
	[InlineData("unknown", 1, 0, 3)]
	public void LevelPurchaseGrantsPerIdRefreshesTheLocksAndClosesThePanels(string id, int ads, int cars, int levels)
	{
		// Each id is tried through both callbacks, the string one and the Product one. Prefs are
		// reset on each pass because Open does not reset them.
		foreach (var asProduct in new[] { false, true })
		{
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetInt(unlockedLevels, 3);
			var selection = Open<LevelSelection>("LevelSelection");
			selection.toggleStorePanel(true);
			selection.toggleLockPanel(true);
			Printed();
			if (asProduct)
				selection.onSuccess(new Product { name = id, id = id });
			else
				selection.onSuccess(id);
			var printed = Printed();
			Assert.Equal((ads, cars, cars, levels), Granted());
			// 60 frees all ten locks; otherwise only the three unlocked levels are free.
			Assert.Equal(levels == 60 ? 10 : 3, selection.locks.Count(l => !l.activeSelf));
			// The panels stay open only for ids that grant no car and no extra levels, such as
			// removeads and unknown.
			var panelsOpen = cars == 0 && levels == 3;
			Assert.Equal((panelsOpen, panelsOpen), (selection.storePanel.activeSelf, selection.levelLockedPanel.activeSelf));
			var known = id != "unknown";
			// For example, unknown as a Product grants removeAds yet prints no HideAdmob, because
			// the id is not known; tas.sfm.removeads prints it on both paths.
			Assert.Equal(id == "tas.sfm.removeads" || asProduct && ads == 1 && known, printed.Contains("ad: HideAdmob()"));
			// Analytics logs InAppPurchase only on the Product path, and only for known ids.
			Assert.Equal(asProduct && known, printed.Contains("analytics: InAppPurchase"));
		}
	}

	[Fact]
	public void LoadPlayerShowsTheObjectOfTheActiveCharacterAndNoneOutsideOneToFour()
	{
		activeCharacter = 3;
		var player = Open<LoadPlayer>("GamePlay");
		var objects = new[] { player.firstObj, player.secondObj, player.thirdSObj, player.fourthObj };
		Assert.Equal(new[] { false, false, true, false }, objects.Select(o => o.activeSelf));
		// 5 is outside 1 to 4, so reloading leaves character3 shown and hides nothing.
		activeCharacter = 5;
		player.loadObject();
		Assert.Equal(new[] { false, false, true, false }, objects.Select(o => o.activeSelf));
	}

	[Fact]
	public void LoadPlayerPutsTheSkinOfTheActiveCharacterInItsSlotAndNoneOutsideOneToFour()
	{
		activeCharacter = 2;
		Open<LoadPlayer>("GamePlay");
		var body = scripts.OfType<LoadPlayer>().Single(p => p.isMaterial);
		// With activeCharacter 2, slot 1 of the renderer holds secondSkin, which is skin2.
		Assert.Equal(body.secondSkin, body.GetComponent<SkinnedMeshRenderer>().materials[body.MaterialLayerNumber]);
		activeCharacter = 0;
		body.loadMaterial();
		Assert.Equal(body.secondSkin, body.GetComponent<SkinnedMeshRenderer>().materials[body.MaterialLayerNumber]);
	}

	[Fact]
	public void EachArrowTurnsToTheObjectWithLookAtMe()
	{
		var target = Open<LookAtMe>("GamePlay");
		Scenes.Send(scripts, "Update");
		// For arrow1 at (-3, 0, 0), the direction to (0, 5, 10) is (3, 5, 10) over its length of
		// about 11.58, so forward is about (0.26, 0.43, 0.86).
		foreach (var arrow in target.gpm.arrow)
			Assert.Equal((target.transform.position - arrow.position).normalized, arrow.forward);
	}

	[Fact]
	public void HelpersCopyAnArrayIntoAListAndBackAndNothingIntoEmpty()
	{
		// vToList copies an array into a List and vToArray copies it back; a null array gives an
		// empty list.
		var list = new[] { 4, 5, 6 }.vToList();
		Assert.Equal(new List<int> { 4, 5, 6 }, list);
		Assert.Equal(new[] { 4, 5, 6 }, list.vToArray());
		Assert.Empty(((int[])null).vToList());
		Assert.Empty(new List<int>().vToArray());
	}
}
