using ProtoBuf;
using System;

namespace Lorlato.Core.Measurements // ReSharper disable once CheckNamespace
{
	/// <summary>
	/// Interface for a generic measured value.
	/// </summary>
	/// <remarks>
	/// Added because we have several places where we want to pass measured values around without
	/// having to worry about the generic type paramter.
	/// </remarks>
	public partial interface IMeasurement : IComparable, IFormattable
	{
		/// <summary>
		/// Tests if measurement is greater than another measurement.
		/// </summary>
		/// <returns>True if greater.</returns>
		bool IsGreaterThan(IMeasurement aRHS);

		/// <summary>
		/// Tests if measurement is greater than or equal to another measurement.
		/// </summary>
		/// <returns>True if greater than or equal to.</returns>
		bool IsGreaterThanOrEqualTo(IMeasurement aRHS);

		/// <summary>
		/// Tests if measurement is less than another measurement.
		/// </summary>
		/// <returns>True if less than.</returns>
		bool IsLessThan(IMeasurement aRHS);

		/// <summary>
		/// Tests if measurement is less than or equal to another measurement.
		/// </summary>
		/// <returns>True if less than or equal to.</returns>
		bool IsLessThanOrEqualTo(IMeasurement aRHS);

		/// <summary>
		/// Formats the instance into a string with units of the specified prefix.
		/// </summary>
		/// <param name="aUnitPrefix">The SI prefix for the desired units.</param>
		/// <param name="aUseAlternate">Use the alternate format.</param>
		/// <returns>String representation of the measurement.</returns>
		string ToString(SiUnitPrefix aUnitPrefix, bool aUseAlternate = false);

		/// <summary>
		/// Formats the instance into a string with the given format.
		/// </summary>
		/// <param name="aFormat">The format.</param>
		/// <returns>String representation of the measurement.</returns>
		string ToString(string aFormat);

		/// <summary>
		/// Returns a persistent (human readable) string representation of a measurement value.
		/// </summary>
		/// <returns>String containing both the value and units.</returns>
		string ToStringPersistent();

		/// <summary>
		/// Serializes the measurement value to a byte array. This is sometimes needed when
		/// working with unmanaged code or sending data along an RPC or network channel.
		/// </summary>
		/// <returns>Array of bytes containing entire measurement.</returns>
		byte[] Serialize();
	}

	/// <summary>
	/// Interface for an anonymous measured value. This interface is often passed to methods that
	/// do not want to know the exact generic parameter of the measurement.
	/// </summary>
	/// <remarks>
	/// Added because we have several places where we want to pass measured values around without
	/// having to worry about the generic type paramter.
	/// </remarks>
	public interface IAnonymousMeasurement : IMeasurement, ICloneable, IEquatable<IAnonymousMeasurement>, IComparable<IAnonymousMeasurement>
	{
		/// <summary>
		/// The base value of the measurement.
		/// </summary>
		double BaseValue { get; }

		/// <summary>
		/// The SI prefix of the units of the original measurement.
		/// </summary>
		SiUnitPrefix OriginalUnitPrefix { get; }

		/// <summary>
		/// The base units (unprefixed) of the measurement.
		/// </summary>
		string BaseUnit { get; }

		/// <summary>
		/// True if the measurement is valid.
		/// </summary>
		bool IsValid { get; }

		/// <summary>
		/// True if the measurement is invalid.
		/// </summary>
		bool IsInvalid { get; }

		/// <summary>
		/// Compares two measurements to see if they are of the same type. If
		/// the measurement types are different, aResult is unchanged and the
		/// test returns false. If they are the same, aResult contains the compare
		/// result and the test return true.
		/// </summary>
		/// <param name="aOther">The measurement to compare.</param>
		/// <param name="aResult">The compare result value if the types are the same.</param>
		/// <returns>True if the types are the same; false otherwise.</returns>
		bool TryCompareTo(IAnonymousMeasurement aOther, out int aResult);
	}
}
