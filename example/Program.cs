// The start: loads Title and plays the game from commands on standard input, one a line,
// until the game quits or the input ends.
using System;
using UnityEngine;

Console.WriteLine(Player.Commands);
Scenes.Start();
var player = new Player(Console.Out);
player.Show();
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
    player.Do(line);
