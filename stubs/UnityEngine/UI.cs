// Stand-in for the game engine's UI and scene modules, which these machines do not have: no part of
// the game, only the members that the game's scripts and the player call.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	public class Toggle : Behaviour
	{
		public bool isOn;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>
		/// Takes effect at the end of the frame, as the engine's does: code after it still runs on
		/// the old scene.
		/// </summary>
		public static void LoadScene(int sceneBuildIndex)
		{
			PlayerLoop.pendingScene = sceneBuildIndex;
		}
	}
}
