using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Dalvato.Go.DataAcquisition.Engine.DataModels;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions;
using Dalvato.Go.DataAcquisition.Engine.Operations;
using Dalvato.Go.DataAcquisition.Engine.Requests.Replies;

namespace Dalvato.Go.DataAcquisition.Engine.Requests
{
    /// <summary>
    /// Writes parameter values of a device for a parameter operation: the driver's writing
    /// program runs first (it may unlock the device), then the values are written where the
    /// parameters' coordinates say, and the operation learns which were written.
    /// </summary>
    internal class WriteParameters : DeviceRequest<Device>
    {
        private readonly ParameterOperationHandler _handler;
        private readonly IDictionary<uint, IDataValue> _values;
        private readonly object _sync = new object();
        private IDictionary<uint, bool> _results;
        private WriteDataValuesRequest _writeRequest;

        public WriteParameters(ParameterOperationHandler handler, IDictionary<uint, IDataValue> values)
            : base(handler.ParentDevice)
        {
            _handler = handler;
            _values = values;
        }

        protected override void CustomizedStartProcessing()
        {
            // The writing program waits for the field bus, so it runs outside the engine's turn.
            Task.Run(() =>
            {
                EProgram program = _handler.WritingProgram;
                if (program != null && !program.Run(ParentDevice.GlobalWorkspace, AllowFieldAccess.Yes))
                {
                    SetResults(_values.Keys.ToDictionary(id => id, id => false));
                    return;
                }

                var ids = new List<uint>();
                var pairs = new List<Pair<AccessCoordinates, DataValue>>();
                var results = new Dictionary<uint, bool>();
                foreach (KeyValuePair<uint, IDataValue> item in _values)
                {
                    var specification = (_handler.DataModels != null && _handler.DataModels.TryGetValue(item.Key, out IdCoreModel model)) ? (model as ParameterDataModel)?.Specification : null;
                    if (specification?.ValueAccessCoordinates == null || !specification.IsWritable || !(item.Value is DataValue value))
                    {
                        results[item.Key] = false;
                        continue;
                    }

                    ids.Add(item.Key);
                    pairs.Add(new Pair<AccessCoordinates, DataValue>(specification.ValueAccessCoordinates, value));
                }

                if (pairs.Count == 0)
                {
                    SetResults(results);
                    return;
                }

                _writeRequest = new WriteDataValuesRequest(ParentDevice, pairs, PriorityQueueLevel.InstantAction);
                _writeRequest.WriteComplete += (sender, e) =>
                {
                    for (int i = 0; i < ids.Count; i++)
                    {
                        results[ids[i]] = e.Value == null || i >= e.Value.Length || !e.Value[i];
                    }

                    SetResults(results);
                };
                ParentNetworkInterface.SendDamRequest(_writeRequest);
            });
        }

        protected override DamReply FinalizeAndGetReply()
        {
            IDictionary<uint, bool> results;
            lock (_sync)
            {
                results = _results;
            }

            if (results == null)
            {
                return null;
            }

            _handler.RaiseWritingTerminated(results);
            return new EmptyDamReply(ParentNetworkInterface);
        }

        protected override void CustomizedKill()
        {
            _writeRequest?.Kill();
        }

        private void SetResults(IDictionary<uint, bool> results)
        {
            lock (_sync)
            {
                _results = results;
            }
        }
    }

    /// <summary>
    /// Reads parameter values of a device for a parameter operation (after the driver's reading
    /// program), and hands the values read to the operation.
    /// </summary>
    internal class ExternalReadParametersRequest : ReadParametersRequest<Device>
    {
        private readonly ParameterOperationHandler _handler;
        private readonly List<uint> _ids;

        public ExternalReadParametersRequest(ParameterOperationHandler handler, List<uint> ids)
            : base(handler.ParentDevice, PriorityQueueLevel.InstantAction)
        {
            _handler = handler;
            _ids = ids;
            _parameters = new DataModelCollection();
            foreach (uint id in ids)
            {
                if (handler.DataModels != null && handler.DataModels.TryGetValue(id, out IdCoreModel model) && !_parameters.ContainsKey(id))
                {
                    _parameters.Add(id, model);
                }
            }
        }

        protected override DamReply MultiAddressRequestFinalizer(Drivers.MemoryAddresses.MemoryMap map)
        {
            var values = new Conversion.DataValueDictionary();
            foreach (KeyValuePair<uint, IdCoreModel> item in _parameters)
            {
                var parameter = item.Value as ParameterDataModel;
                byte[] raw = parameter?.Specification?.ValueAccessCoordinates?.ExtractValue(map);
                if (raw == null)
                {
                    continue;
                }

                DataValue value = parameter.CreateDataValue();
                value.RawBytes = raw;
                values[item.Key] = value;
            }

            _handler.RaiseReadingTerminated(values, _ids);
            return new EmptyDamReply(ParentNetworkInterface);
        }
    }
}
