namespace Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions {
  using Dalvato.Go.DataAcquisition.Engine.Binarization;
  using MemoryAddresses;
}
