using System;
using IXRIRIX.Common.Graphics.Primitives;

namespace IXRIRIX.Presentation.Misc
{
    /// <summary>
    /// How contact pictures are drawn for a view: the view says, the view models draw.
    /// </summary>
    public class ThumbnailImageProfile
    {
        public UcSizeF ImageSize { get; set; }

        public bool DrawBorder { get; set; }

        public UcColor BorderColor { get; set; }

        public float BorderWidth { get; set; } = 1;
    }

    /// <summary>
    /// The hook-state badge (idle, ringing, busy ...) drawn on a picture.
    /// </summary>
    public class HookStateImageProfile
    {
        public enum DrawBorderMode
        {
            None,
            Always,
            Connected,
        }

        public UcSizeF ImageSize { get; set; }

        public DrawBorderMode DrawBorder { get; set; }

        public UcColor BorderColor { get; set; }
    }

    /// <summary>
    /// A picture with its hook-state badge at <see cref="HookStateOffset"/> from the bottom-right
    /// corner.
    /// </summary>
    public class HookStateThumbnailImageProfile : ThumbnailImageProfile
    {
        public HookStateImageProfile HookStateIcon { get; } = new HookStateImageProfile();

        public UcPointF HookStateOffset { get; set; }
    }

    public class AvailabilityImageProfile
    {
        public UcSizeF ImageSize { get; set; }
    }

    public class AddinImageProfile
    {
        public UcSizeF Size { get; set; }
    }

    /// <summary>
    /// How CRM action icons are drawn; the selectors get the action and give its colours.
    /// </summary>
    public class AddinActionImageProfile
    {
        public UcSizeF Size { get; set; }

        public UcColor BackColor { get; set; }

        public float BorderWidth { get; set; }

        public Func<object, UcColor> FillColorSelector { get; set; }

        public Func<object, UcColor> BorderColorSelector { get; set; }
    }

    public interface IThumbnailImageProfileProvider
    {
        ThumbnailImageProfile ThumbnailImageProfile { get; }
    }

    public interface IHookStateImageProfileProvider
    {
        HookStateImageProfile HookStateImageProfile { get; }
    }

    public interface IHookStateThumbnailImageProfileProvider
    {
        HookStateThumbnailImageProfile ThumbnailWithHookStateProfile { get; }
    }

    public interface IAvailabilityImageProfileProvider
    {
        AvailabilityImageProfile AvailabilityImageProfile { get; }
    }

    public interface IAddinImageProfileProvider
    {
        AddinImageProfile AddinImageProfile { get; }
    }

    public interface IAddinActionImageProfileProvider
    {
        AddinActionImageProfile AddinImageProfile { get; }

        AddinActionImageProfile SelectedAddinImageProfile { get; }
    }

    /// <summary>
    /// Action icons of one size, back colour and border width, the same whether selected or not.
    /// </summary>
    public class PerAddinActionImageProfileProvider : IAddinActionImageProfileProvider
    {
        public PerAddinActionImageProfileProvider(UcSizeF size, UcColor backColor, float borderWidth)
        {
            AddinImageProfile = new AddinActionImageProfile
            {
                Size = size,
                BackColor = backColor,
                BorderWidth = borderWidth,
            };
            SelectedAddinImageProfile = AddinImageProfile;
        }

        public AddinActionImageProfile AddinImageProfile { get; }

        public AddinActionImageProfile SelectedAddinImageProfile { get; }
    }
}
