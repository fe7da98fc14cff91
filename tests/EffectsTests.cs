/*
 * Checks the board's visual extras: the graphics pref showing the octopus, fish and bubble splash,
 * decorations that move over time, the star prize and fireworks appearing and going away, and the
 * camera rig following device tilt. Each test loads the board with Play.Board, then steps time
 * with "wait" commands before reading transforms, material colours and which objects exist.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EffectsTests
{
	/// <summary>
	/// Rows cover graphics on and off. The bubble splash spawned by a board tap shows only with
	/// graphics on, and in both cases it is gone 1.6 seconds later.
	/// </summary>
	[Theory]
	[InlineData(1)]
	[InlineData(0)]
	public void GraphicsSwitchShowsTheDecorationsAndBubbles(int gfxEnabled)
	{
		Play.Board(singleMode: 1, gfxEnabled: gfxEnabled);
		Assert.Equal(gfxEnabled == 1, Play.Find("octopus").active);
		Assert.Equal(gfxEnabled == 1, Play.Find("fish").active);
		Play.Commands("tap board");
		Assert.Equal(gfxEnabled == 1, Play.Exists("bubbleSplash(Clone)"));
		Assert.Equal(new Vector3(0.15f, 1, 1.25f), Play.Find("slideTrail").transform.position);
		Play.Commands("wait 1.6");
		Assert.False(Play.Exists("bubbleSplash(Clone)"));
	}

	[Fact]
	public void BoardDecorationsMove()
	{
		Play.Board(singleMode: 1, gfxEnabled: 1);
		// The star's rotation and the circle's red channel must both change within two seconds.
		// The octopus and fish must move, and two seconds later the fish is gone, "Got Ya" is
		// printed and the octopus sits near z -1.9.
		var star = Play.Find("star_1").transform.rotation;
		var circle = Play.Find("GUI_Circle").renderer.material.color.r;
		Play.Commands("wait 2");
		Assert.NotEqual(star, Play.Find("star_1").transform.rotation);
		Assert.NotEqual(circle, Play.Find("GUI_Circle").renderer.material.color.r);
		Assert.InRange(Play.Find("octopus").transform.position.z, 0.3f, 0.5f);
		var turned = Play.Find("fish").transform.rotation;
		Assert.True(turned.y < -0.1f);
		Assert.Contains("Got Ya", Play.Commands("wait 2"));
		Assert.False(Play.Exists("fish"));
		Assert.InRange(Play.Find("octopus").transform.position.z, -2f, -1.8f);
	}

	[Fact]
	public void StarPrizeAndFireworksPlayOutAndGo()
	{
		var game = Play.Board(singleMode: 0, bgIndex: 1);
		GlobalGameManager.playerCell = 82;
		game.checkTarget("__player_1");
		Play.Commands("wait 1.5");
		var prize = Play.Find("starPrize(Clone)");
		// At 1.5 seconds after the landing the prize stands at a set point at scale 3.3, and its
		// child text shows the static point value. By 2.8 seconds it has begun to fade, and by 3.3
		// seconds it is gone.
		Assert.Equal(new Vector3(0, 1, 1.3f), prize.transform.position);
		Assert.Equal(3.3f, prize.transform.localScale.x);
		Assert.Equal(starPrize.point.ToString(), prize.GetComponent<starPrize>().child3DText.GetComponent<TextMesh>().text);
		Play.Commands("wait 1.3");
		Assert.InRange(prize.renderer.material.color.a, 0f, 0.99f);
		Play.Commands("wait 0.5");
		Assert.False(Play.Exists("starPrize(Clone)"));

		// A win by player 1 lights five fireworks objects within 2.5 seconds, and five seconds
		// later none is still active.
		GlobalGameManager.playerCell = 100;
		game.checkTarget("__player_1");
		Play.Commands("wait 2.5");
		Assert.Equal(5, Engine.objects.Count(o => o.name.StartsWith("fireworks") && o.activeInHierarchy));
		Play.Commands("wait 5");
		Assert.DoesNotContain(Engine.objects, o => o.name.StartsWith("fireworks") && o.activeInHierarchy);
	}

	[Fact]
	public void CameraFollowsTheTilt()
	{
		Play.Board(singleMode: 1);
		// The camera hangs under camParent and camGrandParent. After the tilt command and one
		// 0.05-second wait, its local rotation matches when rounded to three places, and its world
		// position is (0.15, 10, 1.25).
		var camera = Play.Find("MainCamera").transform;
		Assert.Equal("camParent", camera.parent.gameObject.name);
		Assert.Equal("camGrandParent", camera.parent.parent.gameObject.name);
		Play.Commands("tilt 30 0 0", "wait 0.05");
		Assert.Equal(new[] { -0.5f, -0.866f, 0f, 0f }, new[] { camera.localRotation.x, camera.localRotation.y, camera.localRotation.z, camera.localRotation.w }.Select(v => (float)System.Math.Round(v, 3)));
		Assert.Equal(new Vector3(0.15f, 10, 1.25f), camera.position);
	}
}
