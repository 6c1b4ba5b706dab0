/*
 * Checks the guard game end to end: the ready screen and camera fit, the player clone and gate
 * letters that PLAY creates, turning, shooting, collecting letters, the hand-off to the news
 * subgame, and the exits.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class IanTheGuardTests
{
	/// <summary>
	/// One "key" step per degree, each holding the key for a single frame.
	/// </summary>
	private static string[] Turn(string key, int degrees) { return Enumerable.Repeat("key " + key, degrees).ToArray(); }

	/// <summary>
	/// The expected z is the distance at which a 60-degree vertical view spans a 9-unit-wide strip:
	/// 9 / 800 × 480 = 5.4 units high, over 2 × tan 30° ≈ 1.155, gives about 4.68, with the camera
	/// on the negative side.
	/// </summary>
	[Fact]
	public void ReadyMessageListsNetworkAndTheCameraFitsTheScreen()
	{
		Assert.Contains("Requirements: [\"Network\"]", Play.Run("scene_iantheguard"));
		// A strip 9 units wide fills the 800 x 480 screen.
		Assert.Equal(-(9f / 800f * 480f) / (2f * Mathf.Tan(30f * Mathf.Deg2Rad)), GameObject.Find("Ian The Guard Camera").transform.position.z, 4);
	}

	[Fact]
	public void PlayMakesThePlayerCloneAndTheLettersFromTheGates()
	{
		string Printed = Play.Run("scene_iantheguard", "click PLAY", "wait 0.1", "list Ian The Guard Player(Clone)", "list New Text");
		Assert.Contains("Ian The Guard Player(Clone) at", Printed);
		foreach (string Letter in new[] { "N", "S", "W", "E" }) Assert.Contains("text=" + Letter, Printed);
	}

	[Fact]
	public void ArrowKeysTurnTheCamera()
	{
		Play.Run("scene_iantheguard", new[] { "click PLAY" }.Concat(Turn("LeftArrow", 3)).Concat(Turn("RightArrow", 1)).ToArray());
		// Three left and one right leave the yaw two degrees below zero, which eulerAngles reports
		// as 358.
		Assert.Equal(358f, GameObject.Find("Ian The Guard Camera").transform.eulerAngles.y, 2);
	}

	[Fact]
	public void TapOnThePlayerFiresABulletThatLastsUntilTheNextShot()
	{
		Play.Run("scene_iantheguard", "click PLAY", "tap Ian The Guard Player(Clone)");
		Assert.NotNull(GameObject.Find("Ian The Guard Bullet(Clone)"));
		// By 2.5 s the first bullet is gone, and the next tap makes a new one.
		Session.Do("wait 2.5");
		Assert.Null(GameObject.Find("Ian The Guard Bullet(Clone)"));
		Session.Do("tap Ian The Guard Player(Clone)");
		Assert.NotNull(GameObject.Find("Ian The Guard Bullet(Clone)"));
	}

	[Fact]
	public void BulletHittingTheNorthTargetCollectsItsLetter()
	{
		// Facing the north gate, 20 degrees round; its letter comes near as the shot flies.
		string Printed = Play.Run("scene_iantheguard", new[] { "click PLAY" }.Concat(Turn("RightArrow", 20)).Concat(new[] { "wait 0.5", "tap Ian The Guard Player(Clone)", "wait 0.2" }).ToArray());
		Assert.Contains("Collection:  N _ _ _", Printed);
		// The hit also sets the north target's explosion emitter emitting.
		Assert.True(GameObject.Find("Ian The Guard Target North").transform.Find("Small explosion").GetComponent<ParticleEmitter>().emit);
	}

	[Fact]
	public void FullCollectionShowsNewsbreakAndLoadsTheSubgameThreeSecondsLater()
	{
		string Printed = Play.Run("scene_iantheguard", "click PLAY", "cheat", "wait 0.1");
		Assert.Contains("Collection:  N E W S\n    NEWSBREAK...", Printed);
		// After 2.9 s the start load is still the only one; the subgame load comes in the next 0.2
		// s, about three seconds after the collection.
		Assert.Single(Play.Loads(Printed + Session.Do("wait 2.8")));
		Assert.Equal("scene_iantheguardsubgame", Play.Loads(Session.Do("wait 0.2")).Single());
	}

	[Fact]
	public void EscapeAndExitGoToTheMainMenuAndResetReturnsToReady()
	{
		Assert.Equal("scene_evretra", Play.Loads(Play.Run("scene_iantheguard", "key Escape", "wait 0.1"))[1]);
		Assert.Equal("scene_evretra", Play.Loads(Play.Run("scene_iantheguard", "click PLAY", "click EXIT", "wait 0.1"))[1]);
		Play.Run("scene_iantheguard", "click PLAY");
		Assert.Contains("Tap PLAY to start.", Session.Do("click RESET"));
		Assert.Null(GameObject.Find("Ian The Guard Player(Clone)"));
	}
}
