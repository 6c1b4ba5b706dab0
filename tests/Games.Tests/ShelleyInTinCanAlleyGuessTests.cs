/*
 * Checks the three-card guess stage: a normal card lets the player choose again, the SWAT card
 * advances by shuffle play about three seconds later, and the zombie card returns to the can game.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShelleyInTinCanAlleyGuessTests
{
	/// <summary>The card that hides the figure, found through the objects in the scene.</summary>
	private static string CardWith(string figure)
	{
		// Single throws unless exactly one of cards 0 to 2 holds a child named after the figure
		// plus (Clone), so the tap names the card that hides it.
		return Enumerable.Range(0, 3).Select(i => "Shelley In Tin Can Alley Guess Card " + i).Single(c => GameObject.Find(c).transform.Find(figure + "(Clone)") != null);
	}

	[Fact]
	public void NormalCardLetsChooseAgainAndSwatAdvancesByShufflePlay()
	{
		Play.Run("scene_shelleyintincanalleyguess", "wait 0.5");
		Assert.Contains("Card Norm. Choose Again.", Session.Do("tap " + CardWith("Vincent@t-pose_3")));
		Assert.Contains("Card SWAT. Advance...", Session.Do("tap " + CardWith("Swat@t-pose_2")));
		Assert.Empty(Play.Loads(Session.Do("wait 2.9")));
		string Next = Play.Loads(Session.Do("wait 0.2")).Single();
		Assert.DoesNotContain(Next, new[] { "scene_evretra", "scene_shelleyintincanalleyguess", "" });
	}

	[Fact]
	public void ZombieCardReturnsToTheCanGame()
	{
		Play.Run("scene_shelleyintincanalleyguess", "wait 0.5");
		Assert.Contains("Card Zombie. Try playing again...", Session.Do("tap " + CardWith("Zombie@walking_2")));
		Assert.Equal("scene_shelleyintincanalley", Play.Loads(Session.Do("wait 3.1")).Single());
	}
}
