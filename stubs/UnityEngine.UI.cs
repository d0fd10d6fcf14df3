// A plain stand-in for Unity's UI: the members of Text and Button that the game's scripts call.
namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
	}

	public class Button : Component {
		public bool interactable = true;
	}
}
