using System.Drawing;
using System.Windows.Forms;
using UCClient;

namespace Addins {
    /// <summary>
    /// The Google Places page: the third-party content notice and the country (CountryCode, e.g.
    /// "uk") whose Google site is searched when a call gives none.
    /// </summary>
    public class ConfigPoweredByGoogle : ConfigBase {
        private readonly TextBox countryCode = new TextBox { Left = 78, Top = 64, Width = 60 };

        public ConfigPoweredByGoogle() {
            Controls.Add(new Label {
                Text = "Results are third-party content from Google Maps and are shown as found; powered by Google.",
                Left = 4, Top = 4, Width = 320, Height = 52
            });
            Controls.Add(new Label { Text = "Country", Left = 4, Top = 67, Width = 70 });
            Controls.Add(countryCode);
            RightmostLabel = 74;
            Size = new Size(330, 96);
        }

        public override string AddinName => "Google Places";

        public override dbPacket ConfigCore {
            get {
                var config = base.ConfigCore;
                config["CountryCode"] = countryCode.Text;
                return config;
            }
            set {
                countryCode.Text = value?["CountryCode", "uk"].ToString() ?? "uk";
                base.ConfigCore = value;
            }
        }
    }
}
