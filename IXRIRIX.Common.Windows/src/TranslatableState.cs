namespace IXRIRIX.Common.Windows
{
    /// <summary>
    /// How a control's texts are translated when its form is (see NonTranslableControlsComponent). Controls not
    /// marked are translated; the three names of "not translated" are spelled differently by different forms.
    /// </summary>
    public enum TranslatableState
    {
        False,
        TurnedOff = False,
        NonTranslatable = False,
        /// <summary>Only what the CustomTranslatableInfo handler names is translated.</summary>
        Custom,
    }
}
