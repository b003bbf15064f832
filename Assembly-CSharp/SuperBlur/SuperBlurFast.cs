/*
 * Makes the camera render straight into a downsampled temporary texture. OnPreCull sets that
 * texture as the camera target, and OnPostRender clears the target, blurs according to renderMode,
 * and releases the texture. The two callbacks must run as a pair each frame, because the texture
 * is acquired in one and released in the other.
 */
using UnityEngine;

namespace SuperBlur
{
    [RequireComponent(typeof(Camera))]
    [AddComponentMenu("Effects/Super Blur Fast", -1)]
    public class SuperBlurFast : SuperBlurBase
    {
        private Camera m_Camera;

        private RenderTexture rt;

        void OnEnable()
        {
            m_Camera = GetComponent<Camera>();
        }

        void OnPreCull()
        {
            if (blurMaterial == null || UIMaterial == null)
            {
                return;
            }

            int width = Screen.width >> downsample;
            int height = Screen.height >> downsample;
            rt = RenderTexture.GetTemporary(width, height, 24, RenderTextureFormat.Default);
            m_Camera.targetTexture = rt;
        }

        void OnPostRender()
        {
            if (blurMaterial == null || UIMaterial == null)
            {
                return;
            }

            // The target is cleared first so that the blit to a null destination in UI mode goes
            // to the screen.
            m_Camera.targetTexture = null;

            if (renderMode == RenderMode.Fullscreen)
            {
                Blur(rt, null);
            }
            else if (renderMode == RenderMode.UI)
            {
                Blur(rt, rt);
                UIMaterial.SetTexture(Uniforms._BackgroundTexture, rt);
                Graphics.Blit(rt, null, blurMaterial, 0);
            }
            else if (renderMode == RenderMode.OnlyUI)
            {
                Blur(rt, rt);
                UIMaterial.SetTexture(Uniforms._BackgroundTexture, rt);
            }

            RenderTexture.ReleaseTemporary(rt);
        }
    }
}
