/*
 * Supplies a fixed branding table: Load does nothing and Has reports false for every name. TryGet
 * answers four hard-coded keys, a font, a text color and two behavior flags that are both false.
 */
namespace CrmAddins.Telleren
{
    using IXRIRIX.Common.Branding;

    internal class Branding : IBranding
    {
        public bool Has(string name)
        {
            return false;
        }

        public string Checksum => "Hello!";

        public void Load()
        {
            return;
        }

        public bool TryGet(string name, out object value)
        {
            // Any other name sets value to null and returns false. Matched cases break out to the
            // shared return true.
            switch (name)
            {
                case "ThumbnailFont":
                    value = "Alef;13";
                    break;
                case "ThumbnailForeColor":
                    value = "#ff000000";
                    break;
                case "BehaviorCheckPolicyBoolean":
                    value = false;
                    break;
                case "BehaviorCheckLicenseBoolean":
                    value = false;
                    break;
                default:
                    value = null;
                    return false;
            }

            return true;
        }
    }
}
