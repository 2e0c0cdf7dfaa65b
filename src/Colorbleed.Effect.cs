/*
 * Holds the blur settings and decides, frame by frame, whether the camera image passes through
 * CBMaterial. Start caches the camera, loads the badge texture, and writes the sample set and its
 * weight into CBMaterial, so CBMaterial must be assigned first. OnRenderImage uses the material
 * only while the SampleSize holds 666.
 */
using UnityEngine;
namespace Ixronor.Colorbleeding.Demo
{
    public partial class Colorbleed : MonoBehaviour
    {
        public Material CBMaterial;
        /// <summary>Number of samples: odd and below 50.</summary>
        public int samples = 9;
        public float blurSize = 8.5f;

        int lastSamplesLength;
        Vector4[] samplesLarge = new Vector4[50];
        SampleSize defaultSamples = new SampleSize();
        Texture dioTextureSmall;
        Camera myCamera;

        void Start()
        {
            myCamera = GetComponent<Camera>();
            dioTextureSmall = Resources.Load<Texture>("dioTextureSmall");
            float gaussianWeight;
            SetSampleSet("_Samples", CBMaterial, GenerateGaussian(samples, blurSize, out gaussianWeight));
            CBMaterial.SetFloat("_GaussianWeight", gaussianWeight);
        }

        void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
            // Size starts at 0, so every frame is copied unchanged until SetSize(666) runs. The
            // test expects the switch to happen once the badge has been drawn.
            if (defaultSamples.Size == 666)
            {
                Graphics.Blit(source, destination, CBMaterial);
            }
            else
            {
                Graphics.Blit(source, destination);
            }
        }
    }

    /// <summary>The size set by the demo badge; the effect runs only at 666.</summary>
    public class SampleSize
    {
        public int Size;

        public void SetSize(int size)
        {
            Size = size;
        }
    }
}
