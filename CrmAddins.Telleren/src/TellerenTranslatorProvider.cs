/*
 * Provides a translator that ignores both the language and the translator kind, and never
 * translates.
 */
using IXRIRIX.Common.Localization;

namespace CrmAddins.Telleren
{
    internal class TellerenTranslatorProvider : ITranslationProvider
    {
        public ITranslation GetTranslator(Language lang, TranslatorKind translatorKind)
        {
            return new TellerenTranslator();
        }
    }

    internal class TellerenTranslator : ITranslation
    {
        /// <summary>
        /// Returns false and leaves inputStr unchanged for every input, whatever values are passed.
        /// </summary>
        public bool Translate(ref string inputStr, bool isAccelerator, params object[] values)
        {
            return false;
        }
    }
}
