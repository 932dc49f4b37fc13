using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the start as a user does, in a fresh engine and a fresh data folder: Boot, then typed commands.
/// </summary>
public abstract class Session
{
	protected const string Normal = "tap Start; wait 0.5; tap Normal";
	protected readonly string data = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());
	protected readonly string booted;
	readonly StringWriter output = new StringWriter();

	protected Session()
	{
		Console.SetOut(output);
		booted = Restart();
	}

	// A new run of the program over the same data folder.
	protected string Restart()
	{
		Engine.Reset();
		Application.persistentDataPath = data;
		PlayerStatus.PlayerNum = 0;
		PlayerStatus.bestScore = new int[2];
		return Printed(Program.Boot);
	}

	// Runs the commands, separated by ';', and returns what they printed.
	protected string Run(string commands)
	{
		return Printed(() =>
		{
			foreach(string line in commands.Split(';'))
			{
				Program.Command(line.Trim());
			}
		});
	}

	string Printed(Action action)
	{
		int from = output.GetStringBuilder().Length;
		action();
		return output.ToString().Substring(from);
	}

	protected static int Count(string output, string line)
	{
		return Regex.Matches(output, "^" + Regex.Escape(line) + "$", RegexOptions.Multiline).Count;
	}

	// The positions that show NAME printed, as "X Y".
	protected static string[] Positions(string output, string name)
	{
		return Regex.Matches(output, Regex.Escape(name) + " at (.+)").Select(m => m.Groups[1].Value).ToArray();
	}
}
