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

    /// <summary>
    /// Branding.Current is global, so this class shares the non-parallel collection.
    /// </summary>
    [Collection("CommonStatics")]
    public class BrandingTests
    {
        private static readonly FileName Here = new FileName(AppDomain.CurrentDomain.BaseDirectory);

        /// <summary>The client's own LoadBranding: both built resources files, then application.info.</summary>
        internal static void LoadClientBranding(string applicationInfo = null)
        {
            // Order matters: earlier sources win. The Windows resources come first, then the
            // shared resources, and application.info only fills keys they lack.
            var brandings = new List<IBranding>
            {
                new ResourceBranding(Here.ChangeKey("UC.Static.Windows.Resources.resources")),
                new ResourceBranding(Here.ChangeKey("UC.Static.Resources.resources")),
            };
            // Other tests call this with no argument to restore the client branding after loading
            // their own.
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
            // String arrays are kept as one separated string until SplitArray turns them into
            // items.
            Assert.Equal(new[] { "http://127.0.0.1:12080/" }, BrandingValueConverter.SplitArray(Branding.Current.GetString("ExtensibilityWebServerUrlsStringArray")));
            Assert.Equal("image/png", new RawImage(Branding.Current.GetByteArray("SplashImage")).MimeType);
            // An unknown key gives null rather than throwing.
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
            // A missing resources file acts as an empty source, not an error.
            Branding.Load(new BrandingHub(new IBranding[]
            {
                new ResourceBranding(Here.ChangeKey("no-such.resources")),
                ApplicationInfoBranding.LoadFromString("SipProxyPortInteger=not-a-number\nLicensesMapStringArray=gold=Gold licence;silver=Silver\nAddinApiWhitelistStringArray=a;b\n"),
            }));

            // The unparsable port falls back to the default 5060.
            Assert.Equal(5060, Branding.Sip.Port.Value);
            // Map keys are matched regardless of case, and an absent key gives null.
            Assert.Equal("Gold licence", Branding.License.LicensesMap.Value["GOLD"]);
            Assert.Null(Branding.License.LicensesMap.Value["bronze"]);
            Assert.Equal(new[] { "a", "b" }, Branding.Addin.ApiWhitelist.Value);
            // Restores the client branding for the next test in the collection.
            LoadClientBranding();
        }

        /// <summary>The call preview of the toolbar brands itself, its inner contact preview (a field) and its own properties.</summary>
        [Fact]
        public void ABrandedFragmentTakesItsFontColoursAndFieldsFromTheBranding()
        {
            LoadClientBranding();
            using (var preview = new IXRIRIX.Presentation.Windows.Fragments.CallPreviewControlFragment(false))
            {
                Assert.Equal(9f, preview.Font.Size);
                Assert.Equal(Color.FromArgb(0xB0, 0xB0, 0xB0), preview.PreviewWindowNonAcdCallDetailsBorderColor);
                // Reads the private field contactPreviewControl by name, so renaming that field
                // breaks this test.
                var contact = (System.Windows.Forms.Control)typeof(IXRIRIX.Presentation.Windows.Fragments.CallPreviewControlFragment)
                    .GetField("contactPreviewControl", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(preview);
                Assert.Equal(Color.FromArgb(255, 255, 255, 255), contact.BackColor);
            }
        }
    }
}
