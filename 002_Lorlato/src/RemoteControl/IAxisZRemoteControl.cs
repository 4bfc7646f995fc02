using System;
using Lorlato.RemoteControl.Modules;

namespace Lorlato.RemoteControl
{
    /// <summary>
    /// Remote control of an Axis Z instrument over its JSON HTTP interface.
    /// </summary>
    public interface IAxisZRemoteControl
        : IAppControl, IAxisZExperimentControl, IDoorControl, IPlateHolderControl,
          IGasControl, IHeaterControl, IPlateMapControl, IDisposable
    {
    }
}
