/*
 * Drives the options scene and checks that its buttons store prefs, swap button textures and carry
 * over to the board. Options sets prefs by command, loads the scene and waits a tenth of a second.
 * Passing a line that sets no pref reopens the scene on whatever was saved before.
 */
using UnityEngine;
using Xunit;

public class OptionsTests
{
	/// <summary>
	/// Names the main texture on the object's material, which each button swaps to show its state.
	/// </summary>
	static string Texture(string name) => Play.Find(name).renderer.material.mainTexture.name;

	static void Options(string prefs = "pref soundEnabled 1")
	{
		Play.Commands(prefs, "load options", "wait 0.1");
	}

	[Fact]
	public void ChoicesMadeHereReachTheBoard()
	{
		Play.Commands("pref bgIndex 0", "pref manualMove 0", "pref singleMode 0");
		Options();
		// Two steps forward from board 0 reach board 2, and manual movement is chosen. The board
		// then shows board_2 with its heart icon, and the bean stays put after a roll.
		Play.Commands("tap BTN_next", "tap BTN_next", "tap BTN_movementManual", "load board", "wait 0.1");
		Assert.Equal("board_2", Texture("board"));
		Assert.True(Play.Find("heartIcon").active);
		var bean = Play.Find("__player_1").transform.position;
		Play.Commands("tap Dice", "wait 3");
		Assert.Equal(bean, Play.Find("__player_1").transform.position);
	}

	[Fact]
	public void SoundAndGraphicsToggleBothWays()
	{
		Play.Commands("pref gfxEnabled 1");
		Options();
		Assert.Equal(1f, AudioListener.volume);
		// With sound on, the sound button plays its tap sound and then mutes, so the graphics tap
		// that follows is silent. Both switches are saved as 0 and shown off.
		Assert.Contains("sound tapSfx", Play.Commands("tap BTN_sound"));
		Assert.Equal(0f, AudioListener.volume);
		Assert.DoesNotContain("sound tapSfx", Play.Commands("tap BTN_gfx"));
		Assert.Equal(0, PlayerPrefs.GetInt("soundEnabled"));
		Assert.Equal(0, PlayerPrefs.GetInt("gfxEnabled"));
		Assert.Equal("sound_off", Texture("BTN_sound"));
		Assert.Equal("gfx_off", Texture("BTN_gfx"));

		// Reopening on the saved prefs keeps the volume muted. Unmuting is silent, the graphics
		// tap is then heard, and both switches are saved and shown as on.
		Options("# the prefs as they are");
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal("sound_off", Texture("BTN_sound"));
		Assert.DoesNotContain("sound tapSfx", Play.Commands("tap BTN_sound"));
		Assert.Equal(1f, AudioListener.volume);
		Assert.Contains("sound tapSfx", Play.Commands("tap BTN_gfx"));
		Assert.Equal(1, PlayerPrefs.GetInt("soundEnabled"));
		Assert.Equal(1, PlayerPrefs.GetInt("gfxEnabled"));
		Assert.Equal("sound_on", Texture("BTN_sound"));
		Assert.Equal("gfx_on", Texture("BTN_gfx"));
	}

	[Fact]
	public void BoardChoiceCyclesBothWays()
	{
		Options("pref bgIndex 0");
		// The board index wraps both ways: next from 2 gives 0 and prev from 0 gives 2, and the
		// preview plane follows each step.
		foreach (var (button, board) in new[] { ("BTN_next", 1), ("BTN_next", 2), ("BTN_next", 0), ("BTN_prev", 2), ("BTN_prev", 1), ("BTN_prev", 0) })
		{
			Play.Commands("tap " + button);
			Assert.Equal(board, PlayerPrefs.GetInt("bgIndex"));
			Assert.Equal("board_" + board, Texture("bgPreviewPlane"));
		}
	}

	[Fact]
	public void MovementChoiceChecksOneBox()
	{
		// The two movement boxes act as one choice: checking either unchecks the other and stores
		// manualMove as 1 or 0.
		Options("pref manualMove 0");
		Assert.Equal("checked", Texture("BTN_movementAuto"));
		Play.Commands("tap BTN_movementManual");
		Assert.Equal(1, PlayerPrefs.GetInt("manualMove"));
		Assert.Equal(("checked", "unchecked"), (Texture("BTN_movementManual"), Texture("BTN_movementAuto")));
		Play.Commands("tap BTN_movementAuto");
		Assert.Equal(0, PlayerPrefs.GetInt("manualMove"));
		Assert.Equal(("unchecked", "checked"), (Texture("BTN_movementManual"), Texture("BTN_movementAuto")));
	}

	[Fact]
	public void OkGoesToTheMenuAfterItsSound()
	{
		Options();
		// The OK tap prints its sound but loads nothing within a tenth of a second. The menu level
		// follows within another 0.2 seconds and leaves no objects in the engine.
		var tapped = Play.Commands("tap OK_Btn", "wait 0.1");
		Assert.Contains("sound tapOkSfx", tapped);
		Assert.DoesNotContain("level", tapped);
		Assert.Contains("level _menu", Play.Commands("wait 0.2"));
		Assert.Empty(Engine.objects);
	}
}
