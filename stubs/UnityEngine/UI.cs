// Stand-in for the Unity engine, not the engine: the UI Text, holding its string; draws nothing.
namespace UnityEngine.UI {

	public class Text : Behaviour {

		public string text = "";
	}
}
