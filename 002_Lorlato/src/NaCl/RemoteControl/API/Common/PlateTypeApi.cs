/*
 * Lists the plate types used across the remote-control API as a protobuf contract enum. Every
 * value is written out because protobuf carries enums by number, so renumbering a member would
 * change what an existing sent value means. Some members carry ExcludeFromDocFx.
 */
using Lorlato.Files;
using ProtoBuf;
namespace Lorlato.NaCl.RemoteControl.API.Common
{
    [ProtoContract]
    public enum PlateTypeApi
    {
        /// <summary>
        /// Negative values are allowed: -2 sits below Empty, so a check such as "value &gt;= 0
        /// means a real plate" would treat this member like Empty.
        /// </summary>
        [ExcludeFromDocFx]
        P200D30S = -2,
        Empty = -1,
        CytoViewTwelveWell = 0,
        ClassicFortyEightWell = 1,
        CytoViewFortyEightWell = 2,
        ClassicNinetySixWell = 3,
        LumosFortyEightWell = 4,
        EStimPlusClassicFortyEightWell = 5,
        CytoViewTwentyFourWell = 6,
        /// <summary>
        /// The numbering skips 7 here, and 15 and 16 before CircuitFortyEightWell. Values are not
        /// contiguous, so they cannot index an array of plates directly.
        /// </summary>
        AccuSpotClassicFortyEightWell = 8,
        CircuitTwentyFourWell = 9,
        CircuitNinetySixWell = 10,
        CytoViewNinetySixWell = 11,
        CytoViewSixWell = 12,
        LumosTwentyFourWell = 13,
        LumosNinetySixWell = 14,
        CircuitFortyEightWell = 17,
        [ExcludeFromDocFx]
        ImpedanceV1NinetySixWell = 18,
        [ExcludeFromDocFx]
        EStimPlusClassicNinetySixWell = 19,
        [ExcludeFromDocFx]
        CytoViewZNinetySixWell = 20,
        [ExcludeFromDocFx]
        CytoViewZThreeEightyFourWell = 21,
        [ExcludeFromDocFx]
        ThreeEightyFourWell = 22,
        [ExcludeFromDocFx]
        TwentyFourWellOptiClear = 23,
        [ExcludeFromDocFx]
        FortyEightWellOptiClear = 24,
        [ExcludeFromDocFx]
        NinetySixWellOptiClear = 25,
        NetriDuaLinkEdge = 26,
        NetriDuaLinkPro = 27,
        NetriDuaLinkShiftEdge = 28,
        NetriDuaLinkShiftPro = 29,
        NetriTriaLinkEdge = 30,
        NetriTriaLinkPro = 31,
        NetriNeoBentoEdge = 32,
        NetriNeoBentoPro = 33,
        /// <summary>
        /// The numbering jumps to 100, leaving 34 through 99 unused.
        /// </summary>
        [ExcludeFromDocFx]
        Artichoke6 = 100,
        [ExcludeFromDocFx]
        Artichoke12 = 101,
        [ExcludeFromDocFx]
        LinearSingleWell64 = 102
    }
}
