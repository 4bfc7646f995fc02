namespace Lorlato.NaCl.Leds;

/// <summary>
///     The color of the voltage overlay highlights for a current voltage stimulation configuration.
/// </summary>
public enum LedColor : ushort
{
    /// <summary>
    ///     None of the other colors.
    /// </summary>
    None = 0,

    /// <summary>
    ///     Blue voltage overlay highlight.
    /// </summary>
    Blue = 0x1,

    /// <summary>
    ///     Orange voltage overlay highlight.
    /// </summary>
    Orange = 0x2,

    /// <summary>
    ///     Green voltage overlay highlight.
    /// </summary>
    Green = 0x3,

    /// <summary>
    ///     Red voltage overlay highlight.
    /// </summary>
    Red = 0x4,

    /// <summary>
    ///     Yellow voltage overlay highlight.
    /// </summary>
    Yellow = 0x5
}
