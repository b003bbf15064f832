/*
 * Blurs the camera image as an image effect. Each frame it copies the source into a downsampled
 * temporary texture and blurs it. Depending on renderMode, it then writes the result to the
 * destination or hands it to the UI material as a background texture.
 */
using UnityEngine;

namespace SuperBlur
{
    [RequireComponent(typeof(Camera))]
    [AddComponentMenu("Effects/Super Blur", -1)]
    public class SuperBlur : SuperBlurBase
    {
        void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
            if(blurMaterial == null || UIMaterial == null)
            {
                return;
            }

            // Each shift step halves the size, so a 1920-wide source with downsample 2 gives 480.
            int width = source.width >> downsample;
            int height = source.height >> downsample;
            RenderTexture buffer = RenderTexture.GetTemporary(width, height, 0, source.format);
            Graphics.Blit(source, buffer);

            if (renderMode == RenderMode.Fullscreen)
            {
                Blur(buffer, destination);
            }
            else if (renderMode == RenderMode.UI)
            {
                Blur(buffer, buffer);
                UIMaterial.SetTexture(Uniforms._BackgroundTexture, buffer);
                Graphics.Blit(source, destination);
            }
            else if (renderMode == RenderMode.OnlyUI)
            {
                Blur(buffer, buffer);
                UIMaterial.SetTexture(Uniforms._BackgroundTexture, buffer);
            }

            RenderTexture.ReleaseTemporary(buffer);
        }
    }
}
