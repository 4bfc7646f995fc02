/*
 * Declares the enums exchanged with the device remote-control API. The alias on this line lets
 * each enum carry a protobuf contract attribute, so its explicit numbers become its wire values.
 */
using ProtoContract = ProtoBuf.ProtoContractAttribute;

namespace Lorlato.NaCl.RemoteControl.API.Common
{
	/// <summary>
	/// Gas source type employed by device.
	/// </summary>
	[ProtoContract]
	public enum GasSourceTypeApi
	{
		PureCo2 = 0,
		CustomGas = 1
	}

	[ProtoContract]
	public enum MaestroState
	{
		Closed = 0,
		Open = 1,
		Transitional = 2
	}

	[ProtoContract]
	public enum OutputType
	{
		/// <summary>
		/// Unknown is placed below the zero value None.
		/// </summary>
		Unknown = -1,
		None = 0,
		Raw = 1
	}

	[ProtoContract]
	public enum MaestroStimulatorState
	{
		/// <summary>
		/// The offline and error states are negative, so every non-failure state is zero or above.
		/// </summary>
		OffLine = -2,
		Error = -1,
		Ready = 0,
		Busy = 1,
		Loaded = 2,
		Parsed = 3,
		Stimulating = 4
	}

	[ProtoContract]
	public enum AxisStimulatorState
	{
		NotStimulating = 0,
		Loading = 1,
		Starting = 2,
		Stimulating = 3,
		Aborting = 4,
		CantStimulate = 5,
		Clearing = 6,
		RecoveringFromError = 7,
	}

	[ProtoContract]
	public enum PlateDockedStatus
	{
		NotDocked = 0,
		Docked = 1
	}
}
