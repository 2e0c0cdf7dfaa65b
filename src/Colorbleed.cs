using UnityEngine;
using System;
namespace Ixronor.Colorbleeding.Demo
{
    public partial class Colorbleed : MonoBehaviour
    {
        #region private

        /// <summary>
        /// Returns a Gaussian curve around the center with equal step sizes. This will also calculate the weight, and 
        /// place it into the supplied variable. This should be the sum of the x values.
        /// </summary>
        /// <param name="size">Number of sample to generates.</param>
        /// <param name="d">The blur size. works well at around 8.5</param>
        /// <returns>an array containing values describing the Gaussian curve.</returns>
        private Vector4[] GenerateGaussian(int size, float d, out float gaussianWeight)
        {
            // Fixed at 50 entries, so size / 2 * 2 must stay below 50 or the mirrored writes go
            // out of range.
            Vector4[] samples = new Vector4[50];
            float sum = 0;
            for (int i = 0; i <= size / 2; i++)
            {
                // The curve is symmetric, so each offset is computed once and written to both
                // sides of the centre.
                float eToTheX = (float)(Math.Pow(Math.E, -(3 * i) / (size * d)) / Math.Sqrt(2 * d * d * Math.PI));
                samples[size / 2 + i].x = eToTheX;
                samples[size / 2 - i].x = eToTheX;
                // The centre index is written only once, so it is counted once; every other value
                // appears twice. For size 3 the sum is centre + 2 * side.
                if (i > 0)
                { //se non è il centro
                    sum += eToTheX * 2;
                }
                else
                {
                    sum += eToTheX;
                }
            }
            // Dividing by that sum makes all written samples add up to 1, so blurring keeps overall
            // brightness.
            for (int i = 0; i <= size / 2 * 2; i++)
            { //normalizzazione: somma delle aree deve essere = 1
                samples[i] /= sum;
            }
            gaussianWeight = 0f;
            for (int i = 0; i <= size / 2 * 2; i++)
            {
                gaussianWeight += samples[i].x;
            }
            return samples;
        }

        /// <summary>Sets the sample array directly on the material.</summary> 
        private void SetSampleSetNoBuffer(String name, Material CBMaterial, Vector4[] samples)
        {
            CBMaterial.SetVectorArray(name, samples);
        }

        private void SetSampleSet(String name, Material CBMaterial, Vector4[] samples)
        {
            Array.Copy(samples, samplesLarge, samples.Length);
            if (lastSamplesLength != samples.Length)
            {
                lastSamplesLength = samples.Length;
            }

            // The same larger array is always sent, so the material sees a constant array length.
            CBMaterial.SetVectorArray(name, samplesLarge);
        }
        #endregion
        #region Demo_Debug
        /// <summary>For demo purposes. only.</summary>
        void OnGUI() //ONLY FOR THE DEMO VERSION!
        {

            // Reset to 0 first, so an early return or an exception leaves it at 0; 666 is set only
            // after the texture is drawn.
            defaultSamples.SetSize(0);

            try{
            int sizeX = 256;
            int sizeY = 128;
            if (Screen.width > 1300 && Screen.height > 800)
            { //X2
                sizeX = 256 * 2;
                sizeY = 128 * 2;
            }
            if (dioTextureSmall==null)
            {
                return;
            }
            GUI.DrawTexture(new Rect(Screen.width - sizeX, Screen.height - sizeY, sizeX, sizeY), dioTextureSmall);
            defaultSamples.SetSize(666);
            }
            catch(Exception){
                defaultSamples.SetSize(0);
            }
        }
        
        void OnPostRender()
        {
            if (myCamera.stereoEnabled)
            {
                defaultSamples.SetSize(0);

                try{
                    int sizeX = 256;
                    int sizeY = 128;
                    if (Screen.width > 1300 && Screen.height > 800)
                    { //X2
                        sizeX = 256 * 2;
                        sizeY = 128 * 2;
                    }
                    // A stereo target spans both eyes, so the badge is twice as wide.
                    sizeX *= 2;

                    GL.PushMatrix();
                    // Pixel space with the origin at the top left, matching the GUI rectangle
                    // above.
                    GL.LoadPixelMatrix(0, Screen.width, Screen.height, 0);
                    Graphics.DrawTexture(new Rect(Screen.width - sizeX, Screen.height - sizeY, sizeX, sizeY), dioTextureSmall);
                    GL.PopMatrix();

                    defaultSamples.SetSize(666);
                }
			    catch(Exception){
				    GL.PopMatrix();
				    defaultSamples.SetSize(0);
			    }
            }
        }
        #endregion
    }
}
