/*
 * Plays the can game by tapping screen points: knocking all six cans of the pyramid is a strike
 * that loads the guess stage, and any can left standing, from a miss or one can short, reloads
 * this game; Escape, EXIT and RESET are checked too.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShelleyInTinCanAlleyTests
{
	private const string G = "Shelley In Tin Can Alley";

	[Fact]
	public void KnockingEveryCanIsAStrikeThatLoadsTheGuessStage()
	{
		Session.Start("scene_shelleyintincanalley");
		Session.Do("click PLAY");
		Session.Do("wait 1");
		// The 3-2-1 pyramid stands still on the platform at z = 2.
		string[] Cans = Object.FindObjectsOfType<GameObject>().Where(o => o.name == G + " Target(Clone)").Select(o => o.transform.position).Select(p => string.Format("{0:F2} {1:F1} {2:F2}", p.x, p.y, p.z)).OrderBy(s => s).ToArray();
		Assert.Equal(new[] { "0.00 -0.6 2.00", "0.05 -0.4 2.00", "0.10 -0.2 2.00", "0.10 -0.6 2.00", "0.15 -0.4 2.00", "0.20 -0.6 2.00" }, Cans);
		// One ball at each can, top row first.
		foreach (string Can in new[] { "400 320", "380 240", "420 240", "360 160", "400 160", "440 160" }) { Session.Do("tap " + Can); Session.Do("wait 0.2"); }
		Assert.Contains("Strike!", Session.Do("wait 1.6"));
		Assert.Equal("scene_shelleyintincanalleyguess", Play.Loads(Session.Do("wait 0.5")).Single());
	}

	[Theory]
	// A ball that misses every can, and balls at every can but the bottom right one.
	[InlineData("700 400")]
	[InlineData("400 320", "380 240", "420 240", "360 160", "400 160")]
	public void ARoundWithACanLeftStandingIsNoStrikeAndReloadsTheGame(params string[] taps)
	{
		string Printed = Play.Run("scene_shelleyintincanalley", "click PLAY", "wait 0.5") + string.Concat(taps.Select(t => Session.Do("tap " + t) + Session.Do("wait 0.2")));
		Printed += Session.Do("wait 1.6");
		Assert.Contains("No Strike.", Printed);
		// The first load is the scene Run started and the second is the reload after No Strike.
		Assert.Equal(new[] { "scene_shelleyintincanalley", "scene_shelleyintincanalley" }, Play.Loads(Printed + Session.Do("wait 0.5")));
	}

	[Fact]
	public void EscapeAndExitGoToTheMainMenuAndResetReturnsToReady()
	{
		Assert.Equal("scene_evretra", Play.Loads(Play.Run("scene_shelleyintincanalley", "key Escape"))[1]);
		Assert.Equal("scene_evretra", Play.Loads(Play.Run("scene_shelleyintincanalley", "click PLAY", "click EXIT"))[1]);
		Play.Run("scene_shelleyintincanalley", "click PLAY", "wait 0.5");
		Assert.Contains("Tap PLAY to start.", Session.Do("click RESET"));
		// RESET clears the cans.
		Assert.Empty(Object.FindObjectsOfType<GameObject>().Where(o => o.name == G + " Target(Clone)"));
	}
}
