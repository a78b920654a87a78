// Part of the stand-in for the Android framework: the device (stubs/Device) drives the stand-in through its internals.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Device")]
