// The game's scenes as the editor holds them, and what Unity does when it loads one.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	// Builds the scene (building shows nothing), then calls OnEnable and Start on its scripts.
	public static List<MonoBehaviour> Open(string scene)
	{
		// Console output goes to a null writer while objects are built, so the hidden: lines that
		// SetActive prints for panels made inactive do not appear. It is restored before OnEnable
		// and Start, so what those print is seen.
		var console = Console.Out;
		Console.SetOut(TextWriter.Null);
		var scripts = Build(scene);
		Console.SetOut(console);
		Send(scripts, "OnEnable");
		Send(scripts, "Start");
		return scripts;
	}

	/// <summary>
	/// SendMessage reaches every component of a script's object. Each script gets one call per Send
	/// only because every script in these lists sits on its own object; a second script on the same
	/// object would be called twice.
	/// </summary>
	public static void Send(List<MonoBehaviour> scripts, string message) => scripts.ForEach(s => s.gameObject.SendMessage(message));

	// The scenes as the editor holds them; art is blank placeholders with a name.
	static List<MonoBehaviour> Build(string scene)
	{
		GameObject Obj(string name, bool active = true)
		{
			var o = new GameObject(name);
			o.SetActive(active);
			return o;
		}
		// Makes count blank objects named prefix plus 1 to count; for example
		// Named<Sprite>("icon", 3) gives icon1, icon2 and icon3.
		T[] Named<T>(string prefix, int count) where T : UnityEngine.Object, new() =>
			Enumerable.Range(1, count).Select(i => new T { name = prefix + i }).ToArray();
		// Made for every scene, the default case included. Its name is what AudioSource.Play
		// prints, giving the sound: btnSound line the tests expect.
		var sound = Obj("btnSound").AddComponent<AudioSource>();
		switch (scene)
		{
			case "MainMenu":
				var menu = Obj("MainMenu").AddComponent<MainMenu>();
				menu.btnSound = sound;
				menu.exitPanel = Obj("exitPanel", false);
				menu.removeAdsBtn = Obj("removeAdsBtn");
				var marketing = Obj("Marketing").AddComponent<Marketing>();
				marketing.buttons = Enumerable.Range(1, 3).Select(i => Obj("marketingBtn" + i).AddComponent<Button>()).ToArray();
				foreach (var b in marketing.buttons)
					b.gameObject.AddComponent<Image>();
				marketing.icons = Named<Sprite>("icon", 3);
				marketing.links = Enumerable.Range(1, 3).Select(i => "com.example.promo" + i).ToArray();
				return new List<MonoBehaviour> { menu, marketing };
			case "LevelSelection":
				var levels = Obj("LevelSelection").AddComponent<LevelSelection>();
				levels.btnSound = sound;
				levels.loading = Obj("loading", false);
				// Ten locks, lock1 to lock10, all shown at build; with 3 levels unlocked, the
				// tests expect lock4 to lock10 to stay shown after Start.
				levels.locks = Enumerable.Range(1, 10).Select(i => Obj("lock" + i)).ToArray();
				levels.storePanel = Obj("storePanel", false);
				levels.gift0Panel = Obj("gift0Panel", false);
				levels.gift1Panel = Obj("gift1Panel", false);
				levels.selectBtn = Obj("selectBtn");
				levels.first = Obj("first");
				levels.second = Obj("second", false);
				levels.levelLockedPanel = Obj("levelLockedPanel", false);
				return new List<MonoBehaviour> { levels };
			case "GamePlay":
				var gpm = Obj("GamePlayManager").AddComponent<GamePlayManager>();
				gpm.arrow = Enumerable.Range(1, 3).Select(i => Obj("arrow" + i).transform).ToArray();
				var target = Obj("target").AddComponent<LookAtMe>();
				target.gpm = gpm;
				target.transform.position = new Vector3(0, 5, 10);
				var game = new List<MonoBehaviour> { gpm, target };
				for (int i = 0; i < 3; i++)
				{
					// i = 0, 1 and 2 put the arrows at x = -3, 0 and 3, all below and short of the
					// target at (0, 5, 10).
					gpm.arrow[i].position = new Vector3(3 * i - 3, 0, 0);
					game.Add(gpm.arrow[i].gameObject.AddComponent<MyLookAt>());
				}
				var player = Obj("player").AddComponent<LoadPlayer>();
				var characters = Enumerable.Range(1, 4).Select(i => Obj("character" + i, i == 1)).ToArray();
				(player.firstObj, player.secondObj, player.thirdSObj, player.fourthObj) = (characters[0], characters[1], characters[2], characters[3]);
				var body = Obj("body").AddComponent<LoadPlayer>();
				body.isMaterial = true;
				// Index 1 is the second of the two body materials set just below: the slot the
				// tests read the chosen skin from.
				body.MaterialLayerNumber = 1;
				body.gameObject.AddComponent<SkinnedMeshRenderer>().materials = Named<Material>("bodyMaterial", 2);
				var skins = Named<Material>("skin", 4);
				(body.firstSkin, body.secondSkin, body.thirdSkin, body.fourthSkin) = (skins[0], skins[1], skins[2], skins[3]);
				game.Add(player);
				game.Add(body);
				return game;
			// Scenes with nothing built here, such as VehicleSelection and ModeSelection, give an
			// empty list, so Update reaches no script there.
			default:
				return new List<MonoBehaviour>();
		}
	}
}
