// The host program: does Unity's part for the game. It registers the scenes, loads the first
// (MainMenu, or the one named as the argument) and runs the frame loop from commands read on
// standard input, one a line, until the input ends or the game quits.
using System;
using UnityEngine;

Host.Start(args.Length > 0 ? args[0] : "MainMenu");
string line;
while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
    Host.Run(line);
