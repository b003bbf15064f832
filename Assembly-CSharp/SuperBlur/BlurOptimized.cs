using UnityEngine;

namespace SuperBlur {
/// <summary>
/// This sets where the blur is rendered: Fullscreen, UI, or only UI.
/// </summary>
public enum RenderMode
{
    Fullscreen,
    UI,
    OnlyUI,
}

public enum BlurKernelSize
{
   
    Small,
    Medium,
    Big,
}
}
