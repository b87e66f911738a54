namespace Dalvato.Go.DataAcquisition.Engine.Drivers
{
    using System.Linq;
    using Dalvato.Go.Constants.Enums;
    using Dalvato.Go.DataAcquisition.Common;
    using Dalvato.Go.DataAcquisition.Engine.Drivers.Detection;
    using Dalvato.Go.DataAcquisition.Engine.DataModels;
    using Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions;
    using Dalvato.Go.DataAcquisition.Engine.Drivers.RVD;

    /// <summary>
    /// The data models of a device built from the driver: the resources, network commands, RVD
    /// layout and parameters whose existence condition holds on the device's workspace.
    /// </summary>
    public partial class Driver
    {
        /// <summary>
        /// DriverFound once the driver's anagraphics are loaded.
        /// </summary>
        public DriverInfo DriverInfo => IsAnagraphicsLoaded ? DriverInfo.DriverFound : DriverInfo.DriverNotFound;

        /// <summary>
        /// The resources that exist on the device; false when the auto acquisition body can't be
        /// loaded or an existence condition can't be solved.
        /// </summary>
        public bool ExtractResources(out DataModelCollection resources, EWorkspace workspace)
        {
            resources = new DataModelCollection();
            if (!LoadBinaryDriverParts(DriverParts.AutoAcquisitionBody) || AutoAcquisitionBody?.Resources == null)
            {
                return false;
            }

            bool success = true;
            foreach (ResourceSpecification specification in AutoAcquisitionBody.Resources.Values)
            {
                bool? exists = specification.ExistenceCondition == null ? true : specification.ExistenceCondition.Solve(workspace);
                if (exists == null)
                {
                    success = false;
                    continue;
                }

                if (exists == true && specification.ExtractResource(out ResourceDataModel model, workspace.Device) && !resources.ContainsKey(model.Id))
                {
                    resources.Add(model.Id, model);
                }
            }

            return success;
        }

        /// <summary>
        /// The resources that exist on the device, and the ids of those whose existence depends on
        /// the device (they have an existence condition).
        /// </summary>
        public bool ExtractResources(out DataModelCollection resources, out System.Collections.Generic.HashSet<uint> dependingIds, EWorkspace workspace)
        {
            bool success = ExtractResources(out resources, workspace);
            dependingIds = new System.Collections.Generic.HashSet<uint>(AutoAcquisitionBody?.Resources?.Values.Where(item => item.ExistenceCondition != null).Select(item => item.Id) ?? Enumerable.Empty<uint>());
            return success;
        }

        /// <summary>
        /// The network commands that exist on the device, and the ids of those whose existence
        /// depends on the device.
        /// </summary>
        public bool ExtractNetworkCommands(out DataModelCollection commands, out System.Collections.Generic.HashSet<uint> dependingIds, EWorkspace workspace)
        {
            bool success = ExtractNetworkCommands(out commands, workspace);
            dependingIds = new System.Collections.Generic.HashSet<uint>(AutoAcquisitionBody?.NetCommands?.Values.Where(item => item.ExistenceCondition != null).Select(item => item.Id) ?? Enumerable.Empty<uint>());
            return success;
        }

        /// <summary>
        /// The tool the driver is used by (its parts are read for it).
        /// </summary>
        public Tool ToolInUse { get; set; }

        /// <summary>
        /// The position of the identity code among the models of the driver (the index of the
        /// model's default values); null when the driver doesn't name it.
        /// </summary>
        public int? GetIdentityCodeIndex(IdentityCode identityCode)
        {
            int index = 0;
            foreach (IdentityCode code in Anagraphics?.AnagraphicLookup?.Keys ?? Enumerable.Empty<IdentityCode>())
            {
                if (code.Equals(identityCode))
                {
                    return index;
                }

                index++;
            }

            return null;
        }

        /// <summary>
        /// The network commands that exist on the device.
        /// </summary>
        public bool ExtractNetworkCommands(out DataModelCollection commands, EWorkspace workspace)
        {
            commands = new DataModelCollection();
            if (!LoadBinaryDriverParts(DriverParts.AutoAcquisitionBody) || AutoAcquisitionBody?.NetCommands == null)
            {
                return false;
            }

            bool success = true;
            foreach (NetCommandSpecification specification in AutoAcquisitionBody.NetCommands.Values)
            {
                bool? exists = specification.ExistenceCondition == null ? true : specification.ExistenceCondition.Solve(workspace);
                if (exists == null)
                {
                    success = false;
                    continue;
                }

                if (exists == true && specification.ExtractNetCommand(out NetworkCommandModel model, workspace, this, true) && !commands.ContainsKey(model.Id))
                {
                    commands.Add(model.Id, model);
                }
            }

            return success;
        }

        /// <summary>
        /// The RVD layout of the items that exist on the device.
        /// </summary>
        public bool ExtractRDVLayout(out RVDLayout layout, EWorkspace workspace)
        {
            layout = new RVDLayout();
            if (!LoadBinaryDriverParts(DriverParts.RVD) || RVDBody?.Items == null)
            {
                return false;
            }

            bool success = true;
            foreach (RVDItemSpecification item in RVDBody.Items)
            {
                bool? exists = item.Existence == null ? true : item.Existence.Solve(workspace);
                if (exists == null)
                {
                    success = false;
                }
                else if (exists == true)
                {
                    success &= layout.AddItem(item);
                }
            }

            return success;
        }

        /// <summary>
        /// The addresses holding the values of the given parameter models.
        /// </summary>
        public static MemoryAddresses.MemoryAddressCollection GetParameterAddresses(DataModelCollection parameters)
        {
            var specifications = new System.Collections.Generic.List<ParameterSpecification>();
            foreach (IdCoreModel model in parameters?.Values ?? (System.Collections.Generic.IEnumerable<IdCoreModel>)new IdCoreModel[0])
            {
                if (model is ParameterDataModel parameter && parameter.Specification != null)
                {
                    specifications.Add(parameter.Specification);
                }
            }

            return GetParameterAddresses(specifications);
        }

        /// <summary>
        /// The parameters a user reads at the given level, as data models of the device.
        /// </summary>
        public DataModelCollection GetParameters(Device device, int readingLevel, int writingLevel)
        {
            var parameters = new DataModelCollection();
            var specifications = GetParameters();
            if (specifications == null)
            {
                return parameters;
            }

            foreach (ParameterSpecification specification in specifications.Values)
            {
                int[] accessClasses = specification.AccessClasses;
                bool readable = accessClasses == null || accessClasses.Length == 0 || accessClasses[0] <= readingLevel;
                if (!readable || parameters.ContainsKey(specification.Id))
                {
                    continue;
                }

                parameters.Add(specification.Id, new ParameterDataModel(device, specification));
            }

            return parameters;
        }
    }
}
