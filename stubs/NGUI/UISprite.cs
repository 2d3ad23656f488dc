// Stand-in for NGUI's UISprite: keeps the sprite's name.
public class UISprite : UIWidget
{
    public string spriteName = "";
}
