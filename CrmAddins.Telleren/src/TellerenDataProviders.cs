/*
 * Defines three image-profile providers whose properties build a new profile object on every read,
 * each at a 100 by 100 size. The action provider's selected profile reads AddinImageProfile three
 * times, so its selectors and size come from three separate fresh instances.
 */
using IXRIRIX.Common.Graphics.Primitives;
using IXRIRIX.Presentation.Misc;

namespace CrmAddins.Telleren
{
    internal class TellerenThumbnailImageProfileProvider : IThumbnailImageProfileProvider
    {
        public ThumbnailImageProfile ThumbnailImageProfile => new ThumbnailImageProfile
        {
            BorderColor = UcColor.Black,
            BorderWidth = 1,
            DrawBorder = true,
            ImageSize = new UcSizeF(100, 100)
        };
    }

    internal class TellerenAddinImageProfileProvider : IAddinImageProfileProvider
    {
        public AddinImageProfile AddinImageProfile => new AddinImageProfile
        {
            Size = new UcSizeF(100, 100)
        };
    }

    internal class TellerenAddinActionImageProfileProvider : IAddinActionImageProfileProvider
    {
        public AddinActionImageProfile AddinImageProfile => new AddinActionImageProfile
        {
            FillColorSelector = (o) =>
            {
                // The selector ignores its argument o, so every item gets the same
                // GenerateRandomColor call with OrangeRed.
                return UcColor.GenerateRandomColor(UcColor.OrangeRed);
            },
            BorderColorSelector = (o) =>
            {
                return UcColor.GenerateRandomColor(UcColor.Green);
            },
            BackColor = UcColor.WhiteSmoke,
            BorderWidth = 1,
            Size = new UcSizeF(100, 100)
        };

        /// <summary>
        /// Differs from the normal profile only in its green back color. The selectors, border
        /// width and size match AddinImageProfile.
        /// </summary>
        public AddinActionImageProfile SelectedAddinImageProfile => new AddinActionImageProfile
        {
            BackColor = UcColor.Green,
            BorderColorSelector = AddinImageProfile.BorderColorSelector,
            BorderWidth = 1,
            FillColorSelector = AddinImageProfile.FillColorSelector,
            Size = AddinImageProfile.Size
        };
    }
}
