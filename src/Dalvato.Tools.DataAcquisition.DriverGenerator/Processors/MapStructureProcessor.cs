using Dalvato.Go.Common.Helpers;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Excel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
    public class MapStructureProcessor : Processor
    {
        private bool mForceAssumption_systemParamPrefix = false;

        public MapStructureProcessor()
            : base()
        {
        }

        /// <summary>
        /// Each name maps to the names tried in its place when the assumption is on. The first
        /// element repeats the key, so the name itself is always tried too. The table is read only
        /// by FilterSystemPrefixParams.
        /// </summary>
        private static Go.Common.DataTypes.Pair<string, string[]>[] assumption_systemParamPrefix = new Go.Common.DataTypes.Pair<string, string[]>[] {
            new Go.Common.DataTypes.Pair<string,string[]>("A0_status", new string[] { "A0_status", "s.main.128.param.1" }),
            new Go.Common.DataTypes.Pair<string,string[]>("A1_status", new string[] { "A1_status", "s.main.129.param.1" }),
            new Go.Common.DataTypes.Pair<string,string[]>("A2_status", new string[] { "A2_status", "s.main.130.param.1" }),
            new Go.Common.DataTypes.Pair<string,string[]>("A3_status", new string[] { "A3_status", "s.main.131.param.1" }),
            new Go.Common.DataTypes.Pair<string,string[]>("A4_status", new string[] { "A4_status", "s.main.132.param.1" }),
            new Go.Common.DataTypes.Pair<string,string[]>("A5_status", new string[] { "A5_status", "s.main.133.param.1" }),
            new Go.Common.DataTypes.Pair<string,string[]>("A6_status", new string[] { "A6_status", "s.main.134.param.1" }),
            new Go.Common.DataTypes.Pair<string,string[]>("A7_status", new string[] { "A7_status", "s.main.135.param.1" }),
            new Go.Common.DataTypes.Pair<string,string[]>("A8_status", new string[] { "A8_status", "s.main.136.param.1" }),
            new Go.Common.DataTypes.Pair<string,string[]>("A9_status", new string[] { "A9_status", "s.main.137.param.1" }),
            new Go.Common.DataTypes.Pair<string,string[]>("A10_status", new string[] { "A10_status", "s.main.138.param.1" }),
            new Go.Common.DataTypes.Pair<string,string[]>("A11_status", new string[] { "A11_status", "s.main.139.param.1" }),
            new Go.Common.DataTypes.Pair<string,string[]>("A12_status", new string[] { "A12_status", "s.main.140.param.1" }),
            new Go.Common.DataTypes.Pair<string,string[]>("A13_status", new string[] { "A13_status", "s.main.141.param.1" }),
            new Go.Common.DataTypes.Pair<string,string[]>("A14_status", new string[] { "A14_status", "s.main.142.param.1" }),
            new Go.Common.DataTypes.Pair<string,string[]>("A15_status", new string[] { "A15_status", "s.main.143.param.1" }),
            new Go.Common.DataTypes.Pair<string,string[]>("A16_status", new string[] { "A16_status", "s.main.144.param.1", "s.main.144.param.2", "s.main.144.param.3", "s.main.144.param.4" }),
            new Go.Common.DataTypes.Pair<string,string[]>("A17_status", new string[] { "A17_status", "s.main.145.param.1", "s.main.145.param.2", "s.main.145.param.3", "s.main.145.param.4" }),
            new Go.Common.DataTypes.Pair<string,string[]>("A18_status", new string[] { "A18_status", "s.main.146.param.1", "s.main.146.param.2", "s.main.146.param.3", "s.main.146.param.4" }),
            new Go.Common.DataTypes.Pair<string,string[]>("A19_status", new string[] { "A19_status", "s.main.147.param.1", "s.main.147.param.2", "s.main.147.param.3", "s.main.147.param.4" }),
            new Go.Common.DataTypes.Pair<string,string[]>("A20_status", new string[] { "A20_status", "s.main.148.param.1", "s.main.148.param.2", "s.main.148.param.3", "s.main.148.param.4" }),
            new Go.Common.DataTypes.Pair<string,string[]>("A21_status", new string[] { "A21_status", "s.main.149.param.1", "s.main.149.param.2", "s.main.149.param.3", "s.main.149.param.4" }),
            new Go.Common.DataTypes.Pair<string,string[]>("A22_status", new string[] { "A22_status", "s.main.150.param.1", "s.main.150.param.2", "s.main.150.param.3", "s.main.150.param.4" }),
            new Go.Common.DataTypes.Pair<string,string[]>("A23_status", new string[] { "A23_status", "s.main.151.param.1", "s.main.151.param.2", "s.main.151.param.3", "s.main.151.param.4" })
        };

        /// <summary>
        /// Extract the MapStructure with linked parameters for the provided P0435 version
        /// </summary>
        /// <param name="pmSheet">The Parameter Manager map sheet</param>
        /// <param name="version">The target P0435 version</param>
        /// <param name="fixTimeParametersMadness">if true enable the assumption to fix Reference Parameters TIME_* problem</param>
        /// <returns>A MapStructure class with information extracted from the map</returns>
        public MapStructure ExtractMapStructure(ExcelSheet pmSheet, Common.P0435Version version, bool fixTimeParametersMadness)
        {
            // The flag is kept on the instance because FilterSystemPrefixParams reads it later,
            // during V2 row processing. It must be set before the extraction runs.
            this.mForceAssumption_systemParamPrefix = fixTimeParametersMadness;
            switch (version)
            {
                case Common.P0435Version.V3_16:
                    return ExtractMapStructureNormal(pmSheet);
                case Common.P0435Version.V4_1:
                    return ExtractMapStructureV4(pmSheet);
            }
            // Only the two listed versions are supported. Any other value ends in an exception
            // rather than a null result.
            throw new Exception("Invalid version type to get MapStructure from it");
        }

        /// <summary>
        /// This method is used to get a Map with protection and vector information
        /// </summary>
        /// <param name="pmSheet">The Parameter Manager map sheet</param>
        /// <param name="Process">Delegate the specific process (driver example, ...) </param>
        /// <param name="PostProcess">Delegate the specific post process</param>
        /// <param name="protectionLinks">Outs the protectionLinks dictionary, keys are hashcodes</param>
        /// <param name="vectorInfo">Outs the vector important informations</param>
        /// <returns>True if process sucessfully</returns>
        private bool GetProtectionsAndVectors(ExcelSheet pmSheet, RowCallback Process, FinalizeCallback PostProcess, out Dictionary<uint, uint> protectionLinks, out Dictionary<uint, uint[]> vectorInfo)
        {
            // Protection params
            protectionLinks = null;

            // Vector Info
            vectorInfo = null;

            Dictionary<uint, string> pList = new Dictionary<uint, string>();
            protectionLinks = new Dictionary<uint, uint>();
            Error error = null;

            // Sheet fast access by row name.
            var fastSearchNotf = pmSheet.BuildFastRowSearch(CellNames.COLUMN_INDEXER_NAME);
            // A returned notification may be only a warning, so it is recorded and processing goes
            // on unless it is an error.
            if (fastSearchNotf != null)
            {
                AddNotification(fastSearchNotf);
                if (fastSearchNotf.IsError)
                    return false;
            }

            // The indexers are the parameter/element unique ID. Used in other parenthesis, there is a part where we can see the
            // ID of linked protections or vectos were we build an array with this ids. In this collection we will store
            // the indexers as key (32 bits) what will have another collection (there is a 3rd cell that will  define if 
            // is a row inside of a collection, a protection or a standard parameter.
            List<string> lindexer = pmSheet.GetIndexerColumn();
            // With an empty indexer column, no callback runs and PostProcess is skipped. The
            // vector check then runs on an empty pList.
            if (lindexer.Count > 0)
            {
                // Possible check order:
                // 
                // 1. Check that all parameters have unique Ids
                // 2. Check that each protection target an id of a param
                // 3. Check that the vector ids target the Id of a parameter / Ids of protections
                // 4. Check that system params match to system param prefix strings
                // 
                object aux = null;

                // Do each step
                foreach (var indx in lindexer)
                {
                    uint conv;
                    uint? temp = StringConversions.FromUnsignedDecimalToUInt32(indx);
                    if (!temp.HasValue)
                    {
                        // Failed unique list full
                        error = new Error(MessagesResourceManager.ERROR_MAP_INDEXER_NOT_UINT32, new string[] { indx });
                        error.RowName = indx;
                        error.ColumnName = CellNames.COLUMN_INDEXER_NAME;
                        break;
                    }
                    conv = temp.Value;
                    // First, load the hash codes into aux
                    error = Process.Invoke(pmSheet, indx, conv, protectionLinks, ref aux);
                    // Processing stops at the first row error, so only one problem is reported per
                    // run.
                    if (error != null)
                        break;
                    pList.Add(conv, indx);
                }

                // If all ok (all hashcodes ids)
                if (error == null && PostProcess != null)
                {
                    error = PostProcess.Invoke(protectionLinks, aux);
                }

            }

            // Report problem
            if (error != null)
            {
                // The sheet name is set here so that errors coming from the callbacks, which
                // mostly fill only row and column, point at this sheet.
                error.SheetName = pmSheet.SheetName;
                AddNotification(error);
                return false;
            }
            else
            {
                return CheckProtectionVector(pmSheet, pList, out vectorInfo);
            }
        }

        /// <summary>
        /// This method checks the following:
        /// 
        /// - Each parameter matches with a protection
        /// - Each protection links a set of vectors vectors
        /// - Each vector matches with a protection
        /// - Each vector links zero, one or two parameters or protections
        /// - Each param belongs to zero or one vectors
        /// - Each protection can belong to any amount of vectors
        /// 
        /// Using this restriction:
        /// 
        /// - Each vector can be inside one unique list of protectionId or paramId
        /// - Each protection inside one unique list of vectorId
        /// - Each param inside one unique list of vectorId
        /// - The paramId/protectionId inside a vectorId are subsets of the vectorId
        /// 
        /// By basic set theory, we already known that the param/protection and vector inside a list
        /// are unique for all parameters. Now we need to make the tests about the subset.
        /// 
        /// Important:
        ///  - Second test implies first test
        ///  - All reference/rht parameters/protections must appear at least in one vector
        /// 
        /// </summary>
        /// <param name="pmSheet">The Parameter Manager sheet</param>
        /// <param name="pList">All registered parameters/protections</param>
        /// <param name="vectorInfo">out vector information</param>
        /// <returns></returns>
        private bool CheckProtectionVector(ExcelSheet pmSheet, Dictionary<uint, string> pList, out Dictionary<uint, uint[]> vectorInfo)
        {
            vectorInfo = null;
            Dictionary<uint, uint> inverseList = new Dictionary<uint, uint>();

            // The second step is build the inverse mapping, paramId/prId -> vectorId
            List<Dictionary<string, uint>> RebuildlVectors = new List<Dictionary<string, uint>>();
            uint currentId = 1;
            int vectorNum;
            while (true)
            {
                // Base of search, we want algorithm to find and construct the data
                // from 0x1 to 0xff (for example)
                Dictionary<string, uint> found = new Dictionary<string, uint>();
                string refx = ParamManagerConsts.VectorHeader
                    + currentId.ToString()
                    + "#";

                // What was not previously classified
                foreach (var pIds in pList)
                {
                    string value = pmSheet.GetElement(CellNames.COLUMN_PROTECTION_ID_VECTOR, pIds.Value);
                    // A row is placed in at most one vector, which is the lowest id whose tag its
                    // cell contains. Later passes skip it.
                    if (!inverseList.ContainsKey(pIds.Key))
                    {
                        // Found a parameter position inside a vector list
                        if (value.Contains(refx))
                        {
                            // Extract it
                            string key = value.Replace(refx, string.Empty);

                            // Add on the collection
                            if (found.ContainsKey(key))
                            {
                                // Something was wrong, a vectorid duplication
                                Error dupl = new Error(MessagesResourceManager.ERROR_MAPPROTECTION_VECTORID_DUPLICATED, new string[] { value });
                                dupl.RowName = pIds.Key.ToString();
                                dupl.ColumnName = CellNames.COLUMN_PROTECTION_ID_VECTOR;
                                dupl.SheetName = pmSheet.SheetName;
                                AddNotification(dupl);
                                return false;
                            }

                            // Add in the two common mappings
                            found.Add(key, pIds.Key);
                            // Rows recorded here are the vector members. Every other row is
                            // checked against the vectors below.
                            inverseList.Add(pIds.Key, currentId);
                        }
                    }
                }

                // Check if nothing was found
                if (found.Count > 0)
                {
                    RebuildlVectors.Add(found);
                    currentId++;
                }
                else
                {
                    // last found
                    currentId--;
                    break;
                }
            }

            // Trivial escape
            if (currentId == 0)
                return true;

            // Third step, for each parameter, check that it appears in a vector or not
            vectorInfo = new Dictionary<uint, uint[]>();
            // Rows that are not vector members are matched by their whole cell text against the
            // keys of each vector in order. The matches must form an unbroken run starting at
            // vector 1. A miss at vector 1 means the row belongs to no vector. A miss after at
            // least one match is a sequence error.
            foreach (var p in pList)
            {
                // Skip processed
                if (inverseList.ContainsKey(p.Key))
                    continue;

                // Get the vectorId list
                string arparam = pmSheet.GetElement(CellNames.COLUMN_PROTECTION_ID_VECTOR, p.Value);

                // Search systematic...
                List<uint> vectorIdsThatMatch = null;
                vectorNum = 0;
                foreach (var dc in RebuildlVectors)
                {
                    vectorNum++;
                    if (dc.ContainsKey(arparam))
                    {
                        if (vectorIdsThatMatch == null)
                            vectorIdsThatMatch = new List<uint>();
                        // Id => VectorId
                        vectorIdsThatMatch.Add(dc[arparam]);
                        // Removing the matched key means each key can be claimed by only one row.
                        // A second row with the same text then stops at vector 1 and is treated as
                        // outside any vector.
                        dc.Remove(arparam);
                    }
                    else
                    {
                        if (vectorIdsThatMatch == null)
                            break;
                        Error er = new Error(MessagesResourceManager.ERROR_MAPPROTECTION_VECTORSEQUENCE, new string[] { vectorNum.ToString(), p.Value });
                        er.ColumnName = CellNames.COLUMN_PROTECTION_ID_VECTOR;
                        er.SheetName = pmSheet.SheetName;
                        AddNotification(er);
                        return false;
                    }
                }
                if (vectorIdsThatMatch != null)
                    vectorInfo.Add(p.Key, vectorIdsThatMatch.ToArray());
            }

            // Last check, all vectors must be unique and found back
            vectorNum = 0;
            // Any key still present was written by a vector member but never claimed by another
            // row, so that vector entry has no counterpart.
            foreach (var d in RebuildlVectors)
            {
                vectorNum++;
                if (d.Count > 0)
                {
                    Error er = new Error(MessagesResourceManager.ERROR_MAPPROTECTION_VECTORDONTEXIST, new string[] { vectorNum.ToString() });
                    er.ColumnName = CellNames.COLUMN_PROTECTION_ID_VECTOR;
                    er.SheetName = pmSheet.SheetName;
                    AddNotification(er);
                    return false;
                }
            }

            // Done here
            return true;
        }

        /// <summary>
        /// This method extract diferent information according with map version
        /// </summary>
        /// <param name="pmSheet"></param>
        /// <returns></returns>
        private MapStructure ExtractMapStructureV4(ExcelSheet pmSheet)
        {
            Dictionary<uint, uint> linkedIndexers;
            Dictionary<uint, uint[]> vectorInfo;

            // In this new version, the protectionLink is inside the param declaration.
            // so works basically like a single linked list.
            if (GetProtectionsAndVectors(pmSheet, new RowCallback(
                delegate (ExcelSheet _pmSheet, string index, uint indexAsUInt32, Dictionary<uint, uint> protectionLinks, ref object aux)
                {
                    // Build the protection + parameter linked list
                    if (aux == null)
                        aux = new object[] { new Dictionary<string,uint>(), new Dictionary<uint,string>() };
                    // aux holds two maps: key name -> row indexer, and row indexer -> raw
                    // protection link text.
                    object[] aux_list = aux as object[];
                    Dictionary<string, uint> ref_list = aux_list[0] as Dictionary<string, uint>;
                    Dictionary<uint, string> ref_list_id = aux_list[1] as Dictionary<uint, string>;

                   string keyName = _pmSheet.GetElement(CellNames.COLUMN_SCALABLE_KEYNAME, index);
                    Error internalError = null;
                    // Key names must be unique on the sheet, because links are resolved by name in
                    // the final step.
                    if (ref_list.ContainsKey(keyName))
                    {
                        internalError = new Error(MessagesResourceManager.ERROR_MAP_DUPLICATEDPARAMETER, new string[] { keyName });
                        internalError.ColumnName = CellNames.COLUMN_SCALABLE_KEYNAME;
                    }
                    else
                    {
                        ref_list.Add(keyName, indexAsUInt32);

                        // Store linked param names
                        string paramLinkList = _pmSheet.GetElement(CellNames.COLUMN_SCALABLE_PROTECTION_LINK, index);
                        if (!string.IsNullOrEmpty(paramLinkList))
                        {
                            // The no-protection marker is checked both before and after chopping,
                            // since the marker may also appear inside the escape form.
                            if (paramLinkList != ParamManagerConsts.MAP_NoProtection)
                            {
                                string rawLinkList = paramLinkList;
                                paramLinkList = StringHelper.ConditionalChop(paramLinkList, ParamManagerConsts.MAP_PrefixEscapeLink, "#");
                                // A null from ConditionalChop means the link cell did not have the
                                // expected escape prefix and "#" form.
                                if (paramLinkList == null)
                                {
                                    internalError = new Error(MessagesResourceManager.ERROR_MAPPARAMID_ESCAPE_CORRUPTED, new string[] { rawLinkList });
                                    internalError.ColumnName = CellNames.COLUMN_SCALABLE_PROTECTION_LINK;
                                }
                                else if (paramLinkList != ParamManagerConsts.MAP_NoProtection) // Just to be sure because maybe ChopTag also find at the end (instead start)
                                {
                                    // Check
                                    ref_list_id.Add(indexAsUInt32, paramLinkList);
                                }
                            }
                        }
                    }
                    if (internalError != null)
                    {
                        internalError.RowName = index;
                        internalError.SheetName = _pmSheet.SheetName;
                    }
                    // Return error pointer
                    return internalError;
                }),
                (System.Collections.Generic.Dictionary<uint, uint> protectionLinks, object aux) =>
                {
                    // Here all hashcodes already loaded in the pln, process all previous info to find the problem

                    object[] aux_list = aux as object[];
                    Dictionary<string, uint> ref_list = aux_list[0] as Dictionary<string, uint>;
                    Dictionary<uint, string> ref_list_id = aux_list[1] as Dictionary<uint, string>;

                    foreach (var d in ref_list_id)
                    {
                        // One link cell can name several parameters, separated by the visibility
                        // separators. Each name found becomes protected by the row that names it.
                        string[] keyName_list = d.Value.Split(RpnConsts.VISIBILITY_PARAMS_SEPARATORS);
                        foreach (string keyName in keyName_list)
                        {
                            if (ref_list.ContainsKey(keyName))
                            {
                                // This check is for:
                                uint itemProtectionId = ref_list[keyName];
                                // A parameter may be protected by only one row. A second row
                                // naming it is reported with both ids.
                                if (protectionLinks.ContainsKey(itemProtectionId))
                                {
                                    Error er = new Error(MessagesResourceManager.ERROR_MAPPROTECTION_DUPLICATEDPR, new string[] { itemProtectionId.ToString(), d.Key.ToString() });
                                    er.ColumnName = CellNames.COLUMN_SCALABLE_PROTECTION_LINK;
                                    er.RowName = keyName;
                                    er.SheetName = ParamManagerConsts.MAP_SheetMapParameters;
                                    return er;
                                }
                                // The key is the protected parameter's indexer and the value is
                                // the indexer of the row holding the link.
                                protectionLinks.Add(itemProtectionId, d.Key);
                            }
                            else
                            {
                                // Names are resolved only after every row is loaded, so a link may
                                // point to a row further down the sheet.
                                Error er = new Error(MessagesResourceManager.ERROR_MAPIDENTIFIER_NOT_FOUND, new string[] { d.Value });
                                er.ColumnName = CellNames.COLUMN_SCALABLE_PROTECTION_LINK;
                                er.RowName = d.Value.ToString();
                                er.SheetName = ParamManagerConsts.MAP_SheetMapParameters;
                                return er;
                            }
                        }
                    }
                    return null;
                },
                out linkedIndexers, out vectorInfo))
            {
                MapStructure temp = new MapStructure();
                temp.MapType = ParamManagerMapType.Ramses;
                temp.ProtectionLinks = linkedIndexers;
                temp.VectorInfo = vectorInfo;
                return temp;
            }
            else
                return null;
        }

        /// <summary>
        /// This method extract diferent information reporting the map version 3.16
        /// </summary>
        /// <param name="pmSheet"></param>
        /// <returns></returns>
        private MapStructure ExtractMapStructureNormal(ExcelSheet pmSheet)
        {
            // Versions major than 3
            // This method extracts also the linked params, using the protectionId table parsing both tables.
            bool result = true;
            Dictionary<uint, uint> linkedIndexers = null;
            Dictionary<uint, uint[]> vectorInfo = null;

            // First, need to know if have V3 or not; having it, the first have preference.
            ParamManagerMapType mapType = GetMapType(pmSheet);
            // The type is detected from the sheet content, and the V3 layout takes precedence when
            // present.
            switch (mapType)
            {
                case ParamManagerMapType.Ramses:
                    result = GetProtectionsAndVectorsV3(pmSheet, out linkedIndexers, out vectorInfo);
                    break;

                case ParamManagerMapType.TwoPointOne:
                    result = GetProtectionsAndVectorsV2(pmSheet, out linkedIndexers, out vectorInfo);
                    break;

                default:
                    throw new Exception("Should analize by LINKEDPARAMS or PROTECTORID");
            }
            if (result)
            {
                // Easy...
                MapStructure temp = new MapStructure();
                temp.MapType = mapType;
                temp.ProtectionLinks = linkedIndexers;
                temp.VectorInfo = vectorInfo;
                return temp;
            }
            else
                return null;
        }

        /// <summary>
        /// This method detect the map type
        /// </summary>
        /// <param name="pmSheet">The Parameter Manager map sheet</param>
        /// <returns>The map type</returns>
        private ParamManagerMapType GetMapType(ExcelSheet pmSheet)
        {
            // The notification this call returns is not used here. The call only prepares
            // GetElement lookups by row name.
            pmSheet.BuildFastRowSearch(CellNames.COLUMN_INDEXER_NAME);
            List<string> lindexer = pmSheet.GetIndexerColumn();
            foreach (var indexer in lindexer)
            {
                string pointOneOne = pmSheet.GetElement(CellNames.COLUMN_POSSIBLE_PARAMLINK, indexer);
                // A single non-empty link cell anywhere in the sheet is enough to treat the whole
                // map as the newer layout.
                if (!string.IsNullOrEmpty(pointOneOne))
                    return ParamManagerMapType.Ramses;
            }
            return ParamManagerMapType.TwoPointOne;
        }

        /// <summary>
        /// This method get all protections & vector parameters.
        /// This version is 2.1
        /// </summary>
        /// <param name="pmSheet">The Parameter Manager map sheet</param>
        /// <param name="protectionLinks">out information about parameter protections</param>
        /// <param name="vectorInfo">out information about parameter vectors</param>
        /// <returns>True if process sucessfully</returns>
        private bool GetProtectionsAndVectorsV2(ExcelSheet pmSheet, out Dictionary<uint, uint> protectionLinks, out Dictionary<uint, uint[]> vectorInfo)
        {
            return GetProtectionsAndVectors(pmSheet, new RowCallback(
                delegate (ExcelSheet _pmSheet, string index, uint indexAsUInt32, Dictionary<uint, uint> _protectionLinks, ref object aux)
                {
                    if (aux == null)
                        aux = new Dictionary<string, uint>();

                    return AssingProtectionsAndVectorsV2(_pmSheet, index, indexAsUInt32, _protectionLinks, aux);
                })
                , null
                , out protectionLinks, out vectorInfo);
        }

        // Some variants of assumption impacts here
        private string[] FilterSystemPrefixParams(string systemParam)
        {
            // If the software use the fix, we can assume prefix form
            if (mForceAssumption_systemParamPrefix)
            {
                foreach (var d in assumption_systemParamPrefix)
                {
                    if (d.FirstItem == systemParam)
                        return d.SecondItem;
                }
            }
            // Names not in the table, or any name while the assumption is off, yield only
            // themselves.
            return new string[] { systemParam };
        }

        /// <summary>
        /// This method assigns Protections and vectors
        /// </summary>
        /// <param name="pmSheet"></param>
        /// <param name="index"></param>
        /// <param name="indexAsUint32"></param>
        /// <param name="_protectionLinks"></param>
        /// <param name="aux"></param>
        /// <returns></returns>
        private Error AssingProtectionsAndVectorsV2(ExcelSheet pmSheet, string index, uint indexAsUint32, Dictionary<uint, uint> _protectionLinks, object aux)
        {
            // Only reference and RHT reference rows take part in linking. Every other row returns
            // without changing any state.
            if (pmSheet.GetElement(CellNames.COLUMN_GOAPPTABLE, index) == OptionChoice.ReferenceParam
                            || pmSheet.GetElement(CellNames.COLUMN_GOAPPTABLE, index) == OptionChoice.RhtReferenceParam)
            {
                // Reference variable name
                string variableName = pmSheet.GetElement(CellNames.COLUMN_REFERENCE_VARIABLE, index);

                // From properties catalog only can link some read params
                string[] variablenames = this.FilterSystemPrefixParams(variableName);

                // Check existing and add. This ref param always exist in map.
                var _refnames = aux as Dictionary<string, uint>;
                bool found = false;
                foreach (var vn in variablenames)
                {
                    // A name already registered by an earlier reference row becomes protected by
                    // this row. The earlier row therefore has to appear above the row that
                    // protects it.
                    if (_refnames.ContainsKey(vn))
                    {
                        uint index_c = _refnames[vn];
                        // The same registered row cannot be protected twice.
                        if (_protectionLinks.ContainsKey(index_c))
                        {
                            Error er = new Error(MessagesResourceManager.ERROR_MAPPROTECTION_DUPLICATEDPR, new string[] { index_c.ToString() });
                            er.RowName = index;
                            er.ColumnName = CellNames.COLUMN_INDEXER_NAME;
                            return er;
                        }
                        _protectionLinks.Add(index_c, indexAsUint32);
                        found = true;
                    }
                }
                // When no candidate is registered yet, this row registers its own variable name so
                // that a later row can link to it.
                if (!found)
                {
                    // If not find it by assumption, is the base param or not found
                    if (_refnames.ContainsKey(variableName))
                    {
                        Error er = new Error(MessagesResourceManager.ERROR_MAPPROTECTION_DUPLICATEDPR, new string[] { variableName });
                        er.RowName = index;
                        er.ColumnName = CellNames.COLUMN_REFERENCE_VARIABLE;
                        return er;
                    }
                    _refnames.Add(variableName, indexAsUint32);
                }
            }
            return null;
        }

        /// <summary>
        /// This method get all protections & vector parameters.
        /// This version is 3.0.
        /// </summary>
        /// <param name="pmSheet">The Parameter Manager map sheet</param>
        /// <param name="protectionLinks">out information about parameter protections</param>
        /// <param name="vectorInfo">out information about parameter vectors</param>
        /// <returns>True if process sucessfully</returns>
        private bool GetProtectionsAndVectorsV3(ExcelSheet pmSheet, out Dictionary<uint, uint> protectionLinks, out Dictionary<uint, uint[]> vectorInfo)
        {
            return GetProtectionsAndVectors(pmSheet, new RowCallback(
                delegate (ExcelSheet _pmSheet, string index, uint indexAsUInt32, Dictionary<uint, uint> _protectionLinks, ref object aux)
                {
                    if (aux == null)
                        aux = new List<uint>();

                    return AssignProtectionsAndVectorsV3(_pmSheet, index, indexAsUInt32, _protectionLinks, aux);
                })
                , delegate (Dictionary<uint, uint> pList, object aux)
                {
                    return VerifyExistenceV3(pList, aux);
                }, out protectionLinks, out vectorInfo);
        }

        /// <summary>
        /// This method finally check that the protection pList has no nodeid inside checked as free (can not appear).
        /// </summary>
        /// <param name="pList"></param>
        /// <param name="aux"></param>
        /// <returns></returns>
        private Error VerifyExistenceV3(Dictionary<uint, uint> pList, object aux)
        {
            // This is the list of every row indexer, collected in sheet order by
            // AssignProtectionsAndVectorsV3.
            var _checkProtections = aux as List<uint>;
            foreach (var p in pList)
            {
                // Every key in protectionLinks must be the indexer of some row on the sheet. This
                // can only be checked after all rows are read, because a row may name an id whose
                // row comes later.
                if (!_checkProtections.Contains(p.Key))
                {
                    Error er = new Error(MessagesResourceManager.ERROR_MAPPROTECTION_DONTEXIST, new string[] { p.Key.ToString() });
                    er.ColumnName = CellNames.COLUMN_PROTECTOR_ID;
                    er.RowName = p.Value.ToString();
                    return er;
                }
            }
            return null;
        }

        /// <summary>
        /// This methods assigns the protections and vectors in V3 map mode
        /// </summary>
        /// <param name="pmSheet"></param>
        /// <param name="index"></param>
        /// <param name="indexAsUint32"></param>
        /// <param name="_protectionLinks"></param>
        /// <param name="aux"></param>
        /// <returns></returns>
        private Error AssignProtectionsAndVectorsV3(ExcelSheet pmSheet, string index, uint indexAsUint32, Dictionary<uint, uint> _protectionLinks, object aux)
        {
            // For validate that each V3 param really have the protection, need to reach of the yellows in column BK
            var _checkProtections = aux as List<uint>;
            // Each row is recorded before its protector cell is parsed, so rows that fail or leave
            // the cell empty still count as existing ids.
            _checkProtections.Add(indexAsUint32);

            // New Version 3 only
            string protectorId = pmSheet.GetElement(CellNames.COLUMN_PROTECTOR_ID, index);
            if (string.IsNullOrEmpty(protectorId))
            {
                // An empty protector cell means this row protects nothing. That is not an error.
                return null;
            }
            else
            {
                uint? conv = StringConversions.FromUnsignedDecimalToUInt32(protectorId);
                Error error = null;
                if (!conv.HasValue)
                {
                    error = new Error(MessagesResourceManager.ERROR_MAP_INDEXER_NOT_UINT32, new string[] { protectorId });
                }
                else if (_protectionLinks.ContainsKey(conv.Value))
                {
                    error = new Error(MessagesResourceManager.ERROR_MAPPROTECTION_DUPLICATEDPR, new string[] { conv.Value.ToString() });
                }
                else
                {
                    // The key is the id written in the protector column and the value is this
                    // row's indexer. For example, a row 12 with protector 40 gives the entry 40 ->
                    // 12.
                    _protectionLinks.Add(conv.Value, indexAsUint32);
                }
                if (error != null)
                {
                    error.RowName = index;
                    error.ColumnName = CellNames.COLUMN_PROTECTOR_ID;
                }
                // Should avoid break and exit because can have duplicates and bad
                // references but we need to detect all.
                return error;
            }
        }

        /// <summary>
        /// Runs once after all rows succeed and returns the first cross-row error, or null.
        /// </summary>
        private delegate Error FinalizeCallback(Dictionary<uint, uint> protectionLinks, object aux);

        /// <summary>
        /// Called once per row in sheet order with the parsed indexer. It returns the row's error,
        /// or null to continue.
        /// </summary>
        private delegate Error RowCallback(ExcelSheet pmSheet, string index, uint indexAsUInt32, Dictionary<uint, uint> protectionLinks, ref object aux);
    }
}
