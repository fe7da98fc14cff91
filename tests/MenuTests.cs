/*
 * Exercises the more-games scene and the ways back to the title. Each game tile opens its own page
 * at most once a second and pulses in size, and the back button or the escape key loads the start
 * level.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MenuTests
{
	const string Page = "open http://www.games-studio.example/index.php?pid=";

	[Fact]
	public void MoreGamesOpensEachPageOncePerSecond()
	{
		Play.Commands("load moregames", "wait 0.1");
		// Two taps in the same instant print only game_1's page. Carriage returns are stripped so
		// the match holds on either line ending, and each later tap comes a second after the last.
		Assert.Equal(Page + "15\n", Play.Commands("tap game_1", "tap game_2").Replace("\r", ""));
		Assert.Contains(Page + "18", Play.Commands("wait 1", "tap game_2"));
		Assert.Contains(Page + "13", Play.Commands("wait 1", "tap game_3"));
		Assert.Contains(Page + "12", Play.Commands("wait 1", "tap game_4"));

		var scales = new List<float>();
		// Over 80 frames of about a sixtieth of a second, game_1's scale reaches 1 and later 0.8,
		// so it pulses between the two.
		for (var frame = 0; frame < 80; frame++)
		{
			Play.Commands("wait 0.0167");
			scales.Add(Play.Find("game_1").transform.localScale.x);
		}
		Assert.Contains(1f, scales);
		Assert.Contains(0.8f, scales.GetRange(scales.IndexOf(1f), 80 - scales.IndexOf(1f)));
	}

	[Fact]
	public void BackButtonOrEscapeGoesToTheTitle()
	{
		Play.Commands("load moregames", "wait 0.1");
		// A game tile loads no level, and neither does the dice on the board.
		Assert.DoesNotContain("level", Play.Commands("tap game_1"));
		Assert.Contains("level start", Play.Commands("tap backButton"));
		Play.Board(singleMode: 1);
		Assert.DoesNotContain("level", Play.Commands("tap Dice"));
		Assert.Contains("level start", Play.Commands("key escape"));
	}
}
