using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using ZendaLio.Phone.PictureEffects.ImgLib;
using ZendaLio.Phone.PictureEffects.ImgLib.Filters;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZendaLio.Tests
{
    public class PictureEffectsTests
    {
        /// <summary>
        /// The values are laid out row by row, and their count should be a multiple of width. For
        /// example, Gray(3, six values) gives a picture 3 wide and 2 high.
        /// </summary>
        internal static ProcessingBitmap Gray(int width, params byte[] values)
        {
            var picture = new ProcessingBitmap(width, values.Length / width);
            for (int i = 0; i < values.Length; i++)
                picture.Pixels[i] = new RGB(values[i], values[i], values[i]);
            return picture;
        }

        /// <summary>
        /// Gray pictures have equal R, G and B, so the red channel stands for the whole pixel.
        /// </summary>
        private static byte[] Reds(ProcessingBitmap picture)
        {
            return picture.Pixels.Select(p => p.R).ToArray();
        }

        public static IEnumerable<object[]> ColourFilters()
        {
            // Each row gives a filter and the R, G and B it should make from (200, 100, 50). For
            // Negative that is 255 - 200 = 55, and so on.
            yield return new object[] { new Negative(), 55, 155, 205 };
            yield return new object[] { new Contrast { contrast = { value = 50 } }, 255, 73, 0 };
            yield return new object[] { new Brightness { amount = { value = -60 } }, 140, 40, 0 };
            yield return new object[] { new BlackAndWhite(), 124, 124, 124 };
            yield return new object[] { new Sepia(), 164, 146, 114 };
            yield return new object[] { new BlackAndWhiteComposite(new BlackAndWhite(), new Contrast()) { Contrast = 50 }, 121, 121, 121 };
            yield return new object[] { new XRay(), 130, 130, 130 };
            yield return new object[] { new SepiaEffectComposite(), 164, 146, 114 };
            yield return new object[] { new BrightnessContrastEffectComposite(), 255, 188, 78 };
            yield return new object[] { new Posterize(), 224, 96, 32 };
            yield return new object[] { new Saturation { saturation = { value = 200 } }, 255, 75, 0 };
            yield return new object[] { new Lomo(), 229, 89, 19 };
        }

        [Theory]
        [MemberData(nameof(ColourFilters))]
        public void EachFilterGivesItsEffectOnAPixel(FilterBase filter, int r, int g, int b)
        {
            var picture = new ProcessingBitmap(1, 1);
            picture.Pixels[0] = new RGB(200, 100, 50);

            RGB pixel = filter.Apply(picture).Pixels[0];

            Assert.Equal(new[] { r, g, b }, new int[] { pixel.R, pixel.G, pixel.B });
        }

        [Fact]
        public void ContrastAtItsDefaultLeavesThePictureUnchanged()
        {
            Assert.Equal(new byte[] { 0, 90, 255 }, Reds(new Contrast().Apply(Gray(3, 0, 90, 255))));
        }

        [Fact]
        public void ConvolutionFiltersWorkOnTheNeighbourhood()
        {
            // Blur turns 40 into 4 everywhere because every 3x3 window holds the centre once, and
            // 40 / 9 rounds down to 4.
            ProcessingBitmap dot = Gray(3, 0, 0, 0, 0, 40, 0, 0, 0, 0);

            // Each filter gets its own copy so all of them start from the same dot. The last call
            // can take the original because nothing reads it afterwards.
            Assert.Equal(Enumerable.Repeat((byte)4, 9), Reds(new Blur().Apply(dot.Clone())));
            Assert.Equal(80, new Sharpen().Apply(dot.Clone()).Pixels[4].R);
            Assert.Equal(new byte[] { 80, 40, 0, 40, 40, 0, 0, 0, 0 }, Reds(new Emboss().Apply(dot.Clone())));
            Assert.Equal(new byte[] { 0, 0, 0, 0, 255, 0, 0, 0, 0 }, Reds(new EdgeDetection().Apply(dot)));
        }

        [Fact]
        public void ConvolutionAtTheEdgeRepeatsTheEdgePixels()
        {
            // The one-row picture 0, 90 is read as 0, 0, 90 and 0, 90, 90. Summed over three
            // repeated rows, that gives 270 / 9 = 30 and 540 / 9 = 60.
            Assert.Equal(new byte[] { 30, 60 }, Reds(new Blur().Apply(Gray(2, 0, 90))));
            Assert.Equal(new byte[] { 0, 0, 0, 0 }, Reds(new EdgeDetection().Apply(Gray(2, 10, 10, 10, 10))));
        }

        [Fact]
        public void VignetteDarkensTowardsTheCorners()
        {
            // The centre keeps 100, the edges drop to 75 and the corners drop to 50.
            Assert.Equal(new byte[] { 50, 75, 50, 75, 100, 75, 50, 75, 50 }, Reds(new Vignette().Apply(Gray(3, Enumerable.Repeat((byte)100, 9).ToArray()))));
        }

        [Fact]
        public void NoiseMovesEachPixelWithinItsAmountTheSameWayEachTime()
        {
            var noise = new Noise();

            ProcessingBitmap once = noise.Apply(Gray(10, Enumerable.Repeat((byte)100, 100).ToArray()));
            ProcessingBitmap again = noise.Apply(Gray(10, Enumerable.Repeat((byte)100, 100).ToArray()));

            Assert.All(once.Pixels, p => Assert.True(p.R >= 80 && p.R <= 120 && p.G == p.R && p.B == p.R));
            Assert.Contains(once.Pixels, p => p.R != 100);
            // Two calls matching shows the noise repeats between calls.
            Assert.Equal(Reds(once), Reds(again));
        }

        [Fact]
        public void RotationsTurnThePictureAQuarter()
        {
            ProcessingBitmap picture = Gray(3, 1, 2, 3, 4, 5, 6);

            ProcessingBitmap right = new RotateRight().Apply(picture);
            // Reusing the picture here relies on RotateRight leaving its input as it was.
            ProcessingBitmap left = new RotateLeft().Apply(picture);

            Assert.Equal(new[] { 2, 3 }, new[] { right.Width, right.Height });
            Assert.Equal(new byte[] { 4, 1, 5, 2, 6, 3 }, Reds(right));
            Assert.Equal(new byte[] { 3, 6, 2, 5, 1, 4 }, Reds(left));
        }

        [Fact]
        public void PosterizeWithIntervalZeroUsesOneAndKeepsTheSource()
        {
            var posterize = new Posterize { PosterizationInterval = 0 };
            ProcessingBitmap source = Gray(3, 7, 100, 255);

            ProcessingBitmap result = posterize.Apply(source);

            Assert.Equal(1, posterize.PosterizationInterval);
            Assert.Equal(new byte[] { 7, 100, 255 }, Reds(result));
            Assert.NotSame(source, result);
        }

        [Fact]
        public void SetParamReachesTheFilterThroughItsId()
        {
            var contrast = new Contrast();
            FilterParam param = contrast.GetParam(contrast.contrast.Id);

            // The Id, not the name, picks which parameter gets the value.
            contrast.SetParam(new FilterParam("Amount", 50) { Id = param.Id });

            Assert.Equal(50, contrast.contrast.value);
            Assert.Null(contrast.GetParam(Guid.NewGuid()));
        }
    }
}
