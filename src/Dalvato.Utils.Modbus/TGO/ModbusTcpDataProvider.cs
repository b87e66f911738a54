using System;
using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.BusinessObjects.Modbus;
using Dalvato.Go.Trace;
using Dalvato.Utils.Modbus.Device;
using Dalvato.Utils.Modbus.Utility;

namespace Dalvato.Utils.Modbus.TGO
{
    /// <summary>
    /// Serves the Modbus TCP slave from the ModbusTcpMap: each register is a slave resource of the
    /// map, whose value the map fetches (the supervisor's current values) at every request.
    /// </summary>
    public class ModbusTcpDataProvider : ISlaveDatastoreProvider
    {
        private ModbusMap _map;
        private ITracer _tracer;

        private ModbusTcpDataProvider()
        {
        }

        public static ModbusTcpDataProvider Instance { get; } = new ModbusTcpDataProvider();

        /// <summary>
        /// Takes the map and becomes the general datastore provider of the slaves.
        /// </summary>
        public void Initialize(ModbusMap map, ITracer tracer)
        {
            _map = map;
            _tracer = tracer;
            SlaveDatastoreProvider.General = this;
            _tracer.InfoFormat("ModbusTCP data provider serves {0} resources.", map.Count);
        }

        /// <summary>
        /// Every requested register must belong to a resource of the device; a resource without a
        /// value refuses the whole request.
        /// </summary>
        public byte[] ReadRegisters(byte unitId, ushort startAddress, ushort numberOfRegisters)
        {
            List<SlaveResource> resources = GetResources(unitId, startAddress, numberOfRegisters, false);

            _map.ReadValues(resources);

            var registers = new byte[numberOfRegisters * 2];
            foreach (SlaveResource resource in resources)
            {
                byte[] value = resource.CalculatedValue;
                if (value == null)
                {
                    throw new SlaveException(SlaveExceptionCode.SlaveDeviceFailure, string.Format("Register {0} of device {1} has no value ({2}).", resource.RegisterAddress, unitId, resource.Value?.Outcome));
                }

                // A resource that starts before or ends after the requested range gives only its
                // registers inside it.
                for (int i = 0; i < resource.NumberOfRegisters; i++)
                {
                    int index = resource.RegisterAddress + i - startAddress;
                    if (index >= 0 && index < numberOfRegisters)
                    {
                        registers[index * 2] = value[i * 2];
                        registers[index * 2 + 1] = value[i * 2 + 1];
                    }
                }
            }
            return registers;
        }

        /// <summary>
        /// Every written register must belong to a resource lying whole in the written range.
        /// </summary>
        public void WriteRegisters(byte unitId, ushort startAddress, byte[] registers)
        {
            foreach (SlaveResource resource in GetResources(unitId, startAddress, (ushort)(registers.Length / 2), true))
            {
                int offset = (resource.RegisterAddress - startAddress) * 2;
                ValueAccessOutcome outcome = _map.Write(resource, GetValue(resource.RegisterContentFormat, registers, offset));
                if (outcome != ValueAccessOutcome.Ok)
                {
                    throw new SlaveException(SlaveExceptionCode.SlaveDeviceFailure, string.Format("Register {0} of device {1} was not written ({2}).", resource.RegisterAddress, unitId, outcome));
                }
            }
        }

        private List<SlaveResource> GetResources(byte unitId, ushort startAddress, ushort numberOfRegisters, bool whole)
        {
            if (_map == null)
            {
                throw new SlaveException(SlaveExceptionCode.SlaveDeviceFailure, "No ModbusTCP map.");
            }

            int endAddress = startAddress + numberOfRegisters - 1;
            List<SlaveResource> resources = _map
                .Where(r => r.SlaveAddress == unitId)
                .Where(r => whole
                    ? r.RegisterAddress >= startAddress && r.RegisterAddress + r.NumberOfRegisters - 1 <= endAddress
                    : r.RegisterAddress <= endAddress && r.RegisterAddress + r.NumberOfRegisters - 1 >= startAddress)
                .ToList();

            for (int address = startAddress; address <= endAddress; address++)
            {
                if (!resources.Any(r => address >= r.RegisterAddress && address < r.RegisterAddress + r.NumberOfRegisters))
                {
                    throw new SlaveException(SlaveExceptionCode.IllegalDataAddress, string.Format("Register {0} of device {1} is not mapped.", address, unitId));
                }
            }
            return resources;
        }

        private static decimal GetValue(SlaveRegisterFormat format, byte[] registers, int offset)
        {
            if (format == SlaveRegisterFormat.IEEE754)
            {
                var bytes = new[] { registers[offset], registers[offset + 1], registers[offset + 2], registers[offset + 3] };
                if (BitConverter.IsLittleEndian)
                {
                    Array.Reverse(bytes);
                }
                return (decimal)BitConverter.ToSingle(bytes, 0);
            }
            return (short)((registers[offset] << 8) | registers[offset + 1]);
        }
    }
}
