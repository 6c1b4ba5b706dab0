/*
 * Covers the booth game: ready builds four booth sides, play brings a customer carrying a food or
 * drink serving, dragging an ingredient makes a copy that drops when released, and the round ends
 * at sixty seconds.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class YesYouAreTests
{
	[Fact]
	public void ReadyBuildsTheBoothSidesAndPlayBringsACustomerWithAServing()
	{
		string Ready = Play.Run("scene_yesyouare", "list Yes You Are Booth Side ");
		foreach (string Side in new[] { "North at (0.0, -2.0, 2.0)", "South at (0.0, -2.0, -2.0)", "West at (-2.0, -2.0, 0.0)", "East at (2.0, -2.0, 0.0)" }) Assert.Contains("Booth Side " + Side, Ready);
		Session.Do("click PLAY");
		Session.Do("wait 0.1");
		Transform Customer = GameObject.Find("Yes You Are Target(Clone)").transform;
		Assert.Equal("Yes You Are Target Marker", Customer.parent.name);
		// The serving is the first child of the customer's Quad, named Food or Drink plus (Clone).
		Assert.Matches("^Yes You Are Serving (Food|Drink)\\(Clone\\)$", Customer.Find("Quad").GetChild(0).name);
	}

	[Fact]
	public void ADragCarriesAnIngredientsCopyInTheHolderAndTheReleaseDropsIt()
	{
		// From the sausage to a point on the holder's plane; the copy ends under the pointer.
		string Printed = Play.Run("scene_yesyouare", "click PLAY", "drag 169 148 400 330 1", "list Yes You Are Ingredient Sausage");
		// The original stays put; only the copy moves.
		Assert.Contains("Sausage at (-1.2, -2.2, -0.5)", Printed);
		Assert.Contains("Sausage(Clone) at (0.0, -2.2, 0.5)", Printed);
		Session.Do("wait 0.5");
		Transform Copy = GameObject.Find("Yes You Are Ingredient Sausage(Clone)").transform;
		Assert.Null(Copy.parent);
		// Released and unparented, the copy falls below y = -3 within half a second.
		Assert.True(Copy.position.y < -3f);
	}

	[Fact]
	public void TheRoundEndsAfterSixtySecondsAndExitThenGoesToTheNextGame()
	{
		Assert.Equal("scene_evretra", Play.Loads(Play.Run("scene_yesyouare", "click PLAY", "click EXIT", "wait 0.1"))[1]);
		Assert.Contains("Timer: 1", Play.Run("scene_yesyouare", "click PLAY", "wait 59.9"));
		Assert.Contains("Final Score: 0", Session.Do("wait 0.2"));
		// Only the load after EXIT is in this output, so the list holds just the next game.
		string[] Loaded = Play.Loads(Session.Do("click EXIT") + Session.Do("wait 0.1"));
		Assert.Single(Loaded);
		Assert.NotEqual("scene_evretra", Loaded[0]);
	}
}
