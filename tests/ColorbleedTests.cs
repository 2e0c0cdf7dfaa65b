/*
 * Checks Colorbleed's behaviour through console text. The constructor redirects Console to a
 * StringWriter, and Run drives Program.Main and returns everything written so far, in the stub's
 * blit and draw formats.
 */
using System;
using System.IO;
using Ixronor.Colorbleeding.Demo;
using Ixronor.Colorbleeding.Example;
using UnityEngine;
using Xunit;

namespace Ixronor.Colorbleeding.Tests
{
    public class ColorbleedTests
    {
        private readonly StringWriter output = new StringWriter();

        public ColorbleedTests()
        {
            Console.SetOut(output);
        }

        private String Run(params String[] args)
        {
            Program.Main(args);
            return output.ToString();
        }

        [Fact]
        public void EffectBlitsThroughTheKernelOnlyOnceTheBadgeIsDrawn()
        {
            // The 256 by 128 badge ends at the screen edges: 1024 - 256 = 768 and 768 - 128 = 640.
            String badge = "GUI draws dioTextureSmall at (x:768, y:640, width:256, height:128)\n";
            // Frame one copies without material, then draws the badge; frame two, coming after the
            // badge, blits through the material.
            Assert.Equal("Blit: copy without material\n" + badge + "Blit: through material Hidden/Colorbleed\n" + badge, Run());

            Colorbleed colorbleed = Program.Start();
            colorbleed.samples = 4;
            Program.Send(colorbleed, "Start");
            Vector4[] samples = colorbleed.CBMaterial.GetVectorArray("_Samples");
            float sum = 0;
            for (int i = 0; i < 5; i++)
            {
                // After Start is resent with 4 samples, the first five entries must mirror around
                // index 2 and sum to 1 within four decimals. Every later entry must be zero.
                Assert.Equal(samples[i].x, samples[4 - i].x);
                sum += samples[i].x;
            }
            Assert.Equal(1f, sum, 4);
            Assert.All(samples[5..], sample => Assert.Equal(0f, sample.x));
            Assert.Equal(1f, colorbleed.CBMaterial.GetFloat("_GaussianWeight"), 4);
        }

        [Fact]
        public void BadgeIsDoubledOnScreensOver1300x800()
        {
            // On 1920 by 1080 the badge doubles to 512 by 256: 1920 - 512 = 1408 and 1080 - 256 =
            // 824.
            Assert.Contains("GUI draws dioTextureSmall at (x:1408, y:824, width:512, height:256)", Run("1920", "1080"));
        }

        [Fact]
        public void StereoBadgeIsDrawnTwiceAsWide()
        {
            // Stereo doubles only the width, so x = 1024 - 512 = 512. The draw goes through
            // Graphics and comes before the first blit, which already uses the material.
            Assert.StartsWith("Graphics draws dioTextureSmall at (x:512, y:640, width:512, height:128)\n"
                + "Blit: through material", Run("1024", "768", "stereo"));
        }

        [Fact]
        public void WithoutTheBadgeTextureNothingIsDrawnAndTheEffectStaysOff()
        {
            // Without a camera, a material or a Start message, the badge texture is never loaded.
            Colorbleed colorbleed = new GameObject("Main Camera").AddComponent<Colorbleed>();
            Program.Send(colorbleed, "OnGUI");
            Program.Send(colorbleed, "OnRenderImage", new RenderTexture(), new RenderTexture());
            Assert.Equal("Blit: copy without material\n", output.ToString());
        }
    }
}
