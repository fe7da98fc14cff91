/*
 * Plays the board scene through the Play helpers and checks the game's rules: the race to exactly
 * 100, turn order between the two dice, slide-to-move, ladders, the electric snake, star prizes
 * and rolling a six. Each test first calls Play.Board, which writes the four prefs, loads the
 * board and waits a tenth of a second. It then either sends host commands such as "tap" and
 * "wait", or sets GlobalGameManager's static cells and dice and calls checkTarget directly to land
 * a bean without rolling. Results are read from those static fields, object transforms and
 * textures, and printed lines such as "Tapped" and "sound name".
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BoardTests
{
	[Fact]
	public void AgainstTheComputerTheGameIsPlayedToExactly100()
	{
		Play.Board(singleMode: 1);
		// Against the computer, a tap on the second dice is not taken, while a roll on the first
		// dice moves the player's bean off cell 1 within three seconds.
		Assert.DoesNotContain("Tapped", Play.Commands("tap Dice_2", "wait 1"));
		Play.Commands("tap Dice", "wait 3");
		Assert.NotEqual(1, GlobalGameManager.playerCell);
		// Keeps rolling in two-second turns until the game completes, and the cap of 500 turns
		// stops the test from hanging if it never does.
		for (var turn = 0; turn < 500 && !GlobalGameManager.gameIsCompleted; turn++) Play.Commands("tap Dice", "wait 2");
		Play.Commands("wait 2");
		// Whoever finished stands on exactly 100, and the win plane has moved to x 0 and shows one
		// of the two outcome texts. The computer has also moved on its own at least once.
		Assert.True(GlobalGameManager.playerCell == 100 || GlobalGameManager.AICell == 100);
		Assert.Contains(Play.Find("winPlaneText").GetComponent<TextMesh>().text, new[] { "j¼M Â²I– Â±Ãi", "j¼Lº nIÄ Iµ{ IM uºI{" });
		Assert.Equal(0f, Play.Find("winPlane").transform.position.x);
		Assert.NotEqual(1, GlobalGameManager.AICell);
	}

	/// <summary>
	/// In two-player mode Dice_2 is ignored in round 1, and player 1 keeps tapping until the round
	/// turns to 2, since a six would grant another roll.
	/// </summary>
	[Fact]
	public void TwoPlayersEachTapTheirOwnDice()
	{
		var game = Play.Board(singleMode: 0);
		Assert.DoesNotContain("Tapped", Play.Commands("tap Dice_2", "wait 2"));
		while (GlobalGameManager.round == 1) Play.Commands("tap Dice", "wait 5");
		Assert.Equal(2, GlobalGameManager.round);
		// Now the first dice is ignored, and the second bean stays on cell 1 until Dice_2 is
		// tapped. In this mode that bean wears the bean_player_2 texture.
		Assert.DoesNotContain("Tapped", Play.Commands("tap Dice", "wait 5"));
		Assert.Equal(1, GlobalGameManager.AICell);
		Play.Commands("tap Dice_2", "wait 6");
		Assert.NotEqual(1, GlobalGameManager.AICell);
		Assert.Equal("bean_player_2", game.AI.renderer.material.mainTexture.name);
	}

	/// <summary>
	/// With manualMove 1 the roll alone leaves the bean where it was, and only a later tap on the
	/// board makes it move.
	/// </summary>
	[Fact]
	public void SlideToMoveWaitsForTheNextTouch()
	{
		var game = Play.Board(singleMode: 0, manualMove: 1);
		var start = game.player_1.transform.position;
		Play.Commands("tap Dice", "wait 3");
		Assert.Equal(start, game.player_1.transform.position);
		Play.Commands("tap board", "wait 4");
		Assert.NotEqual(start, game.player_1.transform.position);
	}

	/// <summary>
	/// One row per board index gives the expected position of ladder_1 and whether the heart icon
	/// shows; only board 2 has the icon.
	/// </summary>
	[Theory]
	[InlineData(0, 0.74f, -1.87f, false)]
	[InlineData(1, -2.03f, -0.04f, false)]
	[InlineData(2, 2.89f, -1.73f, true)]
	public void EachBoardLaysOutItsCells(int bgIndex, float ladderX, float ladderZ, bool heart)
	{
		Play.Board(singleMode: 1, bgIndex: bgIndex);
		Assert.Equal("board_" + bgIndex, Play.Find("board").renderer.material.mainTexture.name);
		Assert.Equal(new Vector3(ladderX, 0.03f, ladderZ), Play.Find("ladder_1").transform.position);
		Assert.Equal(heart, Play.Find("heartIcon").active);
	}

	/// <summary>
	/// Landing on cell 6 is set up by hand and checkTarget is called directly. The bean rides the
	/// ladder to cell 27, ends exactly on interpretTo(27), and the turn passes to round 2.
	/// </summary>
	[Fact]
	public void LadderFootRisesToItsTop()
	{
		var game = Play.Board(singleMode: 0);
		GlobalGameManager.playerCell = 6;
		Assert.Contains("sound ladderRide", Play.Printed(() => game.checkTarget("__player_1")));
		Play.Commands("wait 2");
		Assert.Equal(27, GlobalGameManager.playerCell);
		Assert.Equal(game.interpretTo(27), game.player_1.transform.position);
		Assert.Equal(2, GlobalGameManager.round);
	}

	/// <summary>
	/// Cell 45 starts the first electric snake's bite. Eight samples a tenth of a second apart must
	/// find the animation enabled and at least three distinct tile offsets, which shows the texture
	/// steps rather than holding one tile.
	/// </summary>
	[Fact]
	public void ElectricSnakeAnimatesWhileItBites()
	{
		var game = Play.Board(singleMode: 0);
		var animation = game.snakeWithElectricity[0].GetComponent<AnimatedTextureUV>();
		GlobalGameManager.playerCell = 45;
		Play.Printed(() => game.checkTarget("__player_1"));
		var tiles = new HashSet<Vector2>();
		for (var step = 0; step < 8; step++)
		{
			Play.Commands("wait 0.1");
			Assert.True(animation.enabled);
			tiles.Add(game.snakeWithElectricity[0].renderer.material.mainTextureOffset);
		}
		Assert.True(tiles.Count > 2);
		// After a further 1.2 seconds the animation is switched off, its offset is back at (0, 0),
		// and the bean has slid down to cell 19.
		Play.Commands("wait 1.2");
		Assert.False(animation.enabled);
		Assert.Equal(new Vector2(0, 0), game.snakeWithElectricity[0].renderer.material.mainTextureOffset);
		Assert.Equal(19, GlobalGameManager.playerCell);
	}

	/// <summary>
	/// On board 1, cell 82 spawns a star prize whose static point, from -6 to 6, is added to the
	/// cell. The loop replays the landing and ends only once the point has come out both positive
	/// and negative.
	/// </summary>
	[Fact]
	public void StarPrizeMovesTheBeanByItsPoints()
	{
		var game = Play.Board(singleMode: 0, bgIndex: 1);
		bool plus = false, minus = false;
		while (!(plus && minus))
		{
			GlobalGameManager.playerCell = 82;
			Play.Printed(() => game.checkTarget("__player_1"));
			Play.Commands("wait 0.1");
			Assert.True(Play.Exists("starPrize(Clone)"));
			Play.Commands("wait 4.5");
			Assert.InRange(starPrize.point, -6, 6);
			Assert.Equal(82 + starPrize.point, GlobalGameManager.playerCell);
			plus |= starPrize.point > 0;
			minus |= starPrize.point < 0;
		}
	}

	[Fact]
	public void MoveOntoTheOtherBeanEndsItsTurnEvenOnLongFrames()
	{
		var game = Play.Board(singleMode: 0);
		// Both beans share cell 3 and each frame is stretched to half a second, so the bean moves
		// in a few large steps. The turn must still end, and the moved bean must not be left on
		// top of the other.
		GlobalGameManager.playerCell = GlobalGameManager.AICell = 3;
		game.AI.transform.position = game.interpretTo(3);
		GlobalGameManager.gameIsIdle = false;
		var frame = Time.deltaTime;
		// Time.deltaTime is static and read by every later test, so the finally block restores the
		// default step even if the run throws.
		Time.deltaTime = 0.5f;
		try
		{
			game.StartCoroutine(game.movePlayersBeanStepByStep(2, 3));
			Play.Commands("wait 2");
		}
		finally
		{
			Time.deltaTime = frame;
		}
		Assert.Equal(2, GlobalGameManager.round);
		Assert.True(Vector3.Distance(game.player_1.transform.position, game.AI.transform.position) >= 0.1f);
	}

	[Fact]
	public void SixRollsAgain()
	{
		var game = Play.Board(singleMode: 0);
		// A six leaves sixPrizeFlag set and round 1 in place, so player 1 may tap again. Against
		// the computer, the same landing makes it roll again by itself, which the dice sound
		// shows.
		GlobalGameManager.playerCell = 2;
		GlobalGameManager.playerDice = 6;
		Play.Printed(() => game.checkTarget("__player_1"));
		Assert.True(GlobalGameManager.sixPrizeFlag);
		Assert.Equal(1, GlobalGameManager.round);
		Assert.Contains("Tapped", Play.Commands("tap Dice"));

		game = Play.Board(singleMode: 1);
		GlobalGameManager.AICell = 2;
		GlobalGameManager.AIDice = 6;
		Assert.Contains("sound diceRoll", Play.Printed(() => game.checkTarget("__AI")));
	}

	[Fact]
	public void RollPast100PassesTheTurn()
	{
		var game = Play.Board(singleMode: 0);
		// From cell 100 any roll overshoots, so the bean stays put and the turn passes.
		GlobalGameManager.playerCell = 100;
		Play.Commands("tap Dice", "wait 2.5");
		Assert.Equal(2, GlobalGameManager.round);
		Assert.Equal(100, GlobalGameManager.playerCell);
	}

	/// <summary>
	/// Each row gives the side that reaches 100, the win-plane text expected for it and the sound
	/// checkTarget prints. Fireworks show only when player 1 wins.
	/// </summary>
	[Theory]
	[InlineData("__player_1", "j¼M Â²I– Â±Ãi", "sound winGame")]
	[InlineData("__AI", "j¼Lº nIÄ Iµ{ IM uºI{", "sound loseGame")]
	public void ReachingExactly100EndsTheGame(string gamer, string text, string sound)
	{
		var game = Play.Board(singleMode: 1);
		if (gamer == "__AI") GlobalGameManager.AICell = 100;
		else GlobalGameManager.playerCell = 100;
		Assert.Contains(sound, Play.Printed(() => game.checkTarget(gamer)));
		Play.Commands("wait 3");
		Assert.True(GlobalGameManager.gameIsCompleted);
		Assert.Equal(text, Play.Find("winPlaneText").GetComponent<TextMesh>().text);
		Assert.Equal(0f, Play.Find("winPlane").transform.position.x);
		Assert.Equal(gamer == "__player_1", Engine.objects.Any(o => o.name.StartsWith("fireworks") && o.active));
	}
}
