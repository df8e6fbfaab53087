// Stands in for NGUI's UISprite: the sprite is a name only; plus the game's own tint value "red".
public class UISprite : UIWidget
{
	public string spriteName;
	// The game's addition: the red channel its shader tints with (0 greys the sprite out, 255 is normal).
	public float red = 255f;
}
