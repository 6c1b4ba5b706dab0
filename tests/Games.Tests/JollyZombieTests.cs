/*
 * Runs the zombie race: jumping the obstacle wins, hitting it tips the player and loses, and
 * RESET, Escape and EXIT behave differently before and after the end.
 */
using UnityEngine;
using Xunit;

public class JollyZombieTests
{
	private static Transform Find(string name) { return GameObject.Find("Jolly Zombie " + name).transform; }

	[Fact]
	public void JumpingTheObstacleOutrunsTheOpponentToTheGoal()
	{
		Session.Start("scene_jollyzombie");
		Session.Do("click PLAY");
		Session.Do("wait 1");
		// The player, which RESET puts at z 5, must be past z 7 after one second.
		Assert.True(Find("Player").position.z > 7f && Find("Opponent").position.z > 2.5f);
		Session.Do("tap 400 240");
		Session.Do("wait 0.5");
		Assert.True(Find("Player").position.y > 1f);
		Assert.Contains("Won", Session.Do("wait 16"));
	}

	[Fact]
	public void RunningIntoTheObstacleTipsThePlayerOverAndTheOpponentCatchesIt()
	{
		Session.Start("scene_jollyzombie");
		Session.Do("click PLAY");
		while (Find("Player").eulerAngles == Vector3.zero && Time.time < 3f) Session.Do("wait 0.02");
		// eulerAngles report a negative pitch as 360 minus its size, so 270 to 300 means tipped 60
		// to 90 degrees.
		Assert.InRange(Find("Player").eulerAngles.x, 270f, 300f);
		// The player stalls while it rights itself; the opponent keeps coming.
		float Player = Find("Player").position.z, Opponent = Find("Opponent").position.z;
		Session.Do("wait 0.1");
		// Exact equality: the player does not move at all while it rights itself.
		Assert.Equal(Player, Find("Player").position.z);
		Assert.True(Find("Opponent").position.z > Opponent);
		Assert.Contains("Lost", Session.Do("wait 15"));
	}

	[Fact]
	public void ResetEscapeAndExitBeforeAndAfterTheEnd()
	{
		Session.Start("scene_jollyzombie");
		Session.Do("click PLAY");
		Session.Do("wait 1");
		Assert.Contains("Tap to jump over obstacle", Session.Do("click RESET"));
		Assert.Equal(5f, Find("Player").position.z);
		Assert.Equal("scene_evretra", Play.Loads(Play.Run("scene_jollyzombie", "key Escape"))[1]);
		Assert.Equal("scene_evretra", Play.Loads(Play.Run("scene_jollyzombie", "click PLAY", "click EXIT"))[1]);
		// After 17 s the race has ended, so EXIT goes somewhere other than the main menu.
		Assert.NotEqual("scene_evretra", Play.Loads(Play.Run("scene_jollyzombie", "click PLAY", "wait 17", "click EXIT", "wait 0.1"))[1]);
	}
}
