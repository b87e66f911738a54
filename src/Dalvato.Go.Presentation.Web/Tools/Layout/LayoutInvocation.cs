/*
 * Serves the requests a layout page sends. Process marks user activity, finds the layout from the
 * numeric "id" parameter, then picks a handler by the "req" parameter while holding a per-instance
 * lock. The handlers refresh device resources, gather widget values, run a command, write a
 * parameter, start a forced parameter read, or reset the layout collection. Most handlers write a
 * JSON object to Response. Exceptions thrown inside a handler are traced, not passed on. AddWidget
 * is the shared step that copies a widget's text, numeric and image values into a response set,
 * using the widget key as a string.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using Dalvato.Go.Business;
using Dalvato.Go.Business.Data;
using Dalvato.Go.Business.Network;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Users;
using Dalvato.Go.Constants;
using Dalvato.Go.Dictionary;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Trace;

#endregion

namespace Dalvato.Go.Presentation.Web.Tools.Layout
{
	public class LayoutInvocation : WebRemoteInvocation
	{
		internal static readonly System.Web.Script.Serialization.JavaScriptSerializer JsSerializer =
			new System.Web.Script.Serialization.JavaScriptSerializer();


		#region Members

		/// <summary>
		/// Lock object for this instance only, so it serializes handler calls only within the same
		/// LayoutInvocation.
		/// </summary>
		private readonly object _synch = new object();

		/// <summary>
		/// Set by Process before any handler runs; every handler reads it without a null check.
		/// </summary>
		private LayoutHandler _layout;

		#endregion

		#region Public Properties

		public override bool IsSingleInstance
		{
			get { return false; }
		}

		public override string Key
		{
			get { return "LayoutInvocation"; }
		}

		#endregion

		#region Non-public Methods

		/// <summary>
		/// Adds each variant only when it is not null, so a widget with only text contributes one
		/// entry. Keys for which the layout returns null add nothing.
		/// </summary>
		private void AddWidget(int widgetKey, ResponseResourceValueSet set)
		{
			var w = _layout[widgetKey];
			if (w == null)
				return;
			var strKey = widgetKey.ToString();
		    var varText = w.VariantText;
		    var varNum = w.VariantNumeric;
		    var varImg = w.VariantImage;
		    if (varText != null)
		        set.Text.Add(strKey, varText);
		    if (varNum != null)
		        set.Numeric.Add(strKey, varNum);
		    if (varImg != null)
		        set.Image.Add(strKey, varImg);
		}

		/// <summary>
		/// Only a non-null "id" that resolves to a layout reaches the dispatch; otherwise nothing
		/// is written to the response.
		/// </summary>
		protected override void Process()
		{
            Session.UserActivityDetected();
            
            string strLayoutId = Request["id"] as string;
            if (strLayoutId == null)
                return;

            // This conversion is outside any try block, so a non-numeric id throws out of Process
            // instead of being traced.
            int layoutId = Convert.ToInt32(strLayoutId);
            _layout = LayoutCollection.Instance.Get(layoutId);
            if (_layout == null)
                return;

            lock (_synch)
            {
                var req = Request["req"] as string;
                // An unknown or missing "req" value matches no case, and the request ends with an
                // empty response.
                switch (req)
                {
                    case "dev":
                        ProcessDeviceUpdateRequest();
                        break;

                    case "chevron":
                        ProcessChevronRequest();
                        break;

                    case "cmd":
                        ProcessCommandRequest();
                        break;

                    case "pw":
                        ProcessParameterWritingRequest();
                        break;

                    case "pr":
                        ProcessForcedParameterReading();
                        break;

                    // Resets the whole collection, not just the current layout, and writes no
                    // response.
                    case "rebuild":
                        LayoutCollection.Instance.Reset();
                        break;
                }
            }
		}

	    /// <summary>
	    /// Collects the values of a span of widget keys given as "first-last" and writes them as
	    /// one JSON set, so the client can refresh part of the layout per poll.
	    /// </summary>
	    private void ProcessChevronRequest()
	    {
	        try
	        {
	            var strKeys = Request["keys"] as string;
	            if (strKeys == null)
	                return;

	            // A string with no dash gives a single element, so "5" selects only key 5. An
	            // empty string gives one empty element, which fails to convert and is traced.
	            var keys = strKeys.Split('-');
	            int firstKey = 0, lastKey = _layout.WidgetMap.Count;
	            if (keys.Length >= 2)
	            {
	                firstKey = Convert.ToInt32(keys[0]);
	                lastKey = Convert.ToInt32(keys[1]);
	            }
	            else if (keys.Length >= 1)
	                firstKey = lastKey = Convert.ToInt32(keys[0]);

	            // Flags the response while the layout is reading parameters.
	            var response = new ResponseResourceValueSet { AcceleratePolling = _layout.IsReadingParameters };
	            // The successor function steps the range through consecutive integer keys.
	            var range = new RangeSet<int>(key => key + 1);
	            if (firstKey <= lastKey)
	            {
	                range.AddRange(firstKey, lastKey);
	            }
	            else
	            {
	                // A reversed span wraps around the end of the map. With 10 widgets, "8-2" adds
	                // 8 through the map count and then 0 through 2.
	                range.AddRange(firstKey, _layout.WidgetMap.Count);
	                range.AddRange(0, lastKey);
	            }
	            foreach (int key in range)
	            {
	                AddWidget(key, response);
	            }
            
	            Response.Write(response.ToJson());
	        }
	        catch (Exception ex)
	        {
	            Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Web), this, "ProcessChevronRequest()",
	                         null, "An error has occurred.", ex);
	        }
	    }

	    /// <summary>
	    /// Always writes a result. It starts as a failure with the "error" class and switches to
	    /// done only after a successful execution.
	    /// </summary>
	    private void ProcessCommandRequest()
		{
            var responseJson = new ResponseCommandExecution { Result = DictionaryConstants.FAILED[CultureInfo], CssClass = "error" };

            try
            {
				// Get the command button indetified by the given key and chech for its validity.
                var resultExecuted = false;
                var strKey = Request["key"] as string;
                if (strKey != null)
                {
                    // int.Parse throws on a bad key; the catch below traces it and the failure
                    // result is still written.
                    var intKey = int.Parse(strKey);
                    var widget = _layout.WidgetMap[intKey];
                    if (widget is LayoutCommandButton)
                    {
                        var commandButton = (LayoutCommandButton)widget;
                        if (commandButton.Device != null)
                        {
                            var command = commandButton.Device
                                                       .GetCommandInstance(commandButton.DeviceCommandDescriptor);
                            // A missing or non-executable command leaves resultExecuted false, so
                            // the failure result is kept.
                            if (command != null && command.CanExecute)
                            {
                                resultExecuted = command.Execute(GenericSettings.CommandExecutionTimeout);
                            }

                            if (resultExecuted)
                            {
                                // Resources are refreshed before values are collected, so the
                                // returned values show the state after the command.
                                commandButton.Device.UpdateResources();

                                responseJson.Result = DictionaryConstants.DONE[CultureInfo];
                                responseJson.CssClass = "ok";

                                // Returns every widget that shares the button's device
                                // coordinates, not just the button itself.
                                var widgets = from w in _layout.WidgetMap
                                              where w.DeviceCoordinates == commandButton.DeviceCoordinates
                                              select w.Key;

                                foreach (var widgetCapsule in widgets)
                                    AddWidget(widgetCapsule, responseJson.ResourceValues);
                            }
                        }
                    }
                }
			}
			catch (Exception ex)
			{
                Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Web), this, "ProcessCommandRequest()",
                             null, "An error has occurred.", ex);
			}

            Response.Write(responseJson.ToJson());
		}

		/// <summary>
		/// Refreshes one widget's device and returns the values of all its widgets. A missing key
		/// or widget returns without writing anything.
		/// </summary>
		private void ProcessDeviceUpdateRequest()
		{
            try
            {
                var strKey = Request["key"] as string;
                if (strKey == null)
                    return;

                var key = Convert.ToInt32(strKey);
                var widget = _layout.WidgetMap[key];
                if (widget == null)
                    return;

                widget.Device.UpdateResources();

                // Matches on the Device reference, unlike the command and write handlers, which
                // match on DeviceCoordinates.
                var widgets = from w in _layout.WidgetMap
                              where w.Device == widget.Device
                              select w;

                var response = new ResponseResourceValueSet { AcceleratePolling = _layout.IsReadingParameters };
                foreach (var w in widgets)
                {
                    AddWidget(w.Key, response);
                }

                Response.Write(response.ToJson());
            }
            catch (Exception ex)
            {
                Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Web), this, "ProcessDeviceUpdateRequest()",
                             null, "An error has occurred.", ex);
            }
		}

		/// <summary>
		/// Only starts the read and writes nothing. Later "dev" and "chevron" responses carry
		/// AcceleratePolling while IsReadingParameters is true.
		/// </summary>
		private void ProcessForcedParameterReading()
		{
            try {
                _layout.StartReadingParameters();
            }
            catch (Exception ex)
            {
                Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Web), this, "ProcessForcedParameterReading()",
                             null, "An error has occurred.", ex);
            }
		}

		/// <summary>
		/// Writes the value from the "value" parameter to the widget's parameter. The result starts
		/// as an error and is replaced by a more specific message or by done.
		/// </summary>
		private void ProcessParameterWritingRequest()
		{
            var responseJson = new ResponseParameterReadingExecution
                {
                    Result = DictionaryConstants.ERROR[CultureInfo],
                    CssClass = "error"
                };

            try
            {
                var strKey = Request["key"] as string;
                // "value" is only read when a key is present; a missing key or value keeps the
                // error result.
                var value = strKey != null ? Request["value"] as string : null;
                if (strKey != null && value != null)
                {
                    var key = int.Parse(strKey);
                    var widget = _layout.WidgetMap[key];
                    if (widget != null)
                    {
                        var parameter = widget.Parameter;
                        if (parameter == null)
                        {
                            responseJson.Result = string.Format(DictionaryConstants.NO_VALID_PARAMETER_FOUND_FOR_LABEL_X[CultureCode],
                                                                widget.ParameterLabel);
                        }
                        else if (!parameter.CanBeModified)
                        {
                            responseJson.Result = DictionaryConstants.PARAMETER_IS_READONLY[CultureCode];
                        }
                        else
                        {
                            // no-unit value, used to avoid MU issue (writing the parameter with intuitive un). 
                            var mu = ResourceFormatter.
                                    MeasurementUnit(CultureInfo, parameter.MeasurementUnit).Trim();
                            // Removes the formatted unit text the user may have typed. With unit
                            // "V", "12 V" becomes "12 " before writing.
                            if (!string.IsNullOrEmpty(mu)) value = value.Replace(mu, string.Empty);

                            var result = widget.Device.WriteParameter(parameter.Label, value, CultureInfo, true);
                            // Only an Ok write result counts as done; any other result keeps the
                            // error text.
                            var done = result.Result == Business.Parameters.WriteReport.ParameterWriteResultParameter.Ok;

                            // The value is reported even when the write fails. "---" is shown when
                            // the device is offline or has no link.
                            responseJson.Value = widget.Device.IsOnline && !widget.Device.IsNoLink ? 
                                result.Value : "---";

                            if (done) 
                            {
                                widget.Device.UpdateResources();

                                responseJson.Result = DictionaryConstants.DONE[CultureCode];
                                responseJson.CssClass = "ok";

                                // Collects from the widget's own handler map every widget at the
                                // same device coordinates, so related displays update together.
                                var widgets = from w in widget.Handler.WidgetMap
                                              where w.DeviceCoordinates == widget.DeviceCoordinates
                                              select w.Key;

                                foreach (var widgetCapsule in widgets)
                                    AddWidget(widgetCapsule, responseJson.ResourceValues);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Web), this, "ProcessParameterWritingRequest()",
                             null, "An error has occurred.", ex);
            }

            Response.Write(responseJson.ToJson());
        }

		#endregion
	}
}
