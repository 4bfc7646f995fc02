/*
 * Combines the module control interfaces into one disposable client type and adds members for the
 * instrument address, the plate type, the docked plate and the fields of a single well, all passed
 * as strings, enum values and flags.
 */
using System;
using Lorlato.NaCl.RemoteControl.API.Common;
using Lorlato.RemoteControl.Modules;

namespace Lorlato.RemoteControl
{
    /// <summary>
    /// Remote control of the instrument software over its protobuf HTTP interface.
    /// </summary>
    public interface INavigatorRemoteControl
        : IPlayRemoteControl, IAppControl, IDoorControl, IPlateHolderControl, IExperimentControl,
          IGasControl, IHeaterControl, IPlateMapControl, IDisposable
    {
        string AxisUrl { get; set; }
        string DefaultAxisUrl { get; }
        void GetPlateType(out PlateTypeApi plateType, out string plateTypeString);
        void SetPlateType(PlateTypeApi plateType);
        void GetCurrentPlate(out bool isPlateDocked, out string plateBarcode);
        void AppendToWellNotes(string wellLocation, string toAppend, bool addNewLine = false);
        /// <summary>
        /// Gives the same well fields in the same order as SetWellInfo takes them, so values read
        /// here can be written back unchanged.
        /// </summary>
        void GetWellInfo(string wellLocation, out string treatment, out string notes, out string color, out bool isControl, out bool isActive);
        void SetWellInfo(string wellLocation, string treatment, string notes, string color, bool isControl, bool isActive);
    }
}
