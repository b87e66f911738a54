using System.Linq;
using System.Threading.Tasks;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.DataAcquisition.Engine.DataModels;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions;
using Dalvato.Go.DataAcquisition.Engine.Requests.Replies;

namespace Dalvato.Go.DataAcquisition.Engine.Requests
{
    /// <summary>
    /// Runs a network command on its device: the command's writes in sequence order, each (when
    /// its access condition holds) building its value with its program on a workspace holding
    /// the arguments, and writing it where its coordinates say. ExecutionComplete tells whether
    /// every write went through.
    /// </summary>
    internal class NetworkCommandRequest : DeviceRequest<Device>
    {
        private readonly NetworkCommandModel _command;
        private readonly NetCommandArgumentCollection _arguments;
        private bool? _result;

        public NetworkCommandRequest(Device device, NetworkCommandModel command, NetCommandArgumentCollection arguments)
            : base(device)
        {
            _command = command;
            _arguments = arguments;
        }

        public event System.EventHandler<EventArgs<bool>> ExecutionComplete;

        protected override void CustomizedStartProcessing()
        {
            // The writes wait for the field bus, so they run outside the engine's turn.
            Task.Run(() => _result = RunWrites());
        }

        protected override DamReply FinalizeAndGetReply()
        {
            if (_result == null)
            {
                return null;
            }

            ExecutionComplete?.Invoke(this, new EventArgs<bool>(_result.Value));
            return new EmptyDamReply(ParentNetworkInterface);
        }

        private bool RunWrites()
        {
            var workspace = new EWorkspace(ParentDevice);
            foreach (var argument in _arguments.Values)
            {
                workspace.SetVariable(argument.Key, argument.Value);
            }

            foreach (string id in _command.CommandSpecification?.CommandsSequence ?? new System.Collections.Generic.List<string>())
            {
                WriteSpecification write = _command.WriteSpecifications?.FirstOrDefault(item => item.Id == id);
                if (write == null)
                {
                    return false;
                }

                if (write.AccessCondition != null && write.AccessCondition.SolveAsBoolean(workspace) != true)
                {
                    continue;
                }

                if (write.ValueBuildingProgram != null && !write.ValueBuildingProgram.Run(workspace, AllowFieldAccess.Yes))
                {
                    return false;
                }

                DataValue value = workspace.GetVariable(RpnConsts.LAST_VALUE_VARIABLE);
                if (write.ValueAccessCoordinates != null && value != null && !new WriteAccessValidator(0, ParentDevice).Write(write.ValueAccessCoordinates, value))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
