/*
 * Lays out the game's scene for the host and the tests. Build empties the engine, then creates
 * each script on a named object and calls Fill, which points the script's unset public fields at
 * objects, clips or components named after those fields. Obj makes each name once, files it in
 * named, hangs it under its parent from parents, and switches it off if it is listed in hidden.
 * Find later returns those same objects, so a test can name a screen part by its field name. Build
 * has to run before the first Engine.Step, because Start only runs during a frame.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Facebook.Unity.Example;
using UnityEngine;

/// <summary>
/// Builds the game's scene in code, as the engine would load it: every object that the scripts'
/// fields point at, named after the field (per-wrestler entries as playerdance[3]). Art and clips
/// are blank placeholders.
/// </summary>
public static class Scene
{
	/// <summary>
	/// Length of every per-wrestler array that Fill makes, so entries run from name[0] to name[11];
	/// playercost and levelcoins use the same count.
	/// </summary>
	public const int Wrestlers = 12;
	/// <summary>
	/// Every object Obj has made since the last Build, by name; Build clears it along with the
	/// engine, so Find never returns an object from an earlier scene.
	/// </summary>
	static readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();

	// Where screen parts and per-wrestler entries sit.
	static readonly Dictionary<string, string> parents = new Dictionary<string, string>
	{
		["SelectedPlayers"] = "MainMenuSumowrestlers",
		["Matcheswin"] = "MainMenuUI",
		["Playercampaignwrestlers"] = "Campaignwreslters",
		["Enemycampaignwrestlers"] = "Campaignwreslters",
		["PlayercampaignwrestlersBoards"] = "CampaignUI",
		["EnemycampaignwrestlersBoards"] = "CampaignUI",
		["levelselectUI"] = "LevelsDisplayUI",
		["cost"] = "PlayerSelectionUI",
		["playerselect"] = "PlayerSelectionUI",
		["playerwalkers"] = "playerwalk",
		["playerdance"] = "PlayerDance",
		["playergameplay"] = "Match",
		["playergameplaybelt"] = "Match",
		["Enemygameplay"] = "Match",
		["Enemygameplaybelt"] = "Match",
		["TapbuttonUI"] = "GamePlayUI",
		["glow"] = "TapbuttonUI",
		["TimeLeft"] = "GamePlayUI",
		["playerstrength"] = "GamePlayUI",
		["enemystrength"] = "GamePlayUI",
		["Arrowup"] = "GamePlayUI",
		["ArrowDown"] = "GamePlayUI",
		["ArrowLeft"] = "GamePlayUI",
		["ArrowRight"] = "GamePlayUI",
		["youwintext"] = "LevelCompleteUI",
		["youlostext"] = "LevelCompleteUI",
		["CurrentLevelCoins"] = "LevelCompleteUI",
		["MusicOnslider"] = "Soundsystem",
		["MusicOffSlider"] = "Soundsystem",
		["SoundOnSlider"] = "Soundsystem",
		["SoundoffSlider"] = "Soundsystem",
	};

	// Saved off until the game shows them.
	static readonly string[] hidden = { "Match", "ko", "Doubleko", "round1", "round2", "round3", "youwintext", "youlostext", "Soundsystem" };

	/// <summary>
	/// Gives null for a name that no script field or Build call has made; a caller that reads
	/// activeSelf on the result then throws.
	/// </summary>
	public static GameObject Find(string name) => named.TryGetValue(name, out var o) ? o : null;

	/// <summary>
	/// Returns the existing object for a name that is already made, so several Add calls with one
	/// name stack components on one object: BGM gets two AudioSources, and EntranceCamera gets a
	/// Camera, an Animator and rotatearound.
	/// </summary>
	static GameObject Obj(string name)
	{
		if (named.TryGetValue(name, out var o))
			return o;
		// The object is filed before its parent is made, and the parent is made through Obj as
		// well, so a chain such as glow under TapbuttonUI under GamePlayUI builds upward and each
		// name still appears once.
		named[name] = o = new GameObject(name);
		// A per-wrestler entry looks up its parent by the part before the bracket: playerdance[3]
		// splits to playerdance and lands under PlayerDance.
		if (parents.TryGetValue(name.Split('[')[0], out var parent))
			o.transform.parent = Obj(parent).transform;
		// Only the exact names in hidden start off, so playerdance[3] starts active whatever its
		// parent is; its activeInHierarchy still follows the parent.
		o.SetActive(!hidden.Contains(name));
		return o;
	}

	static T Add<T>(string name) where T : Component => Obj(name).AddComponent<T>();

	/// <summary>
	/// Puts the tag on the source's object, which is where GameObject.FindGameObjectWithTag looks.
	/// </summary>
	static AudioSource Tagged(string tag)
	{
		var source = Add<AudioSource>(tag);
		source.tag = tag;
		return source;
	}

	// Points every unset public object field of a script at an object named after the field.
	static T Fill<T>(T script)
	{
		// Only fields that are still null get filled, so a reference set before Fill stays.
		// Value-type fields box to a non-null value and are skipped, and field types not handled
		// below give null and stay unset.
		foreach (var f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.GetValue(script) == null))
		{
			var t = f.FieldType;
			// Each AudioClip is new and named after its field, so two fields never share a clip. A
			// component type gets a fresh component on every call, even on an object that already
			// has one.
			object value = t == typeof(GameObject) ? Obj(f.Name)
				: t == typeof(GameObject[]) ? Enumerable.Range(0, Wrestlers).Select(i => Obj($"{f.Name}[{i}]")).ToArray()
				: t == typeof(Transform) ? Obj(f.Name).transform
				: t == typeof(AudioClip) ? new AudioClip { name = f.Name }
				: new[] { typeof(AudioSource), typeof(UILabel), typeof(UISprite), typeof(ParticleSystem) }.Contains(t) ? Obj(f.Name).AddComponent(t)
				: null;
			if (value != null)
				f.SetValue(script, value);
		}
		return script;
	}

	/// <summary>Empties the engine and lays the scene anew; the first frame runs Start.</summary>
	public static MatchManagerScript Build()
	{
		Engine.Clear();
		named.Clear();
		var manager = Add<MatchManagerScript>("MatchManager");
		// Wrestler i costs i times 500, so wrestler 2 costs 1000 and wrestler 0 costs nothing.
		manager.playercost = Enumerable.Range(0, Wrestlers).Select(i => i * 500).ToArray();
		// Level i pays 100 plus i times 100, so level 2 pays 300.
		manager.levelcoins = Enumerable.Range(0, Wrestlers).Select(i => 100 + i * 100).ToArray();
		// Set before Fill(manager), which leaves set fields alone, so it stays on Match, the
		// object that gets the SwipeDetector, instead of a new object named after the field.
		manager.swipedetect = Obj("Match");
		Add<AudioSource>("BGM");
		Add<AudioSource>("BGM");
		Add<Camera>("EntranceCamera");
		Add<Animator>("EntranceCamera");
		Fill(Add<rotatearound>("EntranceCamera"));
		Fill(manager);
		Fill(manager.gameObject.AddComponent<SoundSystem>());
		Add<Animator>("walkCamera");
		// Fill(manager) above fills playerwalkers, so this loop has to come after it; each of the
		// 12 walkers gets its own Animator and a filled movementscript.
		foreach (var walker in manager.playerwalkers)
		{
			walker.AddComponent<Animator>();
			Fill(walker.AddComponent<movementscript>());
		}
		var swipe = Add<SwipeDetector>("Match");
		// The host's swipes travel 200 units along one axis, twice this minimum, so each one
		// counts as a swipe.
		swipe.minSwipeDistX = swipe.minSwipeDistY = 100;
		// Points at the same TapbuttonUI object that Fill(manager) made, so both scripts share it.
		swipe.tapbuttonUI = manager.TapbuttonUI;
		swipe.gameplay = Tagged("gameaudiosource");
		swipe.finalclap = Tagged("clapaudio");
		Add<Animator>("Fighting");
		Fill(swipe);
		Fill(Add<TapButtonScript>("TapbuttonUI"));
		Fill(Add<PlayerSelection>("PlayerselectionScriptobject"));
		// The label goes on the same object as the script added after it, where the script can
		// find it; Matcheswin uses the same pairing.
		Add<UILabel>("CurrentLevelCoins");
		Add<CurrentLevelCoins>("CurrentLevelCoins");
		Add<UILabel>("Matcheswin");
		Add<MatcheswinScript>("Matcheswin");
		Add<FBExample>("FBExample");
		// Tagged ads, so a tag lookup for ads finds this object.
		Add<AndroidAdMobBannerInterstitial>("ads").tag = "ads";
		return manager;
	}
}
