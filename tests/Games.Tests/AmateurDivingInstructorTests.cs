/*
 * Drives the diving game through the shared session: tilting moves the player, the cheat ends the
 * round, and where EXIT leads depends on whether the round has ended.
 */
using UnityEngine;
using Xunit;

public class AmateurDivingInstructorTests
{
	private static Transform Player() { return GameObject.Find("Amateur Diving Instructor Player").transform; }

	[Fact]
	public void TiltPushesThePlayerAndTheCheatEndsWithAVerdictWhileThePlayerShrinks()
	{
		Session.Start("scene_amateurdivinginstructor");
		Session.Do("click PLAY");
		// A sideways tilt held for half a second must carry the player past x = 1.
		Session.Do("tilt 1 0 0");
		Session.Do("wait 0.5");
		Assert.True(Player().position.x > 1f);
		Session.Do("cheat");
		Assert.Contains("\n    Tap Reset / Exit to continue", Session.Do("wait 0.5"));
		// The player shrinks while the ending verdict is on screen.
		Assert.True(Player().localScale.x < 0.9f);
		// RESET puts the player back at its scene place and size.
		Assert.Contains("Tilt device sideways", Session.Do("click RESET"));
		Assert.Equal(Vector3.one, Player().localScale);
		Assert.Equal(Vector3.zero, Player().position);
	}

	[Fact]
	public void ExitGoesToTheMainMenuBeforeTheEndAndOnByShufflePlayAfterIt()
	{
		Assert.Equal("scene_evretra", Play.Loads(Play.Run("scene_amateurdivinginstructor", "key Escape"))[1]);
		Assert.Equal("scene_evretra", Play.Loads(Play.Run("scene_amateurdivinginstructor", "click PLAY", "click EXIT"))[1]);
		// After the end, EXIT must lead to some scene other than the main menu.
		Assert.NotEqual("scene_evretra", Play.Loads(Play.Run("scene_amateurdivinginstructor", "click PLAY", "cheat", "wait 0.1", "click EXIT", "wait 0.1"))[1]);
	}
}
