using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the example as a player types into it.</summary>
public static class Play
{
	/// <summary>Starts the scene, runs the commands, and returns everything printed.</summary>
	public static string Run(string scene, params string[] commands)
	{
		Session.Start(scene);
		return Session.Output() + string.Concat(commands.Select(Session.Do));
	}
	/// <summary>The scenes loaded, in order, as the example printed them.</summary>
	public static string[] Loads(string printed)
	{
		return Regex.Matches(printed, "^load (\\S+)", RegexOptions.Multiline).Select(m => m.Groups[1].Value).ToArray();
	}
}
