// The game's first scene holds an object with Initalizer. This does the engine's part for it: the
// object is made, one frame runs, and the scene Initalizer loaded is printed.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

new GameObject("Initalizer").AddComponent<Initalizer>();
Engine.Frame(Engine.Step);
Console.WriteLine(SceneManager.GetActiveScene().name);
