using UnityEngine;

namespace SuperBlur
{
    /// <summary>
    /// Shared settings and the blur itself for SuperBlur and SuperBlurFast. Blur draws a horizontal
    /// and a vertical pass through blurMaterial, picked by the kernel size, at a radius set by
    /// interpolation.
    /// </summary>
    public class SuperBlurBase : MonoBehaviour
    {
        protected static class Uniforms
        {
            public static readonly int _Radius = Shader.PropertyToID("_Radius");
            public static readonly int _BackgroundTexture = Shader.PropertyToID("_SuperBlurTexture");
        }

        public RenderMode renderMode = RenderMode.Fullscreen;

        public BlurKernelSize kernelSize = BlurKernelSize.Small;

        /// <summary>
        /// 0 leaves the image sharp, 1 blurs at the full radius.
        /// </summary>
        public float interpolation = 1f;

        /// <summary>
        /// Each step halves the width and height of the blurred image.
        /// </summary>
        public int downsample = 1;

        public Material blurMaterial;

        public Material UIMaterial;

        protected void Blur(RenderTexture source, RenderTexture destination)
        {
            if (interpolation <= 0f)
            {
                Graphics.Blit(source, destination);
                return;
            }
            // Pass 0 is a plain copy; passes 1-2 are the small kernel, 3-4 the medium and 5-6 the big one.
            int pass = 1 + (int)kernelSize * 2;
            blurMaterial.SetFloat(Uniforms._Radius, interpolation);
            RenderTexture temp = RenderTexture.GetTemporary(source.width, source.height, 0, source.format);
            Graphics.Blit(source, temp, blurMaterial, pass);
            Graphics.Blit(temp, destination, blurMaterial, pass + 1);
            RenderTexture.ReleaseTemporary(temp);
        }
    }
}
