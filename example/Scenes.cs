// The game's scenes by build index, as the Unity editor would save them. Each builder makes the
// game's own classes, sets their inspector fields and wires the buttons.
using UnityEngine;

public static partial class Scenes
{
	public const int Loader = 0, MainMenu = 1, LoadScreenA = 2, LevelA = 3, LoadScreenB = 4, LevelB = 5, Intro = 6, Tutorial = 7, Viewer = 8;

	public static void Register()
	{
		Engine.RegisterScene(Loader, BuildLoader);
		Engine.RegisterScene(MainMenu, BuildMainMenu);
		Engine.RegisterScene(LoadScreenA, () => BuildLoadScreen(LevelA));
		Engine.RegisterScene(LevelA, () => BuildLevel(false));
		Engine.RegisterScene(LoadScreenB, () => BuildLoadScreen(LevelB));
		Engine.RegisterScene(LevelB, () => BuildLevel(false));
		Engine.RegisterScene(Intro, BuildIntro);
		Engine.RegisterScene(Tutorial, () => BuildLevel(true));
		Engine.RegisterScene(Viewer, BuildViewer);
	}
}
