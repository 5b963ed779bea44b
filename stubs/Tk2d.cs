// Stand-in for the 2D Toolkit plug-in (tk2d), a renderer, which can't be had here. A sprite or text
// mesh comes with a Renderer and a 4-uv MeshFilter, as its RequireComponent does in Unity.
using System;
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public Color color { get; set; } = Color.white;
    public string CurrentSpriteName { get; private set; }

    internal override void Awake()
    {
        gameObject.AddComponent<Renderer>();
        gameObject.AddComponent<MeshFilter>();
    }

    public void SetSprite(string spriteName)
    {
        CurrentSpriteName = spriteName;
    }
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text { get; set; } = string.Empty;
    public Vector3 scale { get; set; } = new Vector3(1, 1, 1);

    internal override void Awake()
    {
        gameObject.AddComponent<Renderer>();
        gameObject.AddComponent<MeshFilter>();
    }
}

public class tk2dUIItem : MonoBehaviour
{
    public event Action OnClick;

    /// <summary>A tap on the item; a hidden item can't be tapped.</summary>
    public virtual void Click()
    {
        if (gameObject.activeSelf && OnClick != null)
            OnClick();
    }
}

public class tk2dUIToggleButton : tk2dUIItem
{
    public bool IsOn { get; set; }

    public override void Click()
    {
        if (gameObject.activeSelf)
            IsOn = !IsOn;
        base.Click();
    }
}
