using UnityEngine;

namespace SuperBlur {
/// <summary>
/// This sets where the blur is rendered: Screen, UI, or only UI.
/// </summary>
public enum RenderMode
{
    Screen,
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
