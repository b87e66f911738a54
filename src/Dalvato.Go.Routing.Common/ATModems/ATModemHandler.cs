using System;
using System.IO.Ports;
using System.Text.RegularExpressions;
using System.Threading;
using Dalvato.Go.BusinessObjects.Settings;

namespace Dalvato.Go.Routing.Common.ATModems
{
    /// <summary>
    /// Talks AT commands to the modem on one serial port: opens the port, sends commands and
    /// waits for the modem's final answer (OK or ERROR).
    /// </summary>
    public class ATModemHandler
    {
        const int AnswerTimeoutMs = 2000;
        readonly string _comName;
        SerialPort _port;

        public ATModemHandler(string comName)
        {
            _comName = comName;
        }

        /// <summary>
        /// Opens the port with the given settings; true when the modem answers OK to AT.
        /// </summary>
        public bool Start(FullSerialPortSettings settings)
        {
            try
            {
                _port = settings == null
                    ? new SerialPort(_comName)
                    : new SerialPort(_comName, settings.BaudRate, settings.Parity, settings.DataBits, settings.StopBits);
                _port.ReadTimeout = _port.WriteTimeout = AnswerTimeoutMs;
                _port.Open();
                return Command("AT\r\n") != null;
            }
            catch (Exception)
            {
                DiscardModem();
                return false;
            }
        }

        public void SendInitString(string initString)
        {
            Command(initString);
        }

        /// <summary>
        /// Leaves data mode (guarded +++) and hangs up any call.
        /// </summary>
        public void ForcedHangup()
        {
            if (_port == null || !_port.IsOpen) return;
            Thread.Sleep(1000);
            _port.Write("+++");
            Thread.Sleep(1000);
            Command("ATH\r\n");
        }

        /// <summary>
        /// The received signal strength (AT+CSQ) in percent; 0 when unknown.
        /// </summary>
        public int ProbeFieldStrength()
        {
            var answer = Command("AT+CSQ\r\n");
            var match = answer == null ? null : Regex.Match(answer, @"\+CSQ:\s*(\d+)");
            if (match == null || !match.Success) return 0;
            var rssi = int.Parse(match.Groups[1].Value);
            return rssi > 31 ? 0 : rssi * 100 / 31;
        }

        public void DiscardModem()
        {
            try { _port?.Close(); } catch (Exception) { }
            _port?.Dispose();
            _port = null;
        }

        /// <summary>
        /// Sends a command and returns what the modem answered up to OK, or null on ERROR,
        /// timeout or a closed port.
        /// </summary>
        string Command(string command)
        {
            if (_port == null || !_port.IsOpen) return null;
            try
            {
                _port.DiscardInBuffer();
                _port.Write(command);
                var answer = string.Empty;
                var deadline = DateTime.UtcNow.AddMilliseconds(AnswerTimeoutMs);
                while (DateTime.UtcNow < deadline)
                {
                    answer += _port.ReadExisting();
                    if (answer.Contains("OK\r")) return answer;
                    if (answer.Contains("ERROR")) return null;
                    Thread.Sleep(50);
                }
            }
            catch (Exception) { }
            return null;
        }
    }
}
