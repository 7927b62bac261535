using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using IXRIRIX.Common;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Graphics;
using IXRIRIX.Common.Graphics.Primitives;
using IXRIRIX.Common.IO;
using Xunit;

namespace Integrator.Tests.Common
{
    /// <summary>Shared static state (Branding.Current, Preferences.Default, Logger.Targets): one collection.</summary>
    [CollectionDefinition("CommonStatics", DisableParallelization = true)]
    public class CommonStaticsCollection
    {
    }

    [Collection("CommonStatics")]
    public class BrandingTests
    {
        private static readonly FileName Here = new FileName(AppDomain.CurrentDomain.BaseDirectory);

        /// <summary>The client's own LoadBranding: both built resources files, then application.info.</summary>
        internal static void LoadClientBranding(string applicationInfo = null)
        {
            var brandings = new List<IBranding>
            {
                new ResourceBranding(Here.ChangeKey("UC.Static.Windows.Resources.resources")),
                new ResourceBranding(Here.ChangeKey("UC.Static.Resources.resources")),
            };
            if (applicationInfo != null)
            {
                brandings.Add(ApplicationInfoBranding.LoadFromString(applicationInfo));
            }
            Branding.Load(new BrandingHub(brandings));
        }

        [Fact]
        public void BuiltResourcesGiveTypedValuesImagesAndApplicationInfo()
        {
            LoadClientBranding("<ApplicationInfo><ProductCodeString>ACME42</ProductCodeString><ProductNameString>Acme Phone</ProductNameString></ApplicationInfo>");

            Assert.Equal(5060, Branding.Sip.Port.Value);
            Assert.Equal("UDP", Branding.Sip.TransportType.Value);
            Assert.True(Branding.Xsi.AllowSendDtmfAction.Value);
            Assert.False(Branding.Other.SmartBusyAsDnd);
            Assert.Equal(new[] { "http://127.0.0.1:12080/" }, BrandingValueConverter.SplitArray(Branding.Current.GetString("ExtensibilityWebServerUrlsStringArray")));
            Assert.Equal("image/png", new RawImage(Branding.Current.GetByteArray("SplashImage")).MimeType);
            Assert.Null(Branding.Current.GetByteArray("NoSuchKey"));

            // the resources win over application.info; application.info adds the keys they lack
            Assert.Equal("Integrator", UcEnvironment.AppName);
            Assert.Equal("ACME42", Branding.Current.TryGetStringOrDefault("ProductCodeString", ""));
            // the Windows file comes first and holds the fonts
            Assert.True(((BrandingHub)Branding.Current).Brandings[0].Has("GeneralFont"));
        }

        [Fact]
        public void MissingFileIsEmptyAndBadValuesFallBackToDefaults()
        {
            Branding.Load(new BrandingHub(new IBranding[]
            {
                new ResourceBranding(Here.ChangeKey("no-such.resources")),
                ApplicationInfoBranding.LoadFromString("SipProxyPortInteger=not-a-number\nLicensesMapStringArray=gold=Gold licence;silver=Silver\nAddinApiWhitelistStringArray=a;b\n"),
            }));

            Assert.Equal(5060, Branding.Sip.Port.Value);
            Assert.Equal("Gold licence", Branding.License.LicensesMap.Value["GOLD"]);
            Assert.Null(Branding.License.LicensesMap.Value["bronze"]);
            Assert.Equal(new[] { "a", "b" }, Branding.Addin.ApiWhitelist.Value);
            LoadClientBranding();
        }

        [BrandableProperty(nameof(BackColor), "ContactWindowBackColor")]
        [BrandableField(nameof(Inner.Font), "GeneralFont", nameof(_inner))]
        private class Brandee
        {
            private readonly Inner _inner = new Inner();
            public Font InnerFont => _inner.Font;
            public Color BackColor { get; set; }
            [Brandable("SplashIntervalMillisecondsInteger", Ordinal = 1)] private int Interval { get; set; } = -1;
            [Brandable("NoSuchKey")] public int Untouched { get; set; } = 7;
            public int IntervalSeen => Interval;
            public RawImage Logo;
            public UcColor Header;

            [BrandableMethod]
            protected void OnBranding([Brandable("LoginWindowLogoImage")] RawImage logo, [Brandable("LoginWindowHeaderBackColor")] UcColor header)
            {
                Logo = logo;
                Header = header;
            }
        }

        private class Inner
        {
            public Font Font { get; set; }
        }

        [Fact]
        public void ApplyBrandingFillsPrivateMembersFieldsAndMethods()
        {
            LoadClientBranding();
            var b = new Brandee();

            BrandingHelper.ApplyBranding(b, Branding.Current, BrandingValueConverter.Default);

            Assert.Equal(Color.FromArgb(255, 255, 255, 255), b.BackColor);
            Assert.Equal(9f, b.InnerFont.Size);
            Assert.Equal(3000, b.IntervalSeen);
            Assert.Equal(7, b.Untouched);
            Assert.Equal("image/png", b.Logo.MimeType);
            Assert.Equal("#1F3A5F", b.Header.ToHex());
        }
    }
}
