namespace Dalvato.Go.DataAcquisition.Engine.Operations
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Conversion;
    using Dalvato.Go.DataAcquisition.Common.Interfaces;
    using Dalvato.Go.DataAcquisition.Engine.DataModels;
    using Dalvato.Go.DataAcquisition.Engine.Drivers;
    using Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions;
    using Dalvato.Go.DataAcquisition.Engine.Requests;

    /// <summary>
    /// This class it's an implementation of IParameterOperationHandler
    /// <see cref="Dalvato.Go.DataAcquisition.Common.Interfaces.IParameterOperationHandler"/>
    /// </summary>
    public class ParameterOperationHandler : OperationHandler, IParameterOperationHandler
    {
        /// <summary>
        /// The reading level.
        /// </summary>
        private readonly int m_parametersReadingLevel;
        
        /// <summary>
        /// The writing level.
        /// </summary>
        private readonly int m_parametersWritingLevel;
        
        /// <summary>
        /// The _read parameters.
        /// </summary>
        private EProgram m_readProgram;
        
        /// <summary>
        /// The _write parameters.
        /// </summary>
        private EProgram m_writeProgram;

        /// <summary>
        /// The _parameters data models.
        /// </summary>
        private DataModelCollection m_parametersDataModels;

        /// <summary>
        /// The visible parameters data models.
        /// </summary>
        private DataModelList m_visibleParametersDataModels;

        /// <summary>
        /// The _groups.
        /// </summary>
        private List<string> m_groups;

        /// <summary>
        /// The _user parameters.
        /// </summary>
        private Dictionary<string, IList<IDaParameter>> m_userParameters;

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterOperationHandler" /> class.
        /// </summary>
        /// <param name="parametersReadingLevel">The level for reading values.</param>
        /// <param name="parametersWritingLevel">The level for writing values.</param>
        /// <param name="opId">The unique identifier that identifies this instance of ParametersOperationHandler. </param>
        /// <param name="parentDevice">The device that this instance of the ParametersOperationHandler is bound to.</param>
        public ParameterOperationHandler(int parametersReadingLevel, int parametersWritingLevel, int opId, Device parentDevice)
            : base(opId, parentDevice)
        {
            // The levels are stored before BuildDataModels runs, because it reads the fields
            // rather than its own arguments.
            this.m_parametersReadingLevel = parametersReadingLevel;
            this.m_parametersWritingLevel = parametersWritingLevel;
            // Sets up the data models, both programs, the groups and the per-group lists, so every
            // getter depends on this call.
            this.BuildDataModels(parametersReadingLevel, parametersWritingLevel);
        }

        /// <summary>
        /// The reading terminated event.
        /// </summary>
        public event EventHandler<ParametersReadingEventArgs> ReadingTerminated;

        /// <summary>
        /// The writing terminated event.
        /// </summary>
        public event EventHandler<ParametersWritingEventArgs> WritingTerminated;

        /// <summary>
        /// Gets the reading dispatcher level.
        /// </summary>
        /// <value>
        /// The reading level.
        /// </value>
        public int ReadingLevel
        {
            get
            {
                return this.m_parametersReadingLevel;
            }
        }

        /// <summary>
        /// Gets the writing dispatcher level.
        /// </summary>
        /// <value>
        /// The writing level.
        /// </value>
        public int WritingLevel
        {
            get
            {
                return this.m_parametersWritingLevel;
            }
        }

        /// <summary>
        /// Gets the parameters data models.
        /// </summary>
        /// <value>
        /// The parameters data models.
        /// </value>
        internal DataModelCollection DataModels
        {
            get
            {
                return this.m_parametersDataModels;
            }
        }

        /// <summary>
        /// Gets the read program.
        /// </summary>
        /// <value>
        /// The read program.
        /// </value>
        internal EProgram ReadingProgram
        {
            get
            {
                return this.m_readProgram;
            }
        }

        /// <summary>
        /// Gets the write program.
        /// </summary>
        /// <value>
        /// The write program.
        /// </value>
        internal EProgram WritingProgram
        {
            get
            {
                return this.m_writeProgram;
            }
        }

        /// <summary>
        /// Gets the visible parameters.
        /// </summary>
        /// <param name="parameterGroupFilter">The parameter group filter.</param>
        /// <returns>
        /// The visible parameters
        /// </returns>
        public IList<IDaParameter> GetParameters(string parameterGroupFilter)
        {
            // An unknown group name gives null rather than an empty list, so callers must check
            // for null.
            if (!this.m_userParameters.ContainsKey(parameterGroupFilter))
            {
                return null;
            }

            return this.m_userParameters[parameterGroupFilter];
        }

        /// <summary>
        /// Gets the parameter groups.
        /// </summary>
        /// <returns>
        /// The parameter groups.
        /// </returns>
        public IList<string> GetParameterGroups()
        {
            return this.m_groups;
        }

        /// <summary>
        /// Initiates the acquisition of desired data.
        /// </summary>
        /// <param name="parametersToBeRetrieved">The parameters to be retrieved.</param>
        /// <param name="includeReferenced">if set to <c>true</c> the referenced parameters are included in the command.</param>
        /// <remarks>
        /// Receive the command and populate the readParameters.
        /// </remarks>
        public void StartValuesAcquisition(List<uint> parametersToBeRetrieved, bool includeReferenced)
        {
            // When reading is not safe, the reading-terminated event still fires, with an empty
            // result, so listeners always get one reply per request.
            if (!this.ParentDevice.IsSafeToRead)
            {
                this.RaiseReadingTerminated(new DataValueDictionary(), parametersToBeRetrieved);
                return;
            }

            // Referenced ids are appended to the caller's own list, which is then also the list
            // reported back as the operation parameters.
            if (includeReferenced)
            {
                this.AddReferencedParameters(parametersToBeRetrieved);
            }

            var request = new ExternalReadParametersRequest(this, parametersToBeRetrieved);

            this.ParentDevice.SendDamRequest(request);
        }

        /// <summary>
        /// Initiates writing of desired values.
        /// </summary>
        /// <param name="dataValues">The value to be written.</param>
        public void StartValuesWriting(IDictionary<uint, IDataValue> dataValues)
        {
            // When writing is not safe, every requested id is reported as failed (false) and
            // nothing is sent.
            if (!this.ParentDevice.IsSafeToWrite)
            {
                this.RaiseWritingTerminated(dataValues.Keys.ToDictionary(c => c, c => false));
                return;
            }

            var request = new WriteParameters(this, dataValues);

            this.ParentDevice.SendDamRequest(request);
        }

        /// <summary>
        /// This method it's invoked when the operation of read it's completed and,
        /// create and populate a new read response with informations about the execution status of
        /// operation, list of erroneous parameters and valid parameters list.
        /// </summary>
        /// <param name="parametersRead">The parameters read.</param>
        /// <param name="opParameters">The operation parameters list.</param>
        internal void RaiseReadingTerminated(DataValueDictionary parametersRead, List<uint> opParameters)
        {
            // The limits are updated before the null check on the event, so HigherLimit and
            // LowerLimit change even when nobody is listening.
            this.SetSignalParametersAccordingToExpressions(parametersRead);
            if (this.ReadingTerminated == null)
            {
                return;
            }

            // The entries are copied into a plain Dictionary because the event arguments take that
            // type, not DataValueDictionary.
            Dictionary<uint, IDataValue> dictionaryWithoutInterfaceType = new Dictionary<uint, IDataValue>();

            foreach (var keyValuePair in parametersRead)
            {
                dictionaryWithoutInterfaceType.Add(keyValuePair.Key, keyValuePair.Value);
            }

            this.ReadingTerminated(
                this, 
                new ParametersReadingEventArgs(this.OperationID, dictionaryWithoutInterfaceType, opParameters));
        }

        /// <summary>
        /// This method it's invoked when the operation has ended and, 
        /// create and populate a new write response with informations about the execution status of operation.
        /// </summary>
        /// <param name="writeResult">The write Result.</param>
        internal void RaiseWritingTerminated(IDictionary<uint, bool> writeResult)
        {
            if (this.WritingTerminated == null)
            {
                return;
            }

            this.WritingTerminated(this, new ParametersWritingEventArgs(this.OperationID, writeResult));
        }

        /// <summary>
        /// Adds the referenced parameters.
        /// </summary>
        /// <param name="parametersToBeRetrieved">The parameters to be retrieved.</param>
        private void AddReferencedParameters(List<uint> parametersToBeRetrieved)
        {
            // parametersInList holds ids already asked for; finalReferencedParameters holds ids
            // that only appear as references. The two sets never overlap, so no id is added twice.
            Dictionary<uint, object> parametersInList = new Dictionary<uint, object>(parametersToBeRetrieved.Count * 2);
            Dictionary<uint, object> finalReferencedParameters = new Dictionary<uint, object>(parametersToBeRetrieved.Count * 2);

            // For each parameter I have to retrieve
            foreach (uint id in parametersToBeRetrieved)
            {
                // If the parameter is included in the set of referenced parameters, I have to remove it because it will be retrieved anyway
                if (finalReferencedParameters.ContainsKey(id))
                {
                    // An id that was first seen as a reference and is then asked for directly is
                    // dropped from the reference set, because it is already in the list.
                    finalReferencedParameters.Remove(id);
                }

                // I mark it so I'll know which parameter are in the request list
                if (!parametersInList.ContainsKey(id))
                {
                    parametersInList.Add(id, null);
                }

                // For each referenced parameters of the parameter
                foreach (uint referencedParameter in (this.m_parametersDataModels[id] as ParameterDataModel).Specification.GetReferencedParametersID())
                {
                    // If the parameter hasn't been inserted already in the request list, or it's not in the referenced set
                    if (!parametersInList.ContainsKey(referencedParameter) && !finalReferencedParameters.ContainsKey(referencedParameter))
                    {
                        // Add it!
                        finalReferencedParameters.Add(referencedParameter, null);
                    }
                }
            }

            // For each key I have to retrieve I add it to the list so it will be retrieved
            foreach (var key in finalReferencedParameters)
            {
                // For example, if the request is [5] and 5 references 7 and 9, the list becomes
                // [5, 7, 9]. If the request is [5, 7], it becomes [5, 7, 9].
                parametersToBeRetrieved.Add(key.Key);
            }
        }

        /// <summary>
        /// Builds the data models.
        /// </summary>
        /// <param name="parametersReadingLevel">The parameters reading level.</param>
        /// <param name="parametersWritingLevel">The parameters writing level.</param>
        private void BuildDataModels(int parametersReadingLevel, int parametersWritingLevel)
        {
            string[] groups;
            // The out fields are assigned even when this returns false, and the ToList call just
            // below runs before the success check. So the data models must be non-null whatever
            // the result.
            var success = this.ParentDevice.TryGetParameters(
                this.m_parametersReadingLevel,
                this.m_parametersWritingLevel,
                out this.m_parametersDataModels,
                out this.m_writeProgram,
                out this.m_readProgram,
                out groups);
            // Only visible parameters are grouped, and only visible parameters get their limits
            // set after a read.
            this.m_visibleParametersDataModels = this.m_parametersDataModels.ToList(UserVisibility.Visible);

            this.m_groups = new List<string>();
            this.m_userParameters = new Dictionary<string, IList<IDaParameter>>();

            // On failure the groups list and the per-group dictionary stay empty, so GetParameters
            // returns null for every group name.
            if (!success)
            {
                return;
            }

            foreach (IdCoreModel idCoreModel in this.m_visibleParametersDataModels)
            {
                var parameterModel = idCoreModel as ParameterDataModel;
                ParameterSpecification parameterSpecification = parameterModel.Specification;

                // Bit 0 of GroupsMask stands for groups[0], bit 1 for groups[1], and so on. With a
                // mask of 0b101, the parameter goes into groups 0 and 2. The mask is 64 bits wide,
                // so only the first 64 group names can ever match.
                ulong groupMask = 1;

                foreach (var groupName in groups)
                {
                    if ((parameterSpecification.GroupsMask & groupMask) != 0)
                    {
                        if (!this.m_userParameters.ContainsKey(groupName))
                        {
                            this.m_userParameters.Add(groupName, new List<IDaParameter>());
                            // Groups are listed in the order in which a visible parameter first
                            // uses them, and groups with no visible parameter are left out.
                            this.m_groups.Add(groupName);
                        }

                        this.m_userParameters[groupName].Add(parameterModel);
                    }

                    groupMask = groupMask << 1;
                }
            }
        }

        /// <summary>
        /// Sets the high/low limit signal parameters.
        /// </summary>
        /// <param name="parametersRead">The parameters read.</param>
        private void SetSignalParametersAccordingToExpressions(DataValueDictionary parametersRead)
        {
            foreach (IdCoreModel parameterDataModel in this.m_visibleParametersDataModels)
            {
                // And for every one, set high and low limits if applicable
                ParameterDataModel pdm = (ParameterDataModel)parameterDataModel;
                SetHighLimit(pdm, parametersRead);
                SetLowLimit(pdm, parametersRead);
            }
        }

        /// <summary>
        /// Gets the data value.
        /// </summary>
        /// <param name="referencedParameterID">The referenced parameter identifier.</param>
        /// <param name="parametersRead">The parameters read.</param>
        /// <returns>
        /// The data value.
        /// </returns>
        private static DataValue GetDataValue(uint? referencedParameterID, DataValueDictionary parametersRead)
        {
            // A null reference, or a referenced value that was not part of this read, gives null,
            // and the caller then leaves the current limit untouched.
            if (referencedParameterID != null && parametersRead.ContainsKey(referencedParameterID.Value))
            {
                return parametersRead[referencedParameterID.Value];
            }

            return null;
        }

        /// <summary>
        /// Caluclates and set the higher limit for the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <param name="parametersRead">The parameters read.</param>
        private static void SetHighLimit(ParameterDataModel parameter, DataValueDictionary parametersRead)
        {
            // The limit takes the value read for the referenced parameter, not a value computed
            // from it.
            DataValue value = GetDataValue(parameter.Specification.HigherLimitReference, parametersRead);
            if (value != null)
            {
                parameter.HigherLimit = value;
            }
        }

        /// <summary>
        /// Calculates and set the lower limit for the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <param name="parametersRead">The parameters read.</param>
        private static void SetLowLimit(ParameterDataModel parameter, DataValueDictionary parametersRead)
        {
            DataValue value = GetDataValue(parameter.Specification.LowerLimitReference, parametersRead);
            if (value != null)
            {
                parameter.LowerLimit = value;
            }
        }
    }
}
