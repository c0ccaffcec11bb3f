// Stand-in for the NGUI widgets the scripts use: a label's text, colour and size, a sprite's name,
// and a button whose onClick is what the scene wires it to. Nothing is drawn; the host's look
// prints them.
using System;
using UnityEngine;

public class UILabel : Component
{
    public string text = "";
    public Color color = Color.white;
    public int fontSize = 30;
}

public class UISprite : Component
{
    public string spriteName;
}

public class UIButton : Component
{
    public Action onClick;
}
