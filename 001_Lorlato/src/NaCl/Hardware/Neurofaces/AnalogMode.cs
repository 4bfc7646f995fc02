namespace Lorlato.NaCl.Hardware.Neurofaces;

/// <summary>
///     The analog filter mode to use for data streaming.
/// </summary>
public enum AnalogMode : sbyte
{
    /// <summary>
    ///     Disables analog signal acquisition.
    /// </summary>
    Idle = -1,

    /// <summary>
    ///     Corresponds to bandpass filter 300-3000 Hz.
    /// </summary>
    NeuralSpikes = 0,

    /// <summary>
    ///     Corresponds to bandpass filter 10-5000 Hz.
    /// </summary>
    NeuralBroadband = 1,

    /// <summary>
    ///     Corresponds to bandpass filter 1-300 Hz.
    /// </summary>
    FieldPotentials = 2,

    /// <summary>
    ///     Corresponds to bandpass filter 0.15-100 Hz.
    /// </summary>
    CardiacStandard = 3,

    /// <summary>
    ///     Corresponds to bandpass filter 0.15-5,000 Hz.
    /// </summary>
    CardiacBroadband = 4,

    /// <summary>
    ///     Corresponds to bandpass filter 0.02-5,000 Hz.
    /// </summary>
    CardiacLeap = 5,

    /// <summary>
    ///     Corresponds to bandpass filter 0.02-100 Hz.
    /// </summary>
    CardiacContractility = 6
}
