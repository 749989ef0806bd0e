// The start: builds the scene and plays it from typed commands on standard input, one a line, each
// followed by a few seconds of game time and a print of the screen. Application.Quit or the end of
// input ends it. The player's log goes to standard error.
using System;
using UnityEngine;

GameScene scene = new GameScene();
PlayerLoop.Run(GameScene.SettleSeconds);
Console.WriteLine(GameScene.Commands);
Console.WriteLine(scene.Screen());
string command;
while (!Application.quitRequested && (command = Console.ReadLine()) != null)
{
    if (Console.IsInputRedirected)
    {
        Console.WriteLine("> " + command);
    }
    string answer = scene.Run(command);
    if (answer.Length > 0)
    {
        Console.WriteLine(answer);
    }
    Console.WriteLine(scene.Screen());
}
if (Application.quitRequested)
{
    Console.WriteLine("The game has quit.");
}
