namespace Lorlato.NaCl.Electrodes;

/// <summary>
///     The Lorlato Z Microelectrode Array (MEA) type.
/// </summary>
public enum PlateType : uint
{
    /// <summary>
    ///     Represents no particular Lorlato MEA. Used when detecting a missing/empty MEA cartridge.
    /// </summary>
    Empty = 0,
    
    /// <summary>
    ///     64-Well Flat Plate (e.g. 960-0051).
    /// </summary>
    LinearSingleWell64 = 0x00400000,
    
    /// <summary>
    ///     96-Well Shallow Round Plate with 8 Extended Wells (e.g. M768-30-8-X200).
    /// </summary>
    P200D30S = 0x00400001,

    /// <summary>
    ///     Represents an Linear 12-Well MEA.
    /// </summary>
    LinearTwelveWell = 0x03000000,
    
    /// <summary>
    ///     Represents a 12-Well MEA (e.g. M768-tMEA-12W).
    /// </summary>
    TwelveWell = 0x03000001,
    
    /// <summary>
    ///     Represents a 48-Well MEA (e.g. B008-48).
    /// </summary>
    FortyEightWell = 0x03000002,

    /// <summary>
    ///     Represents a 96-Well MEA (e.g. B008-96).
    /// </summary>
    NinetySixWell = 0x03000003,

    /// <summary>
    ///     Represents a 48-Well MEA with a transparent bottom (e.g. B008-48-T).
    /// </summary>
    FortyEightWellTransparent = 0x03000004,

    /// <summary>
    ///     Represents a 384-Well MEA (e.g. A001-384).
    /// </summary>
    ThreeEightyFourWell = 0x03000005,
    
    /// <summary>
    ///     Represents a Linear 6-Well MEA (e.g. M768-tMEA-6W).
    /// </summary>
    LinearSixWell = 0x01800000,

    /// <summary>
    ///     Represents a 24-Well MEA (e.g. M768-KIT-24), integrated with AxIS v3.1 and prior.
    /// </summary>
    TwentyFourWell = 0x01800001,

    /// <summary>
    ///     Represents a 24-Well Multi-Circuit MEA (e.g. M768-MC-24).
    /// </summary>
    TwentyFourWellCircuit = 0x01800002,
    
    /// <summary>
    ///     Represents a 6-Well MEA (e.g. M768-KIT-06, M380-tMEA-6W).
    /// </summary>
    SixWell = 0x01800003,
    
    /// <summary>
    ///     Represents an Impedance 24-Well MEA (e.g. M768-IMP-24).
    /// </summary>
    TwentyFourWellLumos = 0x01800004,
    
    /// <summary>
    ///     Represents a High Optical Clarity 24-Well MEA (e.g. M768-OPTI-24).
    /// </summary>
    TwentyFourWellOptiClear = 0x01800005,
    
    /// <summary>
    ///     Represents an Impedance 96-Well (16 Circuit) MEA (e.g. M768-IMP-96).
    /// </summary>
    NinetySixWellImpedance = 0x01800006,

    /// <summary>
    ///     Represents a Impedance-based 96-Well (16 Circuit) MEA (e.g. M768-IMP-96).
    /// </summary>
    NinetySixWellImpedanceConductiveTech = 0x01800007,

    /// <summary>
    ///     Represents a New Technology 48-Well MEA (e.g. M768-K64x48).
    /// </summary>
    FortyEightWellLumos = 0x03000006,
    
    /// <summary>
    ///     Represents a E-Stim 48-Well MEA (e.g. M768-K48-EP).
    /// </summary>
    FortyEightWellEStimPlus = 0x03000007,
    
    /// <summary>
    ///     Represents a 96-Well Multi-Circuit MEA (e.g. M768-MC-96).
    /// </summary>
    NinetySixWellCircuit = 0x03000008,
    
    /// <summary>
    ///     Represents a 96-Well MEA with a transparent bottom (e.g. B008-96-T).
    /// </summary>
    NinetySixWellTransparent = 0x03000009,

    /// <summary>
    ///     Represents a New Technology 96-Well MEA (e.g. M768-K64x96).
    /// </summary>
    NinetySixWellLumos = 0x0300000A,
    
    /// <summary>
    ///     Represents a 48-Well Multi-Circuit MEA (e.g. M768-MC-48).
    /// </summary>
    FortyEightWellCircuit = 0x0300000B,
    
    /// <summary>
    ///     Represents a 48-Well AccuSpot MEA.
    /// </summary>
    FortyEightWellAccuSpot = 0x0300000C,
    
    /// <summary>
    ///     Represents a High Optical Clarity 48-Well MEA (e.g. M768-OPTI-48).
    /// </summary>
    FortyEightWellOptiClear = 0x0300000D,
    
    /// <summary>
    ///     Represents a High Optical Clarity 96-Well MEA (e.g. M768-OPTI-96).
    /// </summary>
    NinetySixWellOptiClear = 0x0300000E,
    
    /// <summary>
    ///     Represents a E-Stim 96-Well MEA (e.g. M768-K96-EP).
    /// </summary>
    NinetySixWellEStimPlus = 0x0300000F,
    
    /// <summary>
    ///     Represents an Impedance 384-Well MEA (e.g. M768-IMP-384).
    /// </summary>
    ThreeEightyFourWellImpedance = 0x03000010,
    
    /// <summary>
    ///     Represents an NEV DuaLink Edge MEA.
    /// </summary>
    NetriDuaLinkEdge = 0x01800008,
    
    /// <summary>
    ///     Represents an NEV DuaLink Pro MEA.
    /// </summary>
    NetriDuaLinkPro = 0x03000011,
    
    /// <summary>
    ///     Represents an NEV DuaLink Shift Edge MEA.
    /// </summary>
    NetriDuaLinkShiftEdge = 0x01800009,
    
    /// <summary>
    ///     Represents an NEV DuaLink Shift Pro MEA.
    /// </summary>
    NetriDuaLinkShiftPro = 0x03000012,
    
    /// <summary>
    ///     Represents an NEV TriaLink Edge MEA.
    /// </summary>
    NetriTriaLinkEdge = 0x0180000A,
    
    /// <summary>
    ///     Represents an NEV TriaLink Pro MEA.
    /// </summary>
    NetriTriaLinkPro = 0x03000013,
    
    /// <summary>
    ///     Represents an NEV NeuroBento Edge MEA.
    /// </summary>
    NetriNeoBentoEdge = 0x0180000B,
    
    /// <summary>
    ///     Represents an NEV NeuroBento Pro MEA.
    /// </summary>
    NetriNeoBentoPro = 0x03000014
}
