/*
 * Runs a two-bean snakes-and-ladders match on a 100-cell board, handling turns, dice, board events
 * and the end screen. Awake resets the shared static state and loads one of three board layouts
 * from saved preferences, then Start and roundTurnManager choose whose turn it is from the parity
 * of round. A dice tap in touchManager starts a turn coroutine; in single mode roundTurnManager
 * starts it for the computer. The turn coroutine rolls, moves the bean cell by cell and hands off
 * to checkTarget. checkTarget resolves a win, ladder, snake or star, whose coroutines update the
 * cell and call checkTarget again, and it ends by granting a bonus roll on a six or passing the
 * turn.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class GlobalGameManager : MonoBehaviour
{
	/// <summary>
	/// Counts turns from 1; roundTurnManager gives odd values to the player and even values to the
	/// second side.
	/// </summary>
	[NonSerialized]
	public static int round;
	[NonSerialized]
	public static bool playersTurn;
	[NonSerialized]
	public static bool enemysTurn;
	/// <summary>
	/// True while waiting for a dice tap; cleared when a roll starts and set again when the turn
	/// passes.
	/// </summary>
	[NonSerialized]
	public static bool gameIsIdle;
	/// <summary>
	/// Last roll, 1 to 6; adjastDiceFace reads diceMats[playerDice - 1], so it must never be 0.
	/// </summary>
	[NonSerialized]
	public static int playerDice;
	[NonSerialized]
	public static int AIDice;
	/// <summary>
	/// Board cell 1 to 100 of the player's bean; written as soon as a roll is taken, before the
	/// bean finishes moving.
	/// </summary>
	[NonSerialized]
	public static int playerCell;
	[NonSerialized]
	public static int AICell;
	/// <summary>
	/// Set after a six instead of passing the turn, so the same side can tap its dice again while
	/// gameIsIdle stays false.
	/// </summary>
	[NonSerialized]
	public static bool sixPrizeFlag;
	public GameObject player_1;
	public GameObject AI;
	public Texture2D[] AITextures;
	public GameObject dice;
	public GameObject dice_2;
	/// <summary>
	/// Face materials in face order; at least six are needed because indexes 0 to 5 are read.
	/// </summary>
	public Material[] diceMats;
	public GameObject winPlane;
	public GameObject winPlaneText;
	public GameObject[] fireWorks;
	public GameObject starPrizeObject;
	/// <summary>
	/// Paired by index with snakeWithElectricityCells: object i animates while a bean slides down
	/// from the snake whose head is snakeWithElectricityCells[i].
	/// </summary>
	public GameObject[] snakeWithElectricity;
	private int[] snakeWithElectricityCells;
	public GameObject backgroundPlane;
	public Texture2D[] backgroundTexture;
	public GameObject GUI_P1;
	public GameObject GUI_AI;
	public GameObject GUI_Circle;
	private Vector3 GUI_CircleOffset;
	/// <summary>
	/// One marker per cell in cell order; interpretTo reads index cell - 1, so at least 100 entries
	/// are needed.
	/// </summary>
	public GameObject[] dummyPositions;
	public GameObject[] ladderGO;
	public GameObject[] snakeGO;
	public GameObject[] starGO;
	public GameObject heartIcon;
	[NonSerialized]
	public static bool gameIsCompleted;
	/// <summary>
	/// When true, a rolled bean waits for a touch (slideToMove) before moving; loaded from the
	/// "manualMove" preference.
	/// </summary>
	private bool manualMove;
	public GameObject screenTextObject;
	private string outputText;
	/// <summary>
	/// Each entry is (bottom cell, top cell) of a ladder.
	/// </summary>
	private Vector2[] ladderCells;
	/// <summary>
	/// Each entry is (head cell, tail cell); landing on the head slides the bean to the tail.
	/// </summary>
	private Vector2[] snakeCells;
	private int[] starCells;
	public bool diceSixHasPrize;
	[NonSerialized]
	public static bool singleMode;
	public AudioClip diceRoll;
	public AudioClip snakeBite;
	public AudioClip ladderRide;
	public AudioClip starCell;
	public AudioClip starCellOk;
	public AudioClip starCellBad;
	public AudioClip winGame;
	public AudioClip loseGame;
	public AudioClip swipeSfx;
	public GameObject slideTrailRenderer;
	public GameObject bubbleSplash;
	private Ray ray;
	/// <summary>
	/// Allows one bubble splash per touch; set again when all fingers lift.
	/// </summary>
	private bool bubbleFlag;
	[NonSerialized]
	public static bool slideToMove;
	/// <summary>
	/// Seconds between random faces in randomizeDice.
	/// </summary>
	private float delay;
	private float distanceBetweenBeans;

	public GlobalGameManager()
	{
		GUI_CircleOffset = new Vector3(0f, 0f, -0.31f);
		diceSixHasPrize = true;
		bubbleFlag = true;
		delay = 0.05f;
	}

	static GlobalGameManager()
	{
	}

	/// <summary>
	/// Static fields outlive this component, so each one is reset here to start a fresh match on
	/// round 1 with both beans on cell 1. PlayerPrefs.GetInt returns 0 for a missing key, so with
	/// no saved settings the match is two-player on layout 0 with automatic moves.
	/// </summary>
	public virtual void Awake()
	{
		round = 1;
		outputText = "Start...";
		gameIsIdle = true;
		playerDice = 1;
		AIDice = 1;
		playerCell = 1;
		AICell = 1;
		sixPrizeFlag = false;
		gameIsCompleted = false;
		Application.targetFrameRate = 60;
		// Same marker position roundTurnManager uses for odd rounds, so the marker starts on the
		// player.
		GUI_Circle.transform.localPosition = new Vector3(-0.06f, -0.1f, -0.78f);
		if (PlayerPrefs.GetInt("singleMode") == 1)
		{
			GlobalGameManager.singleMode = true;
		}
		else
		{
			GlobalGameManager.singleMode = false;
		}
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		heartIcon.active = false;
		// bgIndex selects both the background texture and the cell tables below; only 0, 1 and 2
		// assign the tables that checkTarget reads.
		int bgIndex = PlayerPrefs.GetInt("bgIndex");
		backgroundPlane.renderer.material.mainTexture = backgroundTexture[bgIndex];
		switch (bgIndex)
		{
			case 0:
			{
				// Each ladderGO is placed over its drawing on this background, so a cell pair and
				// its object position must be edited together.
				ladderCells = new Vector2[5];
				Vector2 ladder1 = new Vector2(6f, 27f);
				Vector2 ladder2 = new Vector2(17f, 39f);
				Vector2 ladder3 = new Vector2(36f, 55f);
				Vector2 ladder4 = new Vector2(57f, 77f);
				Vector2 ladder5 = new Vector2(89f, 93f);
				ladderCells[0] = ladder1;
				ladderCells[1] = ladder2;
				ladderCells[2] = ladder3;
				ladderCells[3] = ladder4;
				ladderCells[4] = ladder5;
				ladderGO[0].transform.position = new Vector3(0.74f, 0.03f, -1.87f);
				ladderGO[1].transform.position = new Vector3(-1.77f, 0.02f, -0.87f);
				ladderGO[2].transform.position = new Vector3(0.13f, 0.03f, 0.79f);
				ladderGO[3].transform.position = new Vector3(-0.99f, 0.03f, 2.67f);
				ladderGO[4].transform.position = new Vector3(2.21f, 0.03f, 5.05f);
				// snakeGO positions match the snake pairs by index, like the ladders.
				snakeCells = new Vector2[5];
				Vector2 snake1 = new Vector2(29f, 16f);
				Vector2 snake2 = new Vector2(45f, 19f);
				Vector2 snake3 = new Vector2(73f, 54f);
				Vector2 snake4 = new Vector2(79f, 62f);
				Vector2 snake5 = new Vector2(99f, 76f);
				snakeCells[0] = snake1;
				snakeCells[1] = snake2;
				snakeCells[2] = snake3;
				snakeCells[3] = snake4;
				snakeCells[4] = snake5;
				snakeGO[0].transform.position = new Vector3(1.14f, 0.03f, -0.72f);
				snakeGO[1].transform.position = new Vector3(-1.45f, 0.03f, -0.41f);
				snakeGO[2].transform.position = new Vector3(-1.77f, 0.03f, 4.55f);
				snakeGO[3].transform.position = new Vector3(-2.58f, 0.03f, 3.24f);
				snakeGO[4].transform.position = new Vector3(2.01f, 0.03f, 2.71f);
				// Cells that trigger starCellFortune; order does not matter because checkTarget
				// scans every entry.
				starCells = new int[4]
				{
					8,
					25,
					58,
					96
				};
				starGO[0].transform.position = new Vector3(1.81f, 0.03f, -2.72f);
				starGO[1].transform.position = new Vector3(-0.3f, 0.03f, -0.95f);
				starGO[2].transform.position = new Vector3(-1.73f, 0.03f, 1.82f);
				starGO[3].transform.position = new Vector3(-0.32f, 0.03f, 5.47f);
				// Heads of snake2 and snake5, whose objects show the electricity animation in
				// biteBySnake.
				snakeWithElectricityCells = new int[2]
				{
					45,
					99
				};
				break;
			}
			case 1:
			{
				ladderCells = new Vector2[5];
				Vector2 ladder1 = new Vector2(22f, 43f);
				Vector2 ladder2 = new Vector2(32f, 54f);
				Vector2 ladder3 = new Vector2(59f, 78f);
				Vector2 ladder4 = new Vector2(74f, 94f);
				Vector2 ladder5 = new Vector2(6f, 16f);
				ladderCells[0] = ladder1;
				ladderCells[1] = ladder2;
				ladderCells[2] = ladder3;
				ladderCells[3] = ladder4;
				ladderCells[4] = ladder5;
				ladderGO[0].transform.position = new Vector3(-2.03f, 0.03f, -0.04f);
				ladderGO[1].transform.position = new Vector3(1.77f, 0.02f, 0.94f);
				ladderGO[2].transform.position = new Vector3(-2.03f, 0.03f, 2.81f);
				ladderGO[3].transform.position = new Vector3(1.08f, 0.03f, 4.57f);
				ladderGO[4].transform.position = new Vector3(0.04f, 0.03f, -2.35f);
				snakeCells = new Vector2[5];
				Vector2 snake1 = new Vector2(14f, 3f);
				Vector2 snake2 = new Vector2(70f, 34f);
				Vector2 snake3 = new Vector2(64f, 47f);
				Vector2 snake4 = new Vector2(89f, 72f);
				Vector2 snake5 = new Vector2(98f, 79f);
				snakeCells[0] = snake1;
				snakeCells[1] = snake2;
				snakeCells[2] = snake3;
				snakeCells[3] = snake4;
				snakeCells[4] = snake5;
				snakeGO[0].transform.position = new Vector3(-0.18f, 0.03f, -1.74f);
				snakeGO[1].transform.position = new Vector3(2.28f, 0.03f, 1.42f);
				snakeGO[2].transform.position = new Vector3(-0.34f, 0.03f, 1.89f);
				snakeGO[3].transform.position = new Vector3(2.32f, 0.03f, 4.15f);
				snakeGO[4].transform.position = new Vector3(-1.5f, 0.03f, 4.58f);
				starCells = new int[4]
				{
					11,
					35,
					67,
					82
				};
				starGO[0].transform.position = new Vector3(3.18f, 0.03f, -1.82f);
				starGO[1].transform.position = new Vector3(0.39f, 0.03f, 0f);
				starGO[2].transform.position = new Vector3(1.07f, 0.03f, 2.78f);
				starGO[3].transform.position = new Vector3(-2.45f, 0.03f, 4.56f);
				// Heads of snake2 and snake3 in this layout.
				snakeWithElectricityCells = new int[2]
				{
					70,
					64
				};
				break;
			}
			case 2:
			{
				ladderCells = new Vector2[5];
				Vector2 ladder1 = new Vector2(9f, 30f);
				Vector2 ladder2 = new Vector2(26f, 44f);
				Vector2 ladder3 = new Vector2(41f, 62f);
				Vector2 ladder4 = new Vector2(54f, 74f);
				Vector2 ladder5 = new Vector2(76f, 84f);
				ladderCells[0] = ladder1;
				ladderCells[1] = ladder2;
				ladderCells[2] = ladder3;
				ladderCells[3] = ladder4;
				ladderCells[4] = ladder5;
				ladderGO[0].transform.position = new Vector3(2.89f, 0.03f, -1.73f);
				ladderGO[1].transform.position = new Vector3(-0.35f, 0.02f, 0f);
				ladderGO[2].transform.position = new Vector3(-2.81f, 0.03f, 1.86f);
				ladderGO[3].transform.position = new Vector3(1.11f, 0.02f, 2.68f);
				ladderGO[4].transform.position = new Vector3(-0.77f, 0.03f, 4.15f);
				snakeCells = new Vector2[5];
				Vector2 snake1 = new Vector2(52f, 45f);
				Vector2 snake2 = new Vector2(32f, 6f);
				Vector2 snake3 = new Vector2(39f, 16f);
				Vector2 snake4 = new Vector2(99f, 82f);
				Vector2 snake5 = new Vector2(96f, 77f);
				snakeCells[0] = snake1;
				snakeCells[1] = snake2;
				snakeCells[2] = snake3;
				snakeCells[3] = snake4;
				snakeCells[4] = snake5;
				snakeGO[0].transform.position = new Vector3(1.15f, 0.03f, 1.87f);
				snakeGO[1].transform.position = new Vector3(1.48f, 0.03f, -1.28f);
				snakeGO[2].transform.position = new Vector3(-1.75f, 0.03f, -0.96f);
				snakeGO[3].transform.position = new Vector3(-2.59f, 0.03f, 5.03f);
				snakeGO[4].transform.position = new Vector3(-0.09f, 0.02f, 4.59f);
				starCells = new int[4]
				{
					18,
					7,
					56,
					93
				};
				starGO[0].transform.position = new Vector3(-1.71f, 0.03f, -1.85f);
				starGO[1].transform.position = new Vector3(1.1f, 0.03f, -2.72f);
				starGO[2].transform.position = new Vector3(-0.32f, 0.03f, 1.84f);
				starGO[3].transform.position = new Vector3(1.8f, 0.03f, 5.44f);
				// Heads of snake2 and snake3 in this layout.
				snakeWithElectricityCells = new int[2]
				{
					32,
					39
				};
				// Only this layout shows the heart icon; it was hidden earlier in Awake.
				heartIcon.active = true;
				break;
			}
		}
		// Single mode gives the second bean and its panel icon AITextures[1]; two-player mode
		// changes only the bean, to AITextures[0].
		if (GlobalGameManager.singleMode)
		{
			AI.renderer.material.mainTexture = AITextures[1];
			GUI_AI.renderer.material.mainTexture = AITextures[1];
		}
		else
		{
			AI.renderer.material.mainTexture = AITextures[0];
		}
		if (PlayerPrefs.GetInt("manualMove") == 1)
		{
			manualMove = true;
		}
		else
		{
			manualMove = false;
		}
	}

	/// <summary>
	/// Runs after Awake has set round to 1, so the player always takes the first turn.
	/// </summary>
	public virtual void Start()
	{
		roundTurnManager();
	}

	/// <summary>
	/// Taps stop being read once the match ends, but text, bean spacing, dice faces and the touch
	/// trail keep updating every frame.
	/// </summary>
	public virtual void Update()
	{
		if (!GlobalGameManager.gameIsCompleted)
		{
			touchManager();
		}
		showTexts();
		preventZfightOnSameCell();
		adjastDiceFace();
		renderSlideTrail();
	}

	/// <summary>
	/// Moves the trail object to the first touch at height 1, taking x and z from the camera ray's
	/// origin.
	/// </summary>
	public virtual void renderSlideTrail()
	{
		if (Input.touches.Length > 0)
		{
			ray = Camera.main.ScreenPointToRay(Input.touches[0].position);
			if (bubbleFlag)
			{
				// The splash appears only on the first frame of a touch and only when
				// gfxActivator.gfxActiveFlag is nonzero.
				if (0 != gfxActivator.gfxActiveFlag)
				{
					UnityEngine.Object.Instantiate(bubbleSplash, new Vector3(ray.origin.x, 1, ray.origin.z), Quaternion.Euler(new Vector3(0, 180, 0)));
				}
				bubbleFlag = false;
			}
			GlobalGameManager.slideToMove = true;
			Vector3 position = slideTrailRenderer.transform.position;
			position.x = ray.origin.x;
			slideTrailRenderer.transform.position = position;
			position = slideTrailRenderer.transform.position;
			position.y = 1;
			slideTrailRenderer.transform.position = position;
			position = slideTrailRenderer.transform.position;
			position.z = ray.origin.z;
			slideTrailRenderer.transform.position = position;
		}
		else
		{
			bubbleFlag = true;
			GlobalGameManager.slideToMove = false;
		}
	}

	/// <summary>
	/// Updates only one dice per frame: the player's while playersTurn is set, otherwise dice_2.
	/// </summary>
	public virtual void adjastDiceFace()
	{
		if (playersTurn)
		{
			dice.renderer.material = diceMats[playerDice - 1];
		}
		else
		{
			dice_2.renderer.material = diceMats[AIDice - 1];
		}
	}

	/// <summary>
	/// Shows 20 random faces delay seconds apart, about one second at 0.05; callers yield on it, so
	/// the real roll is drawn after the flicker ends.
	/// </summary>
	public virtual IEnumerator randomizeDice(GameObject _dice)
	{
		for (int roll = 0; roll < 20; roll++)
		{
			_dice.renderer.material = diceMats[UnityEngine.Random.Range(0, 6)];
			yield return new WaitForSeconds(delay);
		}
	}

	/// <summary>
	/// When the beans are closer than 0.1 units while waiting for a roll, shifts the player by
	/// +0.075 x and +0.18 z and the other bean by -0.025 x and -0.075 z. The gap then becomes about
	/// 0.27 (0.1 in x, 0.255 in z), so the shift happens once per shared cell.
	/// </summary>
	public virtual void preventZfightOnSameCell()
	{
		distanceBetweenBeans = Vector3.Distance(player_1.transform.position, AI.transform.position);
		if (!(distanceBetweenBeans >= 0.1f) && (GlobalGameManager.gameIsIdle || GlobalGameManager.sixPrizeFlag))
		{
			Vector3 position = player_1.transform.position;
			position.z = player_1.transform.position.z + 0.18f;
			player_1.transform.position = position;
			position = player_1.transform.position;
			position.x = player_1.transform.position.x + 0.075f;
			player_1.transform.position = position;
			position = AI.transform.position;
			position.z = AI.transform.position.z - 0.075f;
			AI.transform.position = position;
			position = AI.transform.position;
			position.x = AI.transform.position.x - 0.025f;
			AI.transform.position = position;
		}
	}

	/// <summary>
	/// Acts only on the frame a touch ends, raycasting from it and matching the hit object's name.
	/// Both branches clear sixPrizeFlag and gameIsIdle before starting the turn, so further taps
	/// are ignored until the turn passes or another six is rolled.
	/// </summary>
	public virtual void touchManager()
	{
		if ((Input.touches.Length > 0 && GlobalGameManager.playersTurn && GlobalGameManager.gameIsIdle) || (Input.touches.Length > 0 && GlobalGameManager.playersTurn && GlobalGameManager.sixPrizeFlag))
		{
			if (Input.touches[0].phase == TouchPhase.Ended)
			{
				RaycastHit hitInfo = default(RaycastHit);
				Ray ray = Camera.main.ScreenPointToRay(Input.touches[0].position);
				if (Physics.Raycast(ray, out hitInfo))
				{
					string objectName = hitInfo.transform.gameObject.name;
					if (objectName == "Dice")
					{
						playSFX(diceRoll);
						MonoBehaviour.print("Tapped on Dice");
						GlobalGameManager.sixPrizeFlag = false;
						GlobalGameManager.gameIsIdle = false;
						StartCoroutine(manageUsersTurn());
					}
				}
			}
		}
		// Returns unless it is the second side's turn, a tap is allowed, two-player mode is on and
		// the first touch just ended; the touch count is tested first, so touches[0] is read only
		// when a touch exists.
		if (!((Input.touches.Length > 0 && GlobalGameManager.enemysTurn && GlobalGameManager.gameIsIdle) || (Input.touches.Length > 0 && GlobalGameManager.enemysTurn && GlobalGameManager.sixPrizeFlag)) || GlobalGameManager.singleMode || Input.touches[0].phase != TouchPhase.Ended)
		{
			return;
		}
		RaycastHit hitInfo2 = default(RaycastHit);
		Ray ray2 = Camera.main.ScreenPointToRay(Input.touches[0].position);
		if (!Physics.Raycast(ray2, out hitInfo2))
		{
			return;
		}
		string objectName2 = hitInfo2.transform.gameObject.name;
		if (objectName2 == "Dice_2")
		{
			playSFX(diceRoll);
			MonoBehaviour.print("Tapped on Dice");
			GlobalGameManager.sixPrizeFlag = false;
			GlobalGameManager.gameIsIdle = false;
			StartCoroutine(manageAITurn());
		}
	}

	/// <summary>
	/// The bean must land exactly on 100: a roll larger than the cells left passes the turn with
	/// the bean in place. For example, at cell 97 a roll of 4 exceeds the 3 cells left.
	/// </summary>
	public virtual IEnumerator manageUsersTurn()
	{
		outputText = "kÃ¹¨ oL‚ IŸ‰² .SwH yioa ÏIe nj tIU";
		yield return StartCoroutine(randomizeDice(dice));
		GlobalGameManager.playerDice = UnityEngine.Random.Range(1, 7);
		int cellRemained = 100 - GlobalGameManager.playerCell;
		if (GlobalGameManager.playerDice > cellRemained)
		{
			outputText = "¾¬nqM Â±Ãi " + GlobalGameManager.playerDice + " ,½H";
			yield return new WaitForSeconds(1f);
			GlobalGameManager.gameIsIdle = true;
			GlobalGameManager.round++;
			roundTurnManager();
			yield break;
		}
		outputText = ((GlobalGameManager.playerDice != 6) ? "kÄjn»A " + GlobalGameManager.playerDice + " Iµ{" : "kÄjn»A SwkM ILÄp " + GlobalGameManager.playerDice + " ¦Ä Iµ{ ,Ï¼ÄH");
		int currentCell = GlobalGameManager.playerCell;
		// playerCell changes now, before the animation; the step coroutine walks from the old cell
		// to this one.
		int targetCell = (GlobalGameManager.playerCell = currentCell + GlobalGameManager.playerDice);
		Vector3 fromPosition = player_1.transform.position;
		Vector3 toPosition = interpretTo(targetCell);
		MonoBehaviour.print("From: " + currentCell + " - " + fromPosition + " ------ To: " + targetCell + " - " + toPosition);
		// With manualMove the bean waits for a touch; otherwise it moves at once.
		if (manualMove)
		{
			StartCoroutine(startDelayedMove(currentCell, targetCell));
		}
		else
		{
			StartCoroutine(movePlayersBeanStepByStep(currentCell, targetCell));
		}
	}

	/// <summary>
	/// Polls slideToMove each frame and starts the step move on the first frame it is set. t grows
	/// by deltaTime / 3000, so the wait ends after about 3000 seconds of frame time, and if no
	/// touch comes by then no move starts.
	/// </summary>
	public virtual IEnumerator startDelayedMove(int _currentCell, int _targetCell)
	{
		float t = 0f;
		while (t <= 1f)
		{
			t += Time.deltaTime / 3000f;
			if (GlobalGameManager.slideToMove)
			{
				StartCoroutine(movePlayersBeanStepByStep(_currentCell, _targetCell));
				yield break;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Walks one cell at a time, easing x and z with SmoothStep over about half a second per cell
	/// (deltaTime * 2) and leaving y unchanged. A roll of 4 from cell 6 steps 6→7, 7→8, 8→9, 9→10.
	/// checkTarget runs only if the bean ends within 0.1 units of the target marker.
	/// </summary>
	public virtual IEnumerator movePlayersBeanStepByStep(int _start, int _end)
	{
		int totalStep = _end - _start;
		int cnt = 0;
		while (cnt < totalStep)
		{
			float t = 0f;
			while (t <= 1f)
			{
				t += Time.deltaTime * 2f;
				Vector3 position = player_1.transform.position;
				position.x = Mathf.SmoothStep(interpretTo(_start + cnt).x, interpretTo(_start + cnt + 1).x, t);
				player_1.transform.position = position;
				position = player_1.transform.position;
				position.z = Mathf.SmoothStep(interpretTo(_start + cnt).z, interpretTo(_start + cnt + 1).z, t);
				player_1.transform.position = position;
				yield return null;
			}
			cnt++;
		}
		if (!(Vector3.Distance(player_1.transform.position, interpretTo(_end)) >= 0.1f))
		{
			checkTarget("__player_1");
		}
	}

	/// <summary>
	/// Same flow as manageUsersTurn for the second bean, with the status text chosen by mode.
	/// </summary>
	public virtual IEnumerator manageAITurn()
	{
		if (GlobalGameManager.singleMode)
		{
			outputText = "kÃ¹¨ oL‚ IŸ‰² .jqÄn Â¶ tIU Â–¼¹~¶ x¼À";
		}
		else
		{
			outputText = "kÃ¹¨ oL‚ IŸ‰² .SwH yioa ÏIe nj tIU";
		}
		playSFX(diceRoll);
		yield return StartCoroutine(randomizeDice(dice_2));
		GlobalGameManager.AIDice = UnityEngine.Random.Range(1, 7);
		int cellRemained = 100 - GlobalGameManager.AICell;
		if (GlobalGameManager.AIDice > cellRemained)
		{
			outputText = "¾¬nqM Â±Ãi " + GlobalGameManager.AIDice + " ,½H ";
			yield return new WaitForSeconds(1f);
			GlobalGameManager.gameIsIdle = true;
			GlobalGameManager.round++;
			roundTurnManager();
			yield break;
		}
		outputText = ((GlobalGameManager.AIDice != 6) ? ((!GlobalGameManager.singleMode) ? "jn»A " + GlobalGameManager.AIDice + " ³»j ¸§ÄpIM" : "jn»A " + GlobalGameManager.AIDice + " Â–¼¹~¶ x¼À") : ((!GlobalGameManager.singleMode) ? "jn»A ILÄp " + GlobalGameManager.AIDice + " ¦Ä ³»j ¸§ÄpIM" : "ShÄn kÀH¼i tIU ½nIM»j » jn»A " + GlobalGameManager.AIDice + " Â–¼¹~¶ x¼À"));
		int currentCell = GlobalGameManager.AICell;
		int targetCell = (GlobalGameManager.AICell = currentCell + GlobalGameManager.AIDice);
		Vector3 fromPosition = AI.transform.position;
		Vector3 toPosition = interpretTo(targetCell);
		MonoBehaviour.print("From: " + currentCell + " - " + fromPosition + " ------ To: " + targetCell + " - " + toPosition);
		// In single mode the computer's bean moves at once, even when manualMove is set.
		if (GlobalGameManager.singleMode)
		{
			StartCoroutine(moveAIBeanStepByStep(currentCell, targetCell));
		}
		else if (manualMove)
		{
			StartCoroutine(startAIDelayedMove(currentCell, targetCell));
		}
		else
		{
			StartCoroutine(moveAIBeanStepByStep(currentCell, targetCell));
		}
	}

	public virtual IEnumerator startAIDelayedMove(int _currentCell, int _targetCell)
	{
		float t = 0f;
		while (t <= 1f)
		{
			t += Time.deltaTime / 3000f;
			if (GlobalGameManager.slideToMove)
			{
				StartCoroutine(moveAIBeanStepByStep(_currentCell, _targetCell));
				yield break;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Same stepping as movePlayersBeanStepByStep, slightly faster at about 0.4 seconds per cell
	/// (deltaTime * 2.5).
	/// </summary>
	public virtual IEnumerator moveAIBeanStepByStep(int _start, int _end)
	{
		int totalStep = _end - _start;
		int cnt = 0;
		while (cnt < totalStep)
		{
			float t = 0f;
			while (t <= 1f)
			{
				t += Time.deltaTime * 2.5f;
				Vector3 position = AI.transform.position;
				position.x = Mathf.SmoothStep(interpretTo(_start + cnt).x, interpretTo(_start + cnt + 1).x, t);
				AI.transform.position = position;
				position = AI.transform.position;
				position.z = Mathf.SmoothStep(interpretTo(_start + cnt).z, interpretTo(_start + cnt + 1).z, t);
				AI.transform.position = position;
				yield return null;
			}
			cnt++;
		}
		if (!(Vector3.Distance(AI.transform.position, interpretTo(_end)) >= 0.1f))
		{
			checkTarget("__AI");
		}
	}

	/// <summary>
	/// Resolves the cell reached in a fixed order: a win at 100, then ladders, snakes and stars,
	/// then a bonus for a six, and otherwise the turn passes. Both beans' cells are tested, the
	/// player's first at each index, whichever bean moved. The ladder, snake and star coroutines
	/// call checkTarget again on arrival. The dice value still holds the original roll then, so a
	/// six that lands on a ladder still earns the bonus after the climb.
	/// </summary>
	public virtual void checkTarget(string _gamer)
	{
		MonoBehaviour.print("checking Target");
		if (GlobalGameManager.playerCell == 100)
		{
			// gameIsCompleted stops Update from calling touchManager, so no more rolls can start.
			GlobalGameManager.gameIsCompleted = true;
			StartCoroutine(gameIsFinished("win"));
			return;
		}
		if (GlobalGameManager.AICell == 100)
		{
			GlobalGameManager.gameIsCompleted = true;
			StartCoroutine(gameIsFinished("lose"));
			return;
		}
		int i;
		for (i = 0; i < ladderCells.Length; i++)
		{
			if (GlobalGameManager.playerCell == (int)ladderCells[i].x)
			{
				StartCoroutine(riseByLadder(player_1, ladderCells[i]));
				return;
			}
			if (GlobalGameManager.AICell == (int)ladderCells[i].x)
			{
				StartCoroutine(riseByLadder(AI, ladderCells[i]));
				return;
			}
		}
		int j;
		for (j = 0; j < snakeCells.Length; j++)
		{
			if (GlobalGameManager.playerCell == (int)snakeCells[j].x)
			{
				StartCoroutine(biteBySnake(player_1, snakeCells[j]));
				return;
			}
			if (GlobalGameManager.AICell == (int)snakeCells[j].x)
			{
				StartCoroutine(biteBySnake(AI, snakeCells[j]));
				return;
			}
		}
		int k;
		for (k = 0; k < starCells.Length; k++)
		{
			if (GlobalGameManager.playerCell == starCells[k])
			{
				StartCoroutine(starCellFortune(player_1, starCells[k]));
				return;
			}
			if (GlobalGameManager.AICell == starCells[k])
			{
				StartCoroutine(starCellFortune(AI, starCells[k]));
				return;
			}
		}
		// On a six, single mode rolls again for the computer at once, while two-player mode sets
		// sixPrizeFlag so Dice_2 can be tapped again; round does not advance in either case.
		if (_gamer == "__AI")
		{
			if (GlobalGameManager.AIDice == 6)
			{
				if (GlobalGameManager.singleMode)
				{
					outputText = "jqÄoM tIU ½nIM»j kÄIM Â–¼¹~¶ x¼À";
					StartCoroutine(manageAITurn());
				}
				else
				{
					outputText = "kÄqÄoM tIU ½nIM»j kÃºH¼U Â¶ ,³»j ¸§ÄpIM";
					GlobalGameManager.sixPrizeFlag = true;
				}
				return;
			}
		}
		else if (_gamer == "__player_1")
		{
			if (GlobalGameManager.playerDice == 6)
			{
				outputText = "kÄqÄoM tIU ½nIM»j kÃºH¼U Â¶";
				GlobalGameManager.sixPrizeFlag = true;
				return;
			}
		}
		changeTurn();
	}

	/// <summary>
	/// Marks the game idle and advances round so parity moves to the other side; for example, round
	/// 3 becomes 4 and the second side plays.
	/// </summary>
	public virtual void changeTurn()
	{
		GlobalGameManager.gameIsIdle = true;
		GlobalGameManager.round++;
		roundTurnManager();
	}

	/// <summary>
	/// Range(0, 2) picks 0 (forward) or 1 (back), and the power is 1 to 6. The prize object spawns
	/// at the star and the signed value is stored in starPrize.point before the 2.5 second pause.
	/// On cell 96 the power is capped at 4, so a forward move ends at 100 at most. For example,
	/// forward 3 from 58 lands on 61 and checkTarget runs again from there.
	/// </summary>
	public virtual IEnumerator starCellFortune(GameObject _gamer, int _start)
	{
		outputText = "?? jITÎH kÀH¼i Â¤IŸUH ¾a";
		playSFX(starCell);
		int attributeToApply = UnityEngine.Random.Range(0, 2);
		int attributePower = UnityEngine.Random.Range(1, 7);
		if (_start == 96)
		{
			attributePower = UnityEngine.Random.Range(1, 5);
		}
		UnityEngine.Object.Instantiate(starPrizeObject, new Vector3(interpretTo(_start).x, 1, interpretTo(_start).z), Quaternion.Euler(new Vector3(0, 180, 0)));
		if (attributeToApply == 0)
		{
			starPrize.point = attributePower * 1;
		}
		else if (attributeToApply == 1)
		{
			starPrize.point = attributePower * -1;
		}
		yield return new WaitForSeconds(2.5f);
		if (attributeToApply == 0)
		{
			outputText = "¼±] ¾M ¾ºIi " + attributePower + " ,uºI{";
			playSFX(starCellOk);
			float t = 0f;
			while (t <= 1f)
			{
				t += Time.deltaTime * 0.75f;
				Vector3 position = _gamer.transform.position;
				position.x = Mathf.SmoothStep(interpretTo(_start).x, interpretTo(_start + attributePower).x, t);
				_gamer.transform.position = position;
				position = _gamer.transform.position;
				position.z = Mathf.SmoothStep(interpretTo(_start).z, interpretTo(_start + attributePower).z, t);
				_gamer.transform.position = position;
				yield return null;
			}
			if (!(Vector3.Distance(_gamer.transform.position, interpretTo(_start + attributePower)) >= 0.1f))
			{
				// The cell is written only when the GameObject is named "__AI" or "__player_1", so
				// the bean objects must carry exactly those names.
				if (_gamer.name == "__AI")
				{
					GlobalGameManager.AICell = _start + attributePower;
					checkTarget("__AI");
				}
				else if (_gamer.name == "__player_1")
				{
					GlobalGameManager.playerCell = _start + attributePower;
					checkTarget("__player_1");
				}
			}
			yield break;
		}
		if (attributeToApply != 1)
		{
			yield break;
		}
		// A backward move is the mirror case, e.g. back 6 from star 7 lands on cell 1.
		outputText = "K£– ¾M ¾ºIi " + attributePower + " ,ÂvºI{kM";
		playSFX(starCellBad);
		float t2 = 0f;
		while (t2 <= 1f)
		{
			t2 += Time.deltaTime * 0.75f;
			Vector3 position = _gamer.transform.position;
			position.x = Mathf.SmoothStep(interpretTo(_start).x, interpretTo(_start - attributePower).x, t2);
			_gamer.transform.position = position;
			position = _gamer.transform.position;
			position.z = Mathf.SmoothStep(interpretTo(_start).z, interpretTo(_start - attributePower).z, t2);
			_gamer.transform.position = position;
			yield return null;
		}
		if (Vector3.Distance(_gamer.transform.position, interpretTo(_start - attributePower)) >= 0.1f)
		{
			yield break;
		}
		if (_gamer.name == "__AI")
		{
			GlobalGameManager.AICell = _start - attributePower;
			checkTarget("__AI");
		}
		else if (_gamer.name == "__player_1")
		{
			GlobalGameManager.playerCell = _start - attributePower;
			checkTarget("__player_1");
		}
	}

	/// <summary>
	/// Slides straight from bottom to top over about 1.33 seconds (deltaTime * 0.75), then records
	/// the top cell and re-runs checkTarget.
	/// </summary>
	public virtual IEnumerator riseByLadder(GameObject _gamer, Vector2 _fromTo)
	{
		int _from = (int)_fromTo.x;
		int _to = (int)_fromTo.y;
		outputText = "¸TÎn ¾²Iw k‚ ½n ¾L{ ¦Ä";
		playSFX(ladderRide);
		float t = 0f;
		while (t <= 1f)
		{
			t += Time.deltaTime * 0.75f;
			Vector3 position = _gamer.transform.position;
			position.x = Mathf.SmoothStep(interpretTo(_from).x, interpretTo(_to).x, t);
			_gamer.transform.position = position;
			position = _gamer.transform.position;
			position.z = Mathf.SmoothStep(interpretTo(_from).z, interpretTo(_to).z, t);
			_gamer.transform.position = position;
			yield return null;
		}
		if (!(Vector3.Distance(_gamer.transform.position, interpretTo(_to)) >= 0.1f))
		{
			if (_gamer.name == "__AI")
			{
				GlobalGameManager.AICell = _to;
				checkTarget("__AI");
			}
			else if (_gamer.name == "__player_1")
			{
				GlobalGameManager.playerCell = _to;
				checkTarget("__player_1");
			}
		}
	}

	/// <summary>
	/// Slides from head to tail like riseByLadder. While the slide runs, the matching electric
	/// snake's AnimatedTextureUV is enabled; on arrival it is disabled and the texture offset is
	/// reset to (0, 0).
	/// </summary>
	public virtual IEnumerator biteBySnake(GameObject _gamer, Vector2 _fromTo)
	{
		int _from = (int)_fromTo.x;
		int _to = (int)_fromTo.y;
		outputText = "Â¬jp yÃº";
		playSFX(snakeBite);
		float t = 0f;
		while (t <= 1f)
		{
			t += Time.deltaTime * 0.75f;
			Vector3 position = _gamer.transform.position;
			position.x = Mathf.SmoothStep(interpretTo(_from).x, interpretTo(_to).x, t);
			_gamer.transform.position = position;
			position = _gamer.transform.position;
			position.z = Mathf.SmoothStep(interpretTo(_from).z, interpretTo(_to).z, t);
			_gamer.transform.position = position;
			if (_from == snakeWithElectricityCells[0])
			{
				((AnimatedTextureUV)snakeWithElectricity[0].GetComponent(typeof(AnimatedTextureUV))).enabled = true;
			}
			if (_from == snakeWithElectricityCells[1])
			{
				((AnimatedTextureUV)snakeWithElectricity[1].GetComponent(typeof(AnimatedTextureUV))).enabled = true;
			}
			yield return null;
		}
		if (!(Vector3.Distance(_gamer.transform.position, interpretTo(_to)) >= 0.1f))
		{
			if (_from == snakeWithElectricityCells[0])
			{
				((AnimatedTextureUV)snakeWithElectricity[0].GetComponent(typeof(AnimatedTextureUV))).enabled = false;
				snakeWithElectricity[0].renderer.material.SetTextureOffset("_MainTex", new Vector2(0f, 0f));
			}
			if (_from == snakeWithElectricityCells[1])
			{
				((AnimatedTextureUV)snakeWithElectricity[1].GetComponent(typeof(AnimatedTextureUV))).enabled = false;
				snakeWithElectricity[1].renderer.material.SetTextureOffset("_MainTex", new Vector2(0f, 0f));
			}
			if (_gamer.name == "__AI")
			{
				GlobalGameManager.AICell = _to;
				checkTarget("__AI");
			}
			else if (_gamer.name == "__player_1")
			{
				GlobalGameManager.playerCell = _to;
				checkTarget("__player_1");
			}
		}
	}

	/// <summary>
	/// Copies outputText to the screen TextMesh every frame, so any assignment to outputText shows
	/// by the next Update.
	/// </summary>
	public virtual void showTexts()
	{
		((TextMesh)screenTextObject.GetComponent(typeof(TextMesh))).text = outputText;
	}

	/// <summary>
	/// Odd rounds go to the player and even rounds to the second side, moving the turn marker to
	/// the matching position. In single mode an even round starts the computer's roll with no tap,
	/// e.g. round 2 right after the player's first turn.
	/// </summary>
	public virtual void roundTurnManager()
	{
		if (GlobalGameManager.round % 2 == 1)
		{
			GlobalGameManager.playersTurn = true;
			GlobalGameManager.enemysTurn = false;
			GUI_Circle.transform.localPosition = new Vector3(-0.06f, -0.1f, -0.78f);
			outputText = "kÄqÄoM tIU IŸ‰² .Â±‚H ¸§ÄpIM SM¼º";
		}
		else
		{
			GlobalGameManager.playersTurn = false;
			GlobalGameManager.enemysTurn = true;
			GUI_Circle.transform.localPosition = new Vector3(-2.6f, -0.1f, -0.78f);
			if (GlobalGameManager.singleMode)
			{
				outputText = "kÃ¹¨ oL‚ ¾Êd² k¹a .Â–¼¹~¶ x¼À SM¼º";
				StartCoroutine(manageAITurn());
			}
			else
			{
				outputText = "kÄqÄoM tIU IŸ‰² .³»j ¸§ÄpIM SM¼º";
			}
		}
	}

	/// <summary>
	/// "win" means the player reached 100; "lose" means the second bean did.
	/// </summary>
	public virtual IEnumerator gameIsFinished(string _state)
	{
		if (_state == "win")
		{
			outputText = "kÃwn ·IÄIQ ¾M ÁpIM";
			((AudioSource)Camera.main.GetComponent(typeof(AudioSource))).enabled = false;
			playSFX(winGame);
			if (GlobalGameManager.singleMode)
			{
				((TextMesh)winPlaneText.GetComponent(typeof(TextMesh))).text = "j¼M Â²I– Â±Ãi";
			}
			else
			{
				((TextMesh)winPlaneText.GetComponent(typeof(TextMesh))).text = "k{ ½kºoM Ï»H ¸§ÄpIM";
			}
			// Slides winPlane to x = 0 by lerping from its current x; t grows by deltaTime, so the
			// plane reaches 0 within about a second.
			float t = 0f;
			while (t < 1f)
			{
				t += Time.deltaTime * 1f;
				Vector3 position = winPlane.transform.position;
				position.x = Mathf.Lerp(winPlane.transform.position.x, 0f, t);
				winPlane.transform.position = position;
				yield return null;
			}
			// Spawns five random fireworks 0.3 seconds apart at random x from -3 to 3 and z from
			// -5 to 5, at height 3.
			int cnt = 0;
			while (cnt < 5)
			{
				UnityEngine.Object.Instantiate(fireWorks[UnityEngine.Random.Range(0, fireWorks.Length)], new Vector3(UnityEngine.Random.Range(-3f, 3f), 3f, UnityEngine.Random.Range(-5f, 5f)), transform.rotation);
				yield return new WaitForSeconds(0.3f);
				cnt++;
			}
		}
		else if (_state == "lose")
		{
			// In two-player mode a "lose" is a win for the second player, so it plays winGame and
			// the fireworks; single mode plays loseGame and skips them.
			outputText = "kÃwn ·IÄIQ ¾M ÁpIM";
			if (GlobalGameManager.singleMode)
			{
				((TextMesh)winPlaneText.GetComponent(typeof(TextMesh))).text = "j¼Lº nIÄ Iµ{ IM uºI{";
				((AudioSource)Camera.main.GetComponent(typeof(AudioSource))).enabled = false;
				playSFX(loseGame);
			}
			else
			{
				((TextMesh)winPlaneText.GetComponent(typeof(TextMesh))).text = "k{ ½kºoM ³»j ¸§ÄpIM";
				((AudioSource)Camera.main.GetComponent(typeof(AudioSource))).enabled = false;
				playSFX(winGame);
			}
			float t = 0f;
			while (t < 1f)
			{
				t += Time.deltaTime * 1f;
				Vector3 position = winPlane.transform.position;
				position.x = Mathf.Lerp(winPlane.transform.position.x, 0f, t);
				winPlane.transform.position = position;
				yield return null;
			}
			if (!GlobalGameManager.singleMode)
			{
				int cnt = 0;
				while (cnt < 5)
				{
					UnityEngine.Object.Instantiate(fireWorks[UnityEngine.Random.Range(0, fireWorks.Length)], new Vector3(UnityEngine.Random.Range(-3f, 3f), 3f, UnityEngine.Random.Range(-5f, 5f)), transform.rotation);
					yield return new WaitForSeconds(0.3f);
					cnt++;
				}
			}
		}
	}

	/// <summary>
	/// Assigns the clip every time, but calls Play only when the source is not already playing.
	/// </summary>
	public virtual void playSFX(AudioClip _sfx)
	{
		audio.clip = _sfx;
		if (!audio.isPlaying)
		{
			audio.Play();
		}
	}

	/// <summary>
	/// Maps cell n to dummyPositions[n - 1], e.g. cell 27 to index 26; any cell outside 1 to 100
	/// gives Vector3.zero.
	/// </summary>
	public virtual Vector3 interpretTo(int _cellNumber)
	{
		Vector3 result = default(Vector3);
		if (_cellNumber >= 1 && _cellNumber <= 100)
		{
			result = dummyPositions[_cellNumber - 1].transform.position;
		}
		return result;
	}

	public virtual void Main()
	{
	}
}
