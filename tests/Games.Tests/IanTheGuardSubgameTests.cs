/*
 * Plays the news subgame against the local news server, or with nothing listening, and checks the
 * headline, sound, picture and spin that a served feed brings, and that EXIT still works without
 * one.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

public class IanTheGuardSubgameTests
{
	private const string G = "Ian The Guard Subgame";

	/// <summary>Runs the action with WWW sent to a free local port, the news server on it when asked.</summary>
	private static void WithServer(bool up, Action play, string data = null)
	{
		// Binding port 0 lets the system pick a free port; the listener stops at once so the news
		// server, or nobody, can take it.
		TcpListener Probe = new TcpListener(IPAddress.Loopback, 0);
		Probe.Start();
		int Port = ((IPEndPoint)Probe.LocalEndpoint).Port;
		Probe.Stop();
		string Saved = Environment.GetEnvironmentVariable(WWW.BaseUrlVariable);
		// WWW sends every request to this base URL, so the game's fetches reach only this port.
		Environment.SetEnvironmentVariable(WWW.BaseUrlVariable, "http://127.0.0.1:" + Port);
		IDisposable Server = up ? NewsServer.Start(Port, data ?? NewsServer.DefaultDataDir) : null;
		try { play(); }
		finally
		{
			if (Server != null) Server.Dispose();
			// The saved value is put back even when the play throws, so later tests keep their own
			// routing.
			Environment.SetEnvironmentVariable(WWW.BaseUrlVariable, Saved);
		}
	}

	[Fact]
	public void ShowsSpeaksAndPicturesAHeadlineAndATapOnTheGlassSpinsTheImage()
	{
		WithServer(true, () =>
		{
			string Printed = Play.Run("scene_iantheguardsubgame", "wait 2");
			string Data = NewsServer.DefaultDataDir;
			// Each feed title is cut to at most 50 characters with "..." added, as the game
			// message should print it.
			string[] Shown = XDocument.Load(Path.Combine(Data, "news.rss")).Descendants("title").Select(t => t.Value.Substring(0, Math.Min(t.Value.Length, 50)) + "...").ToArray();
			Assert.Contains(Shown, s => Printed.EndsWith("Game Message: " + s + "\n"));
			AudioSource Audio = GameObject.Find(G + " Camera").GetComponent<AudioSource>();
			Assert.True(Audio.isPlaying && Audio.clip.length > 0f);
			GameObject Image = GameObject.Find(G + " Image");
			Assert.True(Image.renderer.enabled);
			Texture Picture = Image.renderer.material.mainTexture;
			// PNG stores width and height big-endian at bytes 16 and 20, so bytes 19 and 23 are
			// their low bytes; a 200 x 120 image has b[19] = 200 and b[23] = 120.
			Assert.Contains(Directory.GetFiles(Path.Combine(Data, "images")).Select(File.ReadAllBytes), b => b[19] == Picture.width && b[23] == Picture.height);
			Assert.DoesNotContain(G + " Man", Session.Do("list " + G));
			Assert.Contains(G + " Man", Session.Do("tap " + G + " Glass") + Session.Do("list " + G));
			Assert.NotEqual(Vector3.zero, Image.rigidbody.angularVelocity);
			Printed = Session.Do("click EXIT") + Session.Do("wait 0.1");
			Assert.Contains("Game Message: Loading...", Printed);
			Assert.Single(Play.Loads(Printed));
		});
	}

	[Fact]
	public void AFeedWithFewerEntriesThanItDrawsFromStillGivesAHeadline()
	{
		string Data = Directory.CreateTempSubdirectory().FullName;
		File.WriteAllText(Path.Combine(Data, "news.rss"), "<rss><channel><item><title>One headline</title></item></channel></rss>");
		Directory.CreateDirectory(Path.Combine(Data, "images"));
		File.Copy(Directory.GetFiles(Path.Combine(NewsServer.DefaultDataDir, "images"))[0], Path.Combine(Data, "images", "one.png"));
		UnityEngine.Random.InitState(1);
		// Seeding the draw keeps the pick the same on every run; a title shorter than 50
		// characters still gets "..." added.
		WithServer(true, () => Assert.Contains("Game Message: One headline...", Play.Run("scene_iantheguardsubgame", "wait 2")), Data);
		Directory.Delete(Data, true);
	}

	[Fact]
	public void WithTheServerDownTheSubgameStaysUpWithoutAHeadline()
	{
		WithServer(false, () =>
		{
			string Printed = Play.Run("scene_iantheguardsubgame", "wait 2", "click EXIT", "wait 0.1");
			// With nothing listening the request fails, so after two seconds the message line is
			// still empty.
			Assert.Contains("time 2.02  scene scene_iantheguardsubgame  buttons [EXIT]\n  " + G + " Game Message: \n", Printed);
			Assert.Equal(2, Play.Loads(Printed).Length);
		});
	}
}
