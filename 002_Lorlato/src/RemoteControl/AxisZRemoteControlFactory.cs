using System;
using System.Net.Http;

using Lorlato.RemoteControl.Modules;

namespace Lorlato.RemoteControl
{
    /// <summary>Facility to retrieve Axis Z instruments for remote control.</summary>
    [System.Runtime.InteropServices.Guid("ab009419-9fe2-45af-8ab7-c656e4bf5412")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDispatch)]
    public sealed class AxisZRemoteControlFactory
    {
        /// <summary>
        /// Used when the caller passes no address, which suits an instrument and caller on the same
        /// machine.
        /// </summary>
        public const string DefaultAxisUri = "http://localhost:2015";

        /// <summary>Get the <see cref="IAxisZRemoteControl"/> from the Axis Z instrument at <paramref name="axisZUri"/>.</summary>
        /// <param name="axisZUri">The Uniform Resource Indicator related to the target Axis Z instrument.
        /// The URI should reflect a host, port, and option path (if applicable). If no URI is provided,
        /// the instrument is assumed to be reachable at <see cref="DefaultAxisUri"/>. This should
        /// apply when both the instrument and calling code are running locally on the same machine
        /// (e.g. development environment).</param>
        /// <returns>Get a control interface for an Axis Z instrument.</returns>
        public IAxisZRemoteControl GetAxisZRemoteControl(
            string axisZUri = DefaultAxisUri)
        {
            // A new client is created on each call and is owned by the returned control, so each
            // result must be disposed to release it. An address that is not a valid absolute URI
            // throws here, before any module is built.
            var httpClient = new HttpClient
            {
                BaseAddress = new Uri(axisZUri),
            };
            // One mechanism instance serves as both the door and the plate holder control, so the
            // two share any state it holds.
            var mechanismControl = new AxisZMechanismControl(httpClient);
            return new AxisZRemoteControl(
                new AxisZAppControl(httpClient),
                new AxisZExperimentControl(httpClient),
                mechanismControl,
                mechanismControl,
                new AxisZGasControl(httpClient),
                new AxisZHeaterControl(httpClient),
                new AxisZPlateMapControl(httpClient),
                httpClient);
        }
    }
}
