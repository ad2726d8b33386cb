// Starts the game and plays it from commands typed one a line; the end of input quits too.
using System;

var scene = new Scene();
scene.Start();
Console.WriteLine(Scene.Usage);
Console.WriteLine(scene.Screen());
while (Console.ReadLine() is string line && scene.Run(line)) { }
