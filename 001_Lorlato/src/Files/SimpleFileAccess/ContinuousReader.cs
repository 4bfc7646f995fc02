/*
 * Declares two disposable reader contracts. One returns continuous samples as a two-dimensional
 * double array, and the other yields RawSpike items. Both accept channel selections as ChannelId
 * or ElectrodePosition values, optionally bounded by start and end times.
 */
using Lorlato.Files.BlockVectors;
using Lorlato.Files.Entries;
using Lorlato.Files.Hardware;
using Lorlato.NaCl.Channels;
using Lorlato.NaCl.Electrodes;
using Lorlato.NaCl.Hardware.Neurofaces;

using System;
using System.Collections.Generic;

namespace Lorlato.Files.SimpleFileAccess
{
	public interface IContinuousBlockVectorReader : IDisposable
	{
		double SamplingFrequency { get; }
		double FileDuration { get; }

		/// <summary>
		/// Both times default to 0 here, and LoadSpikes also defaults its selection to null. The
		/// implementing reader decides what those defaults select.
		/// </summary>
		double[,] LoadData(double aStartTime = 0, double aEndTime = 0);
		double[,] LoadData(double aStartTime, double aEndTime, IEnumerable<ChannelId> aSelection);
		double[,] LoadData(double aStartTime, IEnumerable<ChannelId> aSelection);
		double[,] LoadData(IEnumerable<ChannelId> aSelection);
		double[,] LoadData(double aStartTime, double aEndTime, IEnumerable<ElectrodePosition> aSelection);
		double[,] LoadData(double aStartTime, IEnumerable<ElectrodePosition> aSelection);
		double[,] LoadData(IEnumerable<ElectrodePosition> aSelection);
	}

	public interface ISpikeReader : IDisposable
	{
		IEnumerable<RawSpike> LoadSpikes(double aStartTime = 0, double aEndTime = 0, IEnumerable<ChannelId> aSelection = null);
		IEnumerable<RawSpike> LoadSpikes(double aStartTime, double aEndTime, IEnumerable<ElectrodePosition> aSelection);
		IEnumerable<RawSpike> LoadSpikes(double aStartTime, IEnumerable<ElectrodePosition> aSelection);
		IEnumerable<RawSpike> LoadSpikes(IEnumerable<ElectrodePosition> aSelection);
	}
}
