using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MinePlantingTests
{
	[Fact]
	public void ATapPlantsOneTrapAndTheCreatureMeetingItEndsTheRound()
	{
		Session.Start("scene_mineplanting");
		Session.Do("click PLAY");
		string Planted = Session.Do("tap Mine Planting Platform") + Session.Do("tap Mine Planting Platform") + Session.Do("list Mine Planting");
		Assert.Single(Regex.Matches(Planted, "Plant\\(Clone\\) at"));
		Assert.Single(Regex.Matches(Planted, "Target\\(Clone\\) at"));
		// The creature rises under the trap at the centre: it explodes, and the trap goes with it.
		Assert.Contains("Tap RESET / EXIT to continue.", Session.Do("wait 2"));
		Assert.Null(GameObject.Find("Mine Planting Plant(Clone)"));
		Assert.Contains("Tap PLAY to start.", Session.Do("click RESET"));
	}

	[Fact]
	public void TheCreatureFallingOffThePlatformEndsTheRound()
	{
		// With the cheat the creature walks straight ahead, off the platform, past a trap planted at a corner.
		string Printed = Play.Run("scene_mineplanting", "click PLAY", "cheat", "tap 352 220", "wait 2");
		Assert.DoesNotContain("Tap RESET", Printed);
		Assert.Contains("Tap RESET / EXIT to continue.", Session.Do("wait 1"));
		Assert.NotNull(GameObject.Find("Mine Planting Plant(Clone)"));
		// Without the cheat it walks ahead from the centre on a random facing, here towards a corner, and falls off a wider platform too.
		Random.InitState(29);
		Session.Start("scene_mineplanting");
		GameObject.Find("Mine Planting Platform").transform.localScale = new Vector3(1.6f, 0.2f, 1.6f);
		Assert.Contains("Tap RESET / EXIT to continue.", Session.Do("click PLAY") + Session.Do("tap 360 230") + Session.Do("wait 10"));
	}

	[Fact]
	public void ExitGoesToTheMainMenuUntilTheRoundHasEndedThenToTheNextGame()
	{
		Assert.Equal("scene_evretra", Play.Loads(Play.Run("scene_mineplanting", "click PLAY", "click EXIT", "wait 0.1"))[1]);
		Assert.Equal("scene_evretra", Play.Loads(Play.Run("scene_mineplanting", "key Escape", "wait 0.1"))[1]);
		string[] Loaded = Play.Loads(Play.Run("scene_mineplanting", "click PLAY", "tap Mine Planting Platform", "wait 2", "click EXIT", "wait 0.1"));
		Assert.Equal(2, Loaded.Length);
		Assert.NotEqual("scene_evretra", Loaded[1]);
	}
}
