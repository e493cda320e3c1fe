/*
 * Stand-in for the PowerPoint interop assembly: the enumerations the program uses.
 */
namespace Microsoft.Office.Interop.PowerPoint
{
    /// <summary>
    /// Only some members of PowerPoint's enumeration are declared here.
    /// </summary>
    public enum PpEntryEffect
    {
        ppEffectNone = 0,
        ppEffectCut = 257,
        ppEffectRandom = 513,
        ppEffectBlindsHorizontal = 769,
        ppEffectBlindsVertical = 770,
        ppEffectCheckerboardAcross = 1025,
        ppEffectCheckerboardDown = 1026,
        ppEffectCoverLeft = 1281,
        ppEffectDissolve = 1537,
        ppEffectFade = 1793
    }

    public enum PpSaveAsFileType
    {
        ppSaveAsPDF = 32,
        ppSaveAsOpenXMLPresentation = 24
    }

    public enum PpSlideLayout
    {
        ppLayoutBlank = 12,
        ppLayoutTextAndClipArtVerticalText = 26
    }

    public enum PpSlideSizeType
    {
        ppSlideSizeA4Paper = 3,
        ppSlideSizeSquare = 100
    }
}
