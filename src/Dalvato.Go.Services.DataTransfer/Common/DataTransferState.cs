/*
 * Frames, checks and dispatches packets for the data transfer protocol and builds the packets each
 * state sends. A packet is a 13-byte preamble (2-byte message id, 7-byte sending time, 4-byte
 * total size), one command byte, the data, and a 4-byte CRC. SpecializedProcessReceived extracts a
 * packet, verifies its CRC and hands it to ProcessCommand, which routes it by command byte to the
 * handlers the derived state returns from GetCommandProcessors; the state a handler returns
 * becomes the next state. For sending, a derived state calls ScheduleSending, which stores the
 * command and data and raises HasSending. SpecializedProcessSending later puts a fresh time and
 * the size in front of them.
 */
using System;
using System.Collections.Generic;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Services.Common;
using Dalvato.Go.Trace;
using Dalvato.Go.Constants;
using Dalvato.Go.Common.DataTypes;
using System.IO;
using Dalvato.Utils.ZipManager.Zip;

namespace Dalvato.Go.Services.DataTransfer.Common
{
    using Sp = Go.Services.Common.Protocol;

    /// <summary>
    /// Define states for data transfer connection.
    /// </summary>
    public abstract class DataTransferState : ProtocolState
    {
        #region Private member variables

        /// <summary>
        /// Computer for CRC.
        /// </summary>
        private static readonly PolynomialCrc CrcComputer = new PolynomialCrc(0xEDB88320, 0xFFFFFFFF);

        /// <summary>
        /// Entry name written into every compressed body; Decompress ignores entry names and only
        /// checks that there is exactly one entry.
        /// </summary>
        private const string CompressedDataFakeFilename = "data";
        private const int CompressionLevel = 1;
        /// <summary>
        /// Command byte to handler table, built once by the constructor and searched in order by
        /// ProcessCommand, so the first entry with a given code wins.
        /// </summary>
        private readonly List<Dalvato.Go.Common.DataTypes.Pair<byte, SpecializedCommandProcessor>> _commandProcessors;

        /// <summary>
        /// Offsets worked from the sizes below: session takes no bytes, so the message id is at 0,
        /// sending time at 2 and size at 9, giving a 13-byte preamble with the command byte at 13
        /// and data from 14.
        /// </summary>
        private const int PositionOfCommand = 13;
        private const int PositionOfData = 14;
        private const int PositionOfMessageId = PositionOfSession + SizeOfSession;
        private const int PositionOfSession = 0;
        private const int PositionOfSize = PositionOfSendingTime + SizeOfTime;
        private const int PositionOfSendingTime = PositionOfSession + SizeOfSession + SizeOfMessageId;
        /// <summary>
        /// Payload (command byte followed by data) of the last scheduled packet; null until
        /// ScheduleSending is first called and kept after sending, which lets ScheduleRetry send it
        /// again.
        /// </summary>
        private ChainOfArrays<byte> _sendingData;
        private const int SizeOfCommand = 1;
        private const int SizeOfCrc = 4;
        private const int SizeOfDay = 1;
        private const int SizeOfHour = 1;
        private const int SizeOfMessageId = 2; // SequenceNumberSize
        private const int SizeOfMinute = 1;
        private const int SizeOfMonth = 1;
        private const int SizeOfPreamble = PositionOfSession + SizeOfSession + SizeOfMessageId + SizeOfTime + SizeOfSize;
        private const int SizeOfSecond = 1;
        private const int SizeOfSession = 0;
        private const int SizeOfSize = 4;
        /// <summary>
        /// 2 year bytes plus one byte each for month, day, hour, minute and second gives 7.
        /// </summary>
        protected const int SizeOfTime = SizeOfYear + SizeOfMonth + SizeOfDay + SizeOfHour + SizeOfMinute + SizeOfSecond;
        private const int SizeOfYear = 2;
        #endregion
        #region Constructors

        /// <summary>
        /// Default Constructor.
        /// </summary>
        protected DataTransferState()
        {
            // GetCommandProcessors is virtual and runs here, before any derived constructor body,
            // so an override must not depend on fields a derived constructor sets.
            _commandProcessors = GetCommandProcessors();
            var info = "Entering " + GetType().Name;
            Trace.Tracer.Trace(Trace.TraceScopeExtender.Scope(Trace.TraceLevel.S5, Constants.TraceScopes.Services), info);
        }

        #endregion
        #region Protected properties

        /// <summary>
        /// Size of the CRC.
        /// </summary>
        protected override int CrcSize
        {
            // Four bytes, matching the trailer that SpecializedProcessReceived leaves out when it
            // works out the data size.
            get { return SizeOfCrc; }
        }

        #endregion
        #region Private methods

        /// <summary>
        /// Process a command.
        /// </summary>
        /// <param name="fullPacket">Data.</param>
        /// <param name="sizeOfData">Command size.</param>
        /// <returns>Validation status.</returns>
        private Validation ProcessCommand(byte[] fullPacket, int sizeOfData)
        {
            // The command byte sits right after the 13-byte preamble; sizeOfData excludes
            // preamble, command and CRC, so a handler's data runs from PositionOfData for
            // sizeOfData bytes.
            var command = fullPacket[PositionOfCommand];
            foreach (var processor in _commandProcessors)
            {
                if (processor.FirstItem == command)
                {
                    var next = processor.SecondItem(fullPacket, PositionOfData, sizeOfData);
                    // A handler returning null rejects the packet as Bad; any non-null state, this
                    // one included, becomes the next state.
                    if (next != null)
                    {
                        SetNext(next);
                        return Validation.Valid;
                    }
                    return Validation.Bad;
                }
            }
            // An unknown command code is Bad as well.
            return Validation.Bad;
        }

        #endregion
        #region Protected methods

        /// <summary>
        /// Reads the 7-byte date written by DateToBytes from position: year in 2 bytes, then month,
        /// day, hour, minute and second in one byte each.
        /// </summary>
        public static DateTime? BytesToDateTime(byte[] array, int position)
        {
            var year = BytesToNumber(array, position, SizeOfYear);
            position += SizeOfYear;
            var month = BytesToNumber(array, position, SizeOfMonth);
            position += SizeOfMonth;
            var day = BytesToNumber(array, position, SizeOfDay);
            position += SizeOfDay;
            var hour = BytesToNumber(array, position, SizeOfHour);
            position += SizeOfHour;
            var minute = BytesToNumber(array, position, SizeOfMinute);
            position += SizeOfMinute;
            var second = BytesToNumber(array, position, SizeOfSecond);
            // Out-of-range fields such as month 0, hour 24 or day 30 with month 2 make the
            // DateTime constructor throw; the caught exception becomes null so the caller can
            // reject the packet.
            try
            {
                return new DateTime((int)year, (int)month, (int)day, (int)hour, (int)minute, (int)second);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Decompress compressed data.
        /// </summary>
        /// <param name="data">Body.</param>
        /// <returns>Decompressed body.</returns>
        public static byte[] Decompress(byte[] data)
        {
            // Accepts an archive with a single entry, the shape Compress produces; a second entry
            // or any exception yields null.
            using (var memoryStream = new MemoryStream(data))
            {
                MemoryStream memoryStreamOut = null;
                ZipFile zipFile = null;
                try
                {
                    zipFile = new ZipFile(memoryStream);
                    var first = true;
                    foreach (ZipEntry zipEntry in zipFile)
                    {
                        // On a second entry the loop stops and null is returned even though the
                        // first entry was already extracted.
                        if (!first)
                        {
                            Tracer.Trace(TraceLevel.S1, "Data transfer zipped data must contain just one file");
                            data = null;
                            break;
                        }
                        first = false;
                        var zipStream = zipFile.GetInputStream(zipEntry);
                        // The entry is copied in 1024-byte blocks until Read returns 0 or less,
                        // then the whole output is copied into a new array that replaces data.
                        var buffer = new byte[1024];
                        memoryStreamOut = new MemoryStream();
                        while (true)
                        {
                            var length = zipStream.Read(buffer, 0, buffer.Length);
                            if (length <= 0)
                            {
                                break;
                            }
                            memoryStreamOut.Write(buffer, 0, length);
                        }
                        data = new byte[memoryStreamOut.Length];
                        memoryStreamOut.Seek(0, SeekOrigin.Begin);
                        memoryStreamOut.Read(data, 0, data.Length);
                    }
                }
                catch (Exception e)
                {
                    Tracer.Trace(TraceLevel.S1, "An exception was raised while decompressing a data transfer request", e);
                    data = null;
                }
                finally
                {
                    if (zipFile != null)
                    {
                        zipFile.Close();
                    }
                    if (memoryStreamOut != null)
                    {
                        memoryStreamOut.Close();
                    }
                    memoryStream.Close();
                }
                // If the archive has no entries the loop body never runs and the input bytes are
                // returned unchanged.
                return data;
            }
        }

        /// <summary>
        /// Decodes a string starting at position through StringHelper.Utf8ToString, which advances
        /// pos; utf8Size reports how many bytes were consumed so the caller can step past the
        /// string.
        /// </summary>
        protected static string BytesToString(byte[] array, int position, out int utf8Size)
        {
            var pos = position;
            var result = StringHelper.Utf8ToString(array, ref pos);
            utf8Size = pos - position;
            return result;
        }

        /// <summary>
        /// Compress data body. The virtual filename is "data"
        /// </summary>
        /// <param name="data">Data body.</param>
        /// <returns>Compressed body.</returns>
        protected static byte[] Compress(byte[] data)
        {
            // Builds an in-memory archive with one entry named by CompressedDataFakeFilename; on
            // any exception the message is traced and null is returned.
            MemoryStream memoryStream = null;
            ZipOutputStream zipOutputStream = null;
            try
            {
                memoryStream = new MemoryStream();
                zipOutputStream = new ZipOutputStream(memoryStream);
                zipOutputStream.SetLevel(CompressionLevel); // Unrealistic to support compression level for a portable device with not enough processing power
                const string entryName = CompressedDataFakeFilename;
                // Size and CRC are set on the entry from the uncompressed data before PutNextEntry
                // writes it.
                var zipEntry = new ZipEntry(entryName) { DateTime = DateTime.Now, Size = data.Length };
                var crc = new Crc32();
                crc.Reset();
                crc.Update(data);
                zipEntry.Crc = crc.Value;
                zipOutputStream.PutNextEntry(zipEntry);
                zipOutputStream.Write(data, 0, data.Length);
                data = null; //we copied body to zipOutputStream so we don't need it in the meantime
                // Finish is called before the stream is read back, so the copied bytes include
                // everything the zip stream wrote for the archive.
                zipOutputStream.Finish();
                // Writing left the position at the end, so it is moved back to the start before
                // copying out.
                memoryStream.Seek(0, SeekOrigin.Begin);
                var bytes = new byte[memoryStream.Length];
                memoryStream.Read(bytes, 0, bytes.Length);
                return bytes;
            }
            catch (Exception e)
            {
                Tracer.Trace(TraceLevel.S1, e.Message);
                return null;
            }
            finally
            {
                if (memoryStream != null)
                {
                    memoryStream.Close();
                    memoryStream = null;
                }
                if (zipOutputStream != null)
                {
                    zipOutputStream.Flush();
                    zipOutputStream.Close();
                    zipOutputStream = null;
                }
            }
        }

        /// <summary>
        /// Build 7 bytes field with the required date.
        /// </summary>
        /// <param name="date">Date to build.</param>
        /// <returns>Array of bytes.</returns>
        protected static byte[] DateToBytes(DateTime date)
        {
            // Field sizes add up to 2 + 1 + 1 + 1 + 1 + 1 = 7 bytes, year first and second last,
            // the order BytesToDateTime reads them in.
            var data = new ChainOfArrays<byte> { 
                NumberToBytes(date.Year, SizeOfYear), 
                NumberToBytes(date.Month, SizeOfMonth), 
                NumberToBytes(date.Day, SizeOfDay), 
                NumberToBytes(date.Hour, SizeOfHour), 
                NumberToBytes(date.Minute, SizeOfMinute), 
                NumberToBytes(date.Second, SizeOfSecond) 
            };
            return data.MergeAll();
        }

        /// <summary>
        /// Add the CRC32.
        /// </summary>
        /// <param name="bytes">Data to add CRC.</param>
        protected override void AddCrc(byte[] bytes)
        {
            // Uses the shared CrcComputer in Full mode over the whole array, the same instance and
            // mode that Verify32Bit uses on received packets.
            CrcComputer.ComputeAndAdd32bit(bytes, bytes.Length, CrcMode.Full);
        }

        /// <summary>
        /// Get the command processors list.
        /// </summary>
        /// <returns>Command processors list.</returns>
        protected abstract List<Dalvato.Go.Common.DataTypes.Pair<byte, SpecializedCommandProcessor>> GetCommandProcessors();

        /// <summary>
        /// Schedule a retry.
        /// </summary>
        protected void ScheduleRetry()
        {
            // Only raises HasSending; _sendingData is left as it is, so the next send rebuilds the
            // previous payload with a fresh timestamp.
            HasSending = true;
        }

        /// <summary>
        /// Schedule sending.
        /// </summary>
        protected void ScheduleSending(byte commandCode, byte[] data)
        {
            // Replaces any earlier scheduled payload; the command byte goes first so it lands at
            // PositionOfCommand once the header is put in front.
            _sendingData = new ChainOfArrays<byte> { new [] { commandCode }, data };
            HasSending = true;
        }

        /// <summary>
        /// Schedule sending.
        /// </summary>
        /// <param name="commandCode">Command code.</param>
        protected void ScheduleSending(byte commandCode)
        {
            // With no data the payload is the command byte alone, so the size field becomes 13 + 1
            // + 4 = 18.
            ScheduleSending(commandCode, new byte[0]);
        }

        /// <summary>
        /// Clean after an interruption.
        /// </summary>
        protected override void SpecializedProcessInterruption()
        {
        }

        /// <summary>
        /// Process received data.
        /// </summary>
        /// <param name="rx">Data.</param>
        /// <returns>Validation.</returns>
        protected override Validation SpecializedProcessReceived(ChainOfArrays<byte> rx)
        {
            // The preamble is read first to learn the full size; a null result is treated as not
            // enough bytes yet and returned as Incomplete.
            var packetPreamble = Sp.ExtractBytes(rx, SizeOfPreamble);
            if (packetPreamble == null)
            {
                Trace.Tracer.Trace(Trace.TraceScopeExtender.Scope(Trace.TraceLevel.S3, Constants.TraceScopes.Services), "No preamble.");
                return Validation.Incomplete;
            }
            // The sending time is only checked for being a valid date; its value is not used
            // otherwise here.
            var nullableSendingTime = BytesToDateTime(packetPreamble, PositionOfSendingTime);
            if (!nullableSendingTime.HasValue)
            {
                Trace.Tracer.Trace(Trace.TraceScopeExtender.Scope(Trace.TraceLevel.S3, Constants.TraceScopes.Services), "No or wrong timestamp.");
                return Validation.Bad;
            }
            // The size field counts the whole packet, preamble and CRC included, so this second
            // extraction takes the entire packet; null gives Partial.
            var sizeOfPacket = (int)BytesToNumber(packetPreamble, PositionOfSize, SizeOfSize);
            var fullPacket = Sp.ExtractBytes(rx, sizeOfPacket);
            if (fullPacket == null)
            {
                Trace.Tracer.Trace(Trace.TraceScopeExtender.Scope(Trace.TraceLevel.S3, Constants.TraceScopes.Services), "No inner packet.");
                return Validation.Partial;
            }
            // Example: a size field of 25 means 25 bytes are CRC-checked and ProcessCommand gets
            // 25 - 14 - 4 = 7 data bytes.
            if (CrcComputer.Verify32Bit(fullPacket, sizeOfPacket, CrcMode.Full))
            {
                return ProcessCommand(fullPacket, sizeOfPacket - PositionOfData - SizeOfCrc);
            }
            Trace.Tracer.Trace(Trace.TraceScopeExtender.Scope(Trace.TraceLevel.S3, Constants.TraceScopes.Services), "Wrong CRC.");
            return Validation.Bad;
        }

        /// <summary>
        /// Build and transmit scheduled data.
        /// </summary>
        /// <returns>Data to send.</returns>
        protected override IEnumerable<byte[]> SpecializedProcessSending()
        {
            ChainOfArrays<byte> send = null;

            // Returns null while nothing has been scheduled.
            if (_sendingData != null)
            {
                send = new ChainOfArrays<byte>();
                send.AddRange(_sendingData);
                // The size counts the 13-byte preamble, the payload and the 4-byte CRC; for
                // ScheduleSending(0x30) with a 7-byte date the payload is 8 bytes and the size is
                // 13 + 8 + 4 = 25. The time is taken at send time.
                var header = new ChainOfArrays<byte> { DateToBytes(DateTime.Now), NumberToBytes(SizeOfPreamble + _sendingData.FullSize + SizeOfCrc, SizeOfSize) };
                send.InsertRange(0, header); // = header + _sendingData
            }
            return send;
        }
        #endregion
    }
}
