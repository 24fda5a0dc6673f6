using UnityEngine;

namespace Host {

	/// <summary>
	/// The "Menu" scene: the level loader, which creates the managers from their prefabs and opens the menus.
	/// </summary>
	public static class MenuScene {

		public static void Build () {
			Scenes.Loader(GameState.MainMenu, 0, "Menu");
		}
	}
}
