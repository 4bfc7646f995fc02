// A plain stand-in for the instrument's control software (the Navigator protobuf interface and the
// Axis Z JSON interface), so that the remote-control clients can run without the instrument. It keeps
// in memory the state that the clients set and read back; it drives no device.
using Lorlato.Instruments;

InstrumentStandIn.Build(args).Run();
