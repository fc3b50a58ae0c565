// Stand-in for 2D Toolkit (tk2d): sprites, text meshes and sprite animators, shown as console lines.
using System;
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public string spriteName;

    public void SetSprite(string name)
    {
        spriteName = name;
        Console.WriteLine(gameObject.name + " sprite " + name);
    }
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text;
    string shown;

    // Shows the text when it differs from the one shown.
    public void Commit()
    {
        if (text != shown)
            Console.WriteLine(gameObject.name + ": " + text);
        shown = text;
    }
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public void Play(string clip) { }
}
