// The game's start: plays the build's scenes from standard input, one step a line (see Host.Play), and
// prints the state after each step. It ends at the end of the input, or when the game quits.
using System;
using UnityEngine;

Host.Register();
Application.quitting += () => Environment.Exit(0);
Host.Load(0);
Host.Report();
string line;
while ((line = Console.ReadLine()) != null) {
	try {
		Host.Play(line);
	} catch (Exception e) when (e is ArgumentException || e is FormatException) {
		Console.WriteLine("cannot read the step \"" + line + "\": " + e.Message);
	}
	Host.Report();
}
