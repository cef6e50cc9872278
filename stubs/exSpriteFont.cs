// Stand-in for the text sprite of the outside 2D toolkit that draws the game's score and menu text.
public class exSpriteFont : UnityEngine.MonoBehaviour
{
	public string text;
}
