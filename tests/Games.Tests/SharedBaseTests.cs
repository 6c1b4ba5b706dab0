/*
 * Checks behaviour every game scene shares, with the hockey scene as the example: the ready
 * message, Escape and EXIT going to the main menu mid-round, shuffle play that draws each landing
 * game once before repeating, a stored setting that replays the same game, and the div item
 * container's save, load and text reading. Play.Run starts a scene and Play.Loads pulls the loaded
 * scene names out of what it printed.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SharedBaseTests
{
	/// <summary>
	/// Scenes that shuffle play must never draw.
	/// </summary>
	private static readonly string[] NotLanding = { "scene_evretra", "scene_iantheguardsubgame", "scene_shelleyintincanalleyguess", "scene_soulsearchstreetview", "scene_soulsearchwebcamview" };

	[Fact]
	public void ReadyMessageListsTheGameRequirements()
	{
		Assert.Contains("Requirements: []", Play.Run("scene_aircrafthockey"));
	}

	[Fact]
	public void ShufflePlayDrawsEveryLandingGameOnceBeforeRepeating()
	{
		// Escape to the main menu empties the queue, as the program does.
		Play.Run("scene_aircrafthockey", "key Escape");
		List<string> Drawn = new List<string>();
		for (int i = 0; i < 45; i++)
		{
			// The cheat ends the round so that EXIT goes to the next game rather than the main
			// menu; Loaded[0] is the hockey scene Run started, so Loaded[1] is the draw.
			string[] Loaded = Play.Loads(Play.Run("scene_aircrafthockey", "click PLAY", "cheat", "wait 0.1", "click EXIT", "wait 0.1"));
			Drawn.Add(Loaded[1]);
		}
		Assert.DoesNotContain(Drawn, s => NotLanding.Contains(s));
		// The catalogue has 44 landing games: the first 44 draws are all different.
		Assert.Equal(44, Drawn.Take(44).Distinct().Count());
		// With all 44 games drawn, the forty-fifth draw starts a fresh pass and so repeats an
		// earlier game.
		Assert.Contains(Drawn[44], Drawn.Take(44));
	}

	[Fact]
	public void StoredShuffleSettingOtherThanTrueReplaysTheSameGame()
	{
		Session.Start("scene_aircrafthockey");
		PlayerPrefs.SetString("randomplaylist", "false");
		// RESET reads the stored setting again.
		string Printed = Session.Do("click PLAY") + Session.Do("click RESET") + Session.Do("cheat") + Session.Do("click PLAY") + Session.Do("wait 0.1") + Session.Do("click EXIT") + Session.Do("wait 0.1");
		// Both loads are the hockey scene, so no other game is drawn.
		Assert.Equal(new[] { "scene_aircrafthockey", "scene_aircrafthockey" }, Play.Loads(Printed));
	}

	[Fact]
	public void EscapeAndExitBeforeTheEndGoToTheMainMenu()
	{
		Assert.Equal("scene_evretra", Play.Loads(Play.Run("scene_aircrafthockey", "key Escape", "wait 0.1"))[1]);
		Assert.Equal("scene_evretra", Play.Loads(Play.Run("scene_aircrafthockey", "click PLAY", "click EXIT", "wait 0.1"))[1]);
	}

	[Fact]
	public void DivItemsSaveLoadAndReadFromText()
	{
		string Path = System.IO.Path.GetTempFileName();
		EvreTra_GooglePlayAppDivContainer Saved = new EvreTra_GooglePlayAppDivContainer { EvreTra_GooglePlayAppDivs = new[] { new EvreTra_GooglePlayAppDiv { ItemProp = "name", Health = 3 } } };
		Saved.Save(Path);
		EvreTra_GooglePlayAppDiv Loaded = EvreTra_GooglePlayAppDivContainer.Load(Path).EvreTra_GooglePlayAppDivs.Single();
		File.Delete(Path);
		Assert.Equal("name", Loaded.ItemProp);
		Assert.Equal(3, Loaded.Health);
		// Only div elements carrying itemprop become entries: the paragraph and the outer div give
		// none.
		EvreTra_GooglePlayAppDivContainer Read = EvreTra_GooglePlayAppDivContainer.LoadFromText("<html><p>skipped</p><div><div itemprop=\"price\"/><div itemprop=\"rating\"/></div></html>");
		Assert.Equal(new[] { "price", "rating" }, Read.EvreTra_GooglePlayAppDivs.Select(d => d.ItemProp));
	}
}
