// The game's scenes, built as Unity would load them: each object with its scripts and wired
// inspector fields. Art is blank: textures, materials and clips carry only their names.
using System.Linq;
using UnityEngine;

static class Scenes
{
	/// <summary>
	/// Every object gets a Renderer whose Material bears the object's name, so "show" has a name to
	/// print. Size sets the x and z scale, which is the box Physics.Covers tests: the default 0.5
	/// covers 0.25 either side of the centre.
	/// </summary>
	static GameObject Make(string name, float x, float y, float z, float size = 0.5f)
	{
		var o = new GameObject(name);
		o.transform.position = new Vector3(x, y, z);
		o.transform.localScale = new Vector3(size, 1, size);
		o.AddComponent<Renderer>().material = new Material { name = name };
		return o;
	}

	/// <summary>
	/// The Collider makes it a target for Physics.Raycast, which picks the highest such object
	/// where boxes overlap.
	/// </summary>
	static GameObject Button(string name, float x, float z)
	{
		var o = Make(name, x, 0.1f, z, 0.8f);
		o.AddComponent<Collider>();
		return o;
	}

	/// <summary>
	/// Templates start inactive, so taps and raycasts pass them by.
	/// </summary>
	static GameObject Prefab(string name)
	{
		var o = Make(name, 0, 1, 0);
		o.active = false;
		return o;
	}

	/// <summary>
	/// Only the name is set, and the order of names is the order of indexes the scripts see.
	/// </summary>
	static T[] Named<T>(params string[] names) where T : Object, new() => names.Select(n => new T { name = n }).ToArray();

	// Each AudioClip field of the script gets a clip of its name.
	static void Clips(MonoBehaviour script)
	{
		// GetFields with no flags lists public fields only, so private AudioClip fields stay null.
		foreach (var field in script.GetType().GetFields().Where(f => f.FieldType == typeof(AudioClip)))
			field.SetValue(script, new AudioClip { name = field.Name });
	}

	static GameObject Camera()
	{
		var camera = new GameObject("MainCamera");
		// At y 10 the camera is above every object, and x 0.15, z 1.25 is the board's centre.
		// ScreenPointToRay starts its ray at this height.
		camera.transform.position = new Vector3(0.15f, 10, 1.25f);
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>().clip = new AudioClip { name = "music" };
		return camera;
	}

	static void BackButton()
	{
		var back = Make("backButton", -4.5f, 0.5f, 5.5f, 0.8f);
		back.AddComponent<GUITexture>();
		back.AddComponent<touchBackToMenu>().index = 1;
	}

	// 100 cells on a 10x10 serpentine grid over x -3..3.3, z -3..5.5; cell 1 at the bottom left.
	public static void Board()
	{
		Camera().AddComponent<waterLevel>();
		var manager = new GameObject("GameManager");
		manager.AddComponent<AudioSource>();
		var game = manager.AddComponent<GlobalGameManager>();
		Clips(game);
		// Rows alternate direction. For i = 9 (cell_10), the column is 9, so x = -3 + 6.3 = 3.3
		// and z = -3. For i = 10 (cell_11), row 1 runs back, giving column 9 - 0 = 9, so x = 3.3
		// again and z = -3 + 8.5 / 9 ≈ -2.06. For i = 99 (cell_100), x = -3 and z = 5.5.
		game.dummyPositions = Enumerable.Range(0, 100).Select(i => Make("cell_" + (i + 1), -3 + 0.7f * (i / 10 % 2 == 0 ? i % 10 : 9 - i % 10), 0, -3 + 8.5f / 9 * (i / 10))).ToArray();
		// Centred on the grid's middle, (-3 + 3.3) / 2 = 0.15 and (-3 + 5.5) / 2 = 1.25, and
		// scaled to 7 to cover it.
		game.backgroundPlane = Make("board", 0.15f, -0.1f, 1.25f, 7);
		// Uses the same three names, in the same order, as bgTextures in the options scene.
		game.backgroundTexture = Named<Texture2D>("board_0", "board_1", "board_2");
		// Both pieces start on cell_1's spot at (-3, 0, -3).
		game.player_1 = Make("__player_1", -3, 0, -3, 0.3f);
		game.AI = Make("__AI", -3, 0, -3, 0.3f);
		game.AITextures = Named<Texture2D>("bean_player_2", "bean_computer");
		game.dice = Button("Dice", 4.5f, -2);
		game.dice_2 = Button("Dice_2", 4.5f, 2);
		game.diceMats = Named<Material>("dice_1", "dice_2", "dice_3", "dice_4", "dice_5", "dice_6");
		game.ladderGO = Enumerable.Range(1, 5).Select(i => Make("ladder_" + i, 0, 0.03f, 0)).ToArray();
		game.snakeGO = Enumerable.Range(1, 5).Select(i => Make("snake_" + i, 0, 0.03f, 0)).ToArray();
		// These are snake_2 and snake_5, the same objects held in snakeGO, not copies.
		game.snakeWithElectricity = new[] { game.snakeGO[1], game.snakeGO[4] };
		// Their texture animation starts switched off.
		foreach (var snake in game.snakeWithElectricity) snake.AddComponent<AnimatedTextureUV>().enabled = false;
		game.starGO = Enumerable.Range(1, 4).Select(i => Make("star_" + i, 0, 0.03f, 0)).ToArray();
		foreach (var star in game.starGO) star.AddComponent<starRotator>();
		// At x 10, the win plane lies outside the board's x range of -3 to 3.3.
		game.winPlane = Make("winPlane", 10, 2, 1.25f, 5);
		game.winPlaneText = Make("winPlaneText", 10, 2.1f, 1.25f);
		game.winPlaneText.AddComponent<TextMesh>();
		// Parenting happens after placing, and the parent setter keeps the world position, so the
		// text stays at (10, 2.1, 1.25), 0.1 above the plane.
		game.winPlaneText.transform.parent = game.winPlane.transform;
		game.screenTextObject = Make("screenText", 0.15f, 0.5f, 6.2f);
		game.screenTextObject.AddComponent<TextMesh>();
		game.GUI_P1 = Make("GUI_P1", -0.06f, -0.1f, -0.78f);
		game.GUI_AI = Make("GUI_AI", -2.6f, -0.1f, -0.78f);
		game.GUI_Circle = Make("GUI_Circle", 0, 0, 0);
		game.GUI_Circle.AddComponent<selectionCircle>();
		game.heartIcon = Make("heartIcon", 4.5f, 0.2f, 4);
		game.slideTrailRenderer = Make("slideTrail", 0, 1, 0, 0.1f);
		game.starPrizeObject = Prefab("starPrize");
		var prizeText = Make("starPrizeText", 0, 1.1f, 0);
		prizeText.AddComponent<TextMesh>();
		prizeText.transform.parent = game.starPrizeObject.transform;
		// prizeText is both a child and the script's field, so it belongs to the prefab.
		game.starPrizeObject.AddComponent<starPrize>().child3DText = prizeText;
		game.bubbleSplash = Prefab("bubbleSplash");
		game.bubbleSplash.AddComponent<selfDestroy>();
		game.fireWorks = new[] { Prefab("fireworks_1"), Prefab("fireworks_2") };
		foreach (var fireworks in game.fireWorks) fireworks.AddComponent<SM_destroyThisTimed>();
		BackButton();

		// Under the water, shown by the graphics switch: an octopus and a fish hunting its victim.
		var octopus = Make("octopus", -4.5f, 0.2f, -2);
		octopus.AddComponent<oktapusMover>();
		var fish = Make("fish", 5.5f, 0.3f, -4);
		var hunt = fish.AddComponent<preciseMover>();
		hunt.victim = Make("fishVictim", 3.5f, 0.3f, 1);
		hunt.motherHolder = new GameObject("fishPath").transform;
		// Waypoints at z 1, 2 and 3 become children of fishPath in that order, which is the order
		// enumeration and childCount give.
		for (var i = 1; i <= 3; i++) Make("waypoint_" + i, 5.5f, 0.3f, i).transform.parent = hunt.motherHolder;
		var gfx = new GameObject("gfx").AddComponent<gfxActivator>();
		// Both fields share one array instance, so the two lists always name the same octopus and
		// fish.
		gfx.mustBeActiveObjects = gfx.mustBeDeactiveObjects = new[] { octopus, fish };
		// Deactivated after wiring, so both start hidden.
		octopus.active = fish.active = false;
	}

	public static void Options()
	{
		Camera();
		var options = new GameObject("OptionsManager");
		options.AddComponent<AudioSource>();
		var manager = options.AddComponent<optionsManager>();
		Clips(manager);
		manager.soundBTN = Button("BTN_sound", -2, 3);
		manager.soundBtnTextures = Named<Texture2D>("sound_off", "sound_on");
		manager.gfxBTN = Button("BTN_gfx", 2, 3);
		manager.gfxBtnTextures = Named<Texture2D>("gfx_off", "gfx_on");
		manager.bgPrevBTN = Button("BTN_prev", -2, 1);
		manager.bgNextBTN = Button("BTN_next", 2, 1);
		manager.bgPreviewPlane = Make("bgPreviewPlane", 0, 0, 1, 2);
		manager.bgTextures = Named<Texture2D>("board_0", "board_1", "board_2");
		manager.autoBTN = Button("BTN_movementAuto", -2, -1);
		manager.manualBTN = Button("BTN_movementManual", 2, -1);
		manager.movementCheckTextures = Named<Texture2D>("unchecked", "checked");
		// OK_Btn gets no script here; only its name and Collider set it apart.
		Button("OK_Btn", 0, -3);
	}

	public static void MoreGames()
	{
		Camera();
		new GameObject("MoreGames").AddComponent<moreGamesTap>();
		// The four buttons land at x = -2.5, -0.5, 1.5 and 3.5, each with its own scaleAnimator.
		for (var i = 1; i <= 4; i++) Button("game_" + i, -4.5f + 2 * i, 0).AddComponent<scaleAnimator>();
		BackButton();
	}
}
