// Stand-in for an outside Modbus TCP field device, for tests: listens on 127.0.0.1 and answers
// Modbus TCP requests (MBAP header, any unit id) from the register map the test sets:
// 01 read coils, 02 read discrete inputs, 03 read holding registers, 04 read input registers,
// 05 write single coil, 06 write single register, 0F write multiple coils, 10 write multiple
// registers, 16 mask write register. Identification (2B/0E, individual access) answers with the
// value of an identification object the test sets, as the detection code reads it. An address
// not in the map gives exception 02, an unknown function exception 01.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ModbusDevice
{
    public sealed class ModbusDevice : IDisposable
    {
        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly object _sync = new object();
        private readonly List<TcpClient> _clients = new List<TcpClient>();
        private volatile bool _stopped;

        public ModbusDevice()
        {
            _listener.Start();
            new Thread(AcceptLoop) { IsBackground = true }.Start();
        }

        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

        public Dictionary<ushort, ushort> HoldingRegisters { get; } = new Dictionary<ushort, ushort>();
        public Dictionary<ushort, ushort> InputRegisters { get; } = new Dictionary<ushort, ushort>();
        public Dictionary<ushort, bool> Coils { get; } = new Dictionary<ushort, bool>();
        public Dictionary<ushort, bool> DiscreteInputs { get; } = new Dictionary<ushort, bool>();

        /// <summary>
        /// Identification objects (2B/0E) by object id.
        /// </summary>
        public Dictionary<byte, byte[]> IdentificationObjects { get; } = new Dictionary<byte, byte[]>();

        public void Dispose()
        {
            _stopped = true;
            _listener.Stop();
            lock (_clients)
            {
                foreach (TcpClient client in _clients)
                {
                    client.Close();
                }
            }
        }

        private void AcceptLoop()
        {
            while (!_stopped)
            {
                TcpClient client;
                try
                {
                    client = _listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }

                lock (_clients)
                {
                    _clients.Add(client);
                }

                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        private void Serve(TcpClient client)
        {
            try
            {
                using (client)
                {
                    NetworkStream stream = client.GetStream();
                    while (!_stopped)
                    {
                        byte[] header = ReadExactly(stream, 7);
                        int length = (header[4] << 8) | header[5];
                        byte[] pdu = ReadExactly(stream, length - 1);
                        byte[] reply = Answer(pdu);
                        byte[] frame = new byte[7 + reply.Length];
                        Array.Copy(header, frame, 4);
                        frame[4] = (byte)((reply.Length + 1) >> 8);
                        frame[5] = (byte)(reply.Length + 1);
                        frame[6] = header[6];
                        Array.Copy(reply, 0, frame, 7, reply.Length);
                        stream.Write(frame, 0, frame.Length);
                    }
                }
            }
            catch (Exception)
            {
                // The client went away or the device was stopped.
            }
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0)
                {
                    throw new EndOfStreamException();
                }

                read += n;
            }

            return buffer;
        }

        private byte[] Answer(byte[] pdu)
        {
            byte function = pdu[0];
            lock (_sync)
            {
                switch (function)
                {
                    case 0x01: return ReadBits(function, pdu, Coils);
                    case 0x02: return ReadBits(function, pdu, DiscreteInputs);
                    case 0x03: return ReadRegisters(function, pdu, HoldingRegisters);
                    case 0x04: return ReadRegisters(function, pdu, InputRegisters);
                    case 0x05:
                        if (!Coils.ContainsKey(Word(pdu, 1))) return Exception(function, 2);
                        Coils[Word(pdu, 1)] = pdu[3] == 0xFF;
                        return Copy(pdu, 5);
                    case 0x06:
                        if (!HoldingRegisters.ContainsKey(Word(pdu, 1))) return Exception(function, 2);
                        HoldingRegisters[Word(pdu, 1)] = Word(pdu, 3);
                        return Copy(pdu, 5);
                    case 0x0F: return WriteCoils(pdu);
                    case 0x10: return WriteRegisters(pdu);
                    case 0x16:
                        ushort address = Word(pdu, 1);
                        if (!HoldingRegisters.TryGetValue(address, out ushort current)) return Exception(function, 2);
                        ushort and = Word(pdu, 3), or = Word(pdu, 5);
                        HoldingRegisters[address] = (ushort)((current & and) | (or & ~and));
                        return Copy(pdu, 7);
                    case 0x2B: return Identification(pdu);
                    default: return Exception(function, 1);
                }
            }
        }

        private static ushort Word(byte[] data, int index) => (ushort)((data[index] << 8) | data[index + 1]);

        private static byte[] Copy(byte[] data, int count)
        {
            byte[] copy = new byte[count];
            Array.Copy(data, copy, count);
            return copy;
        }

        private static byte[] Exception(byte function, byte code) => new[] { (byte)(function | 0x80), code };

        private static byte[] ReadBits(byte function, byte[] pdu, Dictionary<ushort, bool> map)
        {
            ushort start = Word(pdu, 1), count = Word(pdu, 3);
            byte[] reply = new byte[2 + (count + 7) / 8];
            reply[0] = function;
            reply[1] = (byte)((count + 7) / 8);
            for (int i = 0; i < count; i++)
            {
                if (!map.TryGetValue((ushort)(start + i), out bool bit)) return Exception(function, 2);
                if (bit) reply[2 + i / 8] |= (byte)(1 << (i % 8));
            }

            return reply;
        }

        private static byte[] ReadRegisters(byte function, byte[] pdu, Dictionary<ushort, ushort> map)
        {
            ushort start = Word(pdu, 1), count = Word(pdu, 3);
            byte[] reply = new byte[2 + count * 2];
            reply[0] = function;
            reply[1] = (byte)(count * 2);
            for (int i = 0; i < count; i++)
            {
                if (!map.TryGetValue((ushort)(start + i), out ushort value)) return Exception(function, 2);
                reply[2 + i * 2] = (byte)(value >> 8);
                reply[3 + i * 2] = (byte)value;
            }

            return reply;
        }

        private byte[] WriteCoils(byte[] pdu)
        {
            ushort start = Word(pdu, 1), count = Word(pdu, 3);
            for (int i = 0; i < count; i++)
            {
                if (!Coils.ContainsKey((ushort)(start + i))) return Exception(0x0F, 2);
            }

            for (int i = 0; i < count; i++)
            {
                Coils[(ushort)(start + i)] = ((pdu[6 + i / 8] >> (i % 8)) & 1) == 1;
            }

            return Copy(pdu, 5);
        }

        private byte[] WriteRegisters(byte[] pdu)
        {
            ushort start = Word(pdu, 1), count = Word(pdu, 3);
            for (int i = 0; i < count; i++)
            {
                if (!HoldingRegisters.ContainsKey((ushort)(start + i))) return Exception(0x10, 2);
            }

            for (int i = 0; i < count; i++)
            {
                HoldingRegisters[(ushort)(start + i)] = Word(pdu, 6 + i * 2);
            }

            return Copy(pdu, 5);
        }

        private byte[] Identification(byte[] pdu)
        {
            if (pdu.Length < 4 || pdu[1] != 0x0E || !IdentificationObjects.TryGetValue(pdu[3], out byte[] value))
            {
                return Exception(0x2B, 2);
            }

            byte[] reply = new byte[9 + value.Length];
            reply[0] = 0x2B;
            reply[1] = 0x0E;
            reply[2] = pdu[2];
            reply[3] = 0x83;
            reply[4] = 0x00;
            reply[5] = 0x00;
            reply[6] = 0x01;
            reply[7] = pdu[3];
            reply[8] = (byte)value.Length;
            Array.Copy(value, 0, reply, 9, value.Length);
            return reply;
        }
    }
}
