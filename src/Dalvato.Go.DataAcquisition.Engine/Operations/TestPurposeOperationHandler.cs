/*
 * Sends a test request over a network interface and reports its string result back through an
 * event. Each PollKey call builds a fresh TestPurposeRequest from the values fixed at
 * construction, hands it to the interface, and waits for the request's completion event, which
 * copies the result into ModbusResult before notifying subscribers.
 */
using System;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Dalvato.Go.DataAcquisition.Engine.Requests;

namespace Dalvato.Go.DataAcquisition.Engine.Operations
{
	public class TestPurposeOperationHandler : IKeyPollingOperationHandler
	{
		private NetworkInterface parentNetworkInterface;

		private short testButtonCommand;

		private string address;

		private string value;

		private short numberOfByte;

		private short modbusUI;

		private string modbusResult;

		public string ModbusResult
		{
			get
			{
				return modbusResult;
			}
			set
			{
				modbusResult = value;
			}
		}

		public event EventHandler<EventArgs<IInterfaceKey>> InterfaceKeyPinged;

		public event EventHandler ModbusEventResult;

		public TestPurposeOperationHandler(NetworkInterface parentNetworkInterface, short testButtonCommand, string address, string value, short numberOfByte, short modbusUI)
		{
			this.parentNetworkInterface = parentNetworkInterface;
			this.testButtonCommand = testButtonCommand;
			this.address = address;
			this.value = value;
			this.numberOfByte = numberOfByte;
			this.modbusUI = modbusUI;
		}

		public void PollKey()
		{
			TestPurposeRequest testPurposeRequest = new TestPurposeRequest(parentNetworkInterface, testButtonCommand, address, value, numberOfByte, modbusUI);
			// Subscribing before sending ensures the completion callback is attached whenever the
			// request finishes.
			testPurposeRequest.CustomRequestComplete += OnCustomRequestComplete;
			parentNetworkInterface.sendRequest(testPurposeRequest);
		}

		private void OnCustomRequestComplete(object sender, EventArgs e)
		{
			// The cast assumes the sender is a TestPurposeRequest; the result is stored first so
			// subscribers can read ModbusResult when notified.
			ModbusResult = ((TestPurposeRequest)sender).ModbusResult;
			OnModbusEventResult(ModbusResult);
		}

		private void OnModbusEventResult(string result)
		{
			if (ModbusEventResult != null)
			{
				// The event carries empty arguments, so subscribers get the result from
				// ModbusResult rather than from the event.
				ModbusEventResult(this, new EventArgs());
			}
		}
	}
}
