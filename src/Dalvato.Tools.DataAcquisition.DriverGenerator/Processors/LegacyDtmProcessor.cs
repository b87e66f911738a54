/*
 * Generates, when the configuration asks for it, two text files for a driver, a .mg.cpp
 * registration file and a .h class header, and then checks resource and command names for clashes.
 * Run derives the class name from the configured Msk, then calls CreateLegacyGen,
 * CreateLegacyHeader and the key clash check in that order. The header text is built by
 * recursively turning expression objects (RPN items, access coordinates, physical addresses, value
 * arrays) into named declarations. The static constructorProviders table decides how each object
 * type is written. Conversion failures come back as null strings and travel up to Run as false,
 * with errors reported through AddNotification.
 */
using App.DriverExport;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions;
using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;
using Dalvato.Go.DataAcquisition.Engine.DataModels;
using System;
using System.Collections.Generic;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Constants.Enums.Legacy;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Compilers;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Excel;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
    /// <summary>
    /// Processor whose only entry point is the Run override; its lookup data lives in static
    /// tables, and instance methods need the instance only to call AddNotification.
    /// </summary>
    public class LegacyDtmProcessor : DriverBuilderProcessor
    {
        private const string ClassPrefix = "CM_";
        private const string GeneratedSourceExtension = ".mg.cpp";
        private const string HeaderExtension = ".h";

        /// <summary>
        /// Type-to-writer table: GetConstructorMatches returns the first entry whose MatchesType
        /// accepts an object, so entry order matters if types overlap. An object with no matching
        /// entry makes its whole enclosing declaration null. The two array entries share
        /// GetArrayConstructor.
        /// </summary>
        private static LegacyConstructorProviderCore[] constructorProviders = new LegacyConstructorProviderCore[]
        {
            new LegacyConstructorProvider<RpnOperatorAccessCoordinates>(new ConstructorGetter<RpnOperatorAccessCoordinates>(GetOperatorAccessCoordinatesConstructor)),
            new LegacyConstructorProvider<RpnOperatorAnd>(new ConstructorGetter<RpnOperatorAnd>(GetAndConstructor)),
            new LegacyConstructorProvider<RpnOperatorLookUp>(new ConstructorGetter<RpnOperatorLookUp>(GetLookUpConstructor)),
            new LegacyConstructorProvider<RpnOperatorNot>(new ConstructorGetter<RpnOperatorNot>(GetNotConstructor)),
            new LegacyConstructorProvider<RpnOperatorOr>(new ConstructorGetter<RpnOperatorOr>(GetOrConstructor)),
            new LegacyConstructorProvider<RpnOperatorEquals>(new ConstructorGetter<RpnOperatorEquals>(GetEqualsConstructor)),
            new LegacyConstructorProvider<RpnValue>(new ConstructorGetter<RpnValue>(GetValueConstructor)),
            new LegacyConstructorProvider<AccessCoordinates>(new ConstructorGetter<AccessCoordinates>(GetAccessCoordinatesConstructor)),
            new LegacyConstructorProvider<PhysicalAddress>(new ConstructorGetter<PhysicalAddress>(GetPhysicalAddressConstructor)),
            new LegacyConstructorProvider<NumericDataValue[]>(new ConstructorGetter<NumericDataValue[]>(GetArrayConstructor<NumericDataValue>)),
            new LegacyConstructorProvider<DataValue[]>(new ConstructorGetter<DataValue[]>(GetArrayConstructor<DataValue>)),
            new LegacyConstructorProvider<RpnOperatorAddition>(new ConstructorGetter<RpnOperatorAddition>(GetAdditionConstructor)),
            new LegacyConstructorProvider<RpnOperatorDivision>(new ConstructorGetter<RpnOperatorDivision>(GetDivisionConstructor)),
            new LegacyConstructorProvider<RpnOperatorMultiplication>(new ConstructorGetter<RpnOperatorMultiplication>(GetMultiplicationConstructor)),
            new LegacyConstructorProvider<RpnOperatorSubtraction>(new ConstructorGetter<RpnOperatorSubtraction>(GetSubtractionConstructor))
        };

        /// <summary>
        /// Maps each of four resource types to a write-frame category name (second item) and a name
        /// prefix read from the string table (third item); GetClashCheckElements scans it in order,
        /// and a type not listed gets empty strings for both.
        /// </summary>
        private static Tern<ResourceType, string, string>[] resourceTypeConversions = new Tern<ResourceType, string, string>[]
        {
            new Tern<ResourceType, string, string>(ResourceType.Virtual, "__WRITE_FRAMES_START_VARIABLE", StringTable.ReadString(17562)),
            new Tern<ResourceType, string, string>(ResourceType.Hardware, "__WRITE_FRAMES_START_HW", StringTable.ReadString(17569)),
            new Tern<ResourceType, string, string>(ResourceType.Operational, "__WRITE_FRAMES_START_UI", StringTable.ReadString(17576)),
            new Tern<ResourceType, string, string>(ResourceType.Parameter, "__WRITE_FRAMES_START_PA", StringTable.ReadString(17583))
        };

        /// <summary>
        /// Groups of names treated as similar: CheckUpForClashesMasterBag reports when two
        /// different names of one group are both in use. Each name may appear in only one group,
        /// since building the lookup map uses Dictionary.Add, which throws on a repeated key.
        /// </summary>
        private static string[][] semanticInfo = new string[][]
        {
            new string[] { StringTable.ReadString(17590), StringTable.ReadString(17613) },
            new string[] { StringTable.ReadString(17636), StringTable.ReadString(17659) }
        };

        public LegacyDtmProcessor()
        {
        }

        public override bool Run(ref Dictionary<string, ExcelSheet> sheetCollection, ref Driver driver)
        {
            // Collects the step results with &= so that a failing step does not stop later steps
            // from running and reporting.
            bool ret = true;

            // With DTM class creation switched off, nothing is written and the run counts as
            // successful.
            if(!CompilerConfiguration.CreateDtmClasses)
            {
                return true;
            }

            try
            {
                // Example: an Msk value of 42 gives "CM_42_DTM", and so the files CM_42_DTM.mg.cpp
                // and CM_42_DTM.h in the auto driver directory.
                string className = "CM_" + CompilerConfiguration.Msk.Value.ToString() + "_DTM";

                // This step returns nothing, so ret reflects only the header and the clash check.
                CreateLegacyGen(className);
                ret &= CreateLegacyHeader(className, driver);
                // Runs even when the header step returned false, so duplicate-name notifications
                // are still produced in the same run.
                ret &= CreateDalvatoKeyClashCheck(driver);
                return ret;
            }
            catch(Exception)
            {
                // Any exception from the three steps is turned into one generic generation-failure
                // notification and a false result.
                Error error = new Error(Strings.DtmGenerationFailure);
                AddNotification(error);
                return false;
            }
        }

        /// <summary>
        /// Creates the .mg.cpp file
        /// </summary>
        private void CreateLegacyGen(string className)
        {
            // File body is the header lines, the registration macro name on its own line, and the
            // footer built from the class name.
            FastStringBuilder sb = new FastStringBuilder();
            sb.Append(ProduceLegacyFileHeader(className, ".mg.cpp"));
            sb.Append(SS.EOL);
            sb.Append("mtLinker_RegisterDriverToToolsWithBuilding");
            sb.Append(SS.EOL);
            sb.Append(ProduceLegacyFileFooter(className));

            // Output path is the configured auto driver directory, the SS.FSc separator, the class
            // name and the extension.
            string outputFile = CompilerConfiguration.AutoDriverDirectory + SS.FSc + className + ".mg.cpp";
            // Removes any earlier file with the same name before writing the new content.
            bool deleted = FileSystemHelper.SafeDelete(outputFile);
            bool statusOne = FileSystemHelper.ManagedWrite(outputFile, sb.ToString());
        }

        /// <summary>
        /// Creates .h legacy file
        /// </summary>
        private bool CreateLegacyHeader(string className, Driver driver)
        {
            // Marks the shared driver as being used by the Model tool before the header is built;
            // the driver keeps this setting after Run returns.
            driver.ToolInUse = Tool.Model;
            FastStringBuilder sb = new FastStringBuilder();
            sb.Append(ProduceLegacyFileHeader(className, ".h"));
            sb.Append("class ").Append(className);
            sb.Append(StringTable.ReadString(12312));
            sb.Append(StringTable.ReadString(12323)).Append(className).Append(StringTable.ReadString(12336));
            sb.Append(StringTable.ReadString(7877));
            // Protected section: detection addresses and the four write-frame buffers, in the
            // order Code_OpT fixes.
            sb.Append(Code_OpT(driver));
            sb.Append("};");
            sb.Append(StringTable.ReadString(12323)).Append(className).Append(StringTable.ReadString(12388));
            sb.Append(StringTable.ReadString(7877));
            // Null means some net command could not be converted; then no header file is written
            // and Run returns false.
            string driverCode = Code_Fields(driver);
            if(driverCode == null)
            {
                return false;
            }
            sb.Append(Code_Fields(driver));
            sb.Append("};");
            sb.Append(SS.EOL);
            // Same path pattern and delete-then-write sequence as the .mg.cpp file; the method
            // returns true once it gets this far.
            string outputFile = CompilerConfiguration.AutoDriverDirectory + SS.FSc + className + ".h";
            bool deleted = FileSystemHelper.SafeDelete(outputFile);
            bool statusOne = FileSystemHelper.ManagedWrite(outputFile, sb.ToString());
            return true;
        }

        /// <summary>
        ///  Check for variables/commands that might clash with dalvatoDataAccess
        /// </summary>
        private bool CreateDalvatoKeyClashCheck(Driver driver)
        {
            bool ret = true;

            // The configuration can switch off all clash checks, and the step then counts as
            // passed.
            if(CompilerConfiguration.IgnoreDtmKeyClashes)
            {
                return true;
            }

            // Make sure there's no two soft variables with the same name
            var collisionCheck = new Dictionary<string, object>();
            // Each resource name is the prefix from resourceTypeConversions for its type plus the
            // legacy name, e.g. prefix + "A_1" for id "A.1"; types not in the table get no prefix.
            foreach(var resource in driver.AutoAcquisitionBody.Resources)
            {
                // The first out value (the category) is discarded; the second, the string-table
                // prefix, is what is prepended.
                GetClashCheckElements(resource.Value, out _, out var prependedType);
                ret &= ClashCheckElement(resource.Value, prependedType, collisionCheck);
            }

            // Group check runs over the full set of resource names, after every duplicate has been
            // recorded.
            ret &= CheckUpForClashesMasterBag(collisionCheck);

            // Make sure there's no two commands with the same name as well
            collisionCheck = new Dictionary<string, object>();
            foreach(var resource in driver.AutoAcquisitionBody.NetCommands)
            {
                // Every command name gets the "CTLDT_" prefix, the same one the command
                // declaration uses as its first argument.
                ret &= ClashCheckElement(resource.Value, "CTLDT_", collisionCheck);
            }

            ret &= CheckUpForClashesMasterBag(collisionCheck);

            return ret;
        }

        /// <summary>
        /// Checks for resources/commands with similar names
        /// </summary>
        /// <param name="traceable">Trace this for clashes with existing entries in checkAgainst</param>
        /// <param name="prependedType">What should be prepended to this element's name</param>
        /// <param name="checkAgainst">Where should two similar names be found (will add found names)</param>
        private bool ClashCheckElement(ITraceableSpecification traceable, string prependedType, Dictionary<string, object> checkAgainst)
        {
            // Key is the prefix followed by the id with '.' and '-' replaced, so ids that differ
            // only in those characters can collide.
            string elementName = prependedType + GetLegacyResourceName(traceable);

            // A repeated name gives an error naming it and false; a third occurrence reports
            // again, because the name stays in the set.
            if(checkAgainst.ContainsKey(elementName))
            {
                Error error = new Error(Strings.DuplicateName, new string[] { elementName });
                AddNotification(error);
                return false;
            }
            else
            {
                // The dictionary is used as a set; values are always null.
                checkAgainst.Add(elementName, null);
            }

            return true;
        }

        /// <summary>
        /// Checks for groups of resources that might clash with other groups of resources.
        /// </summary>
        /// <param name="dictionary">Where should the entries be looked for</param>
        private bool CheckUpForClashesMasterBag(Dictionary<string, object> dictionary)
        {
            bool status = true;

            // Prepare a list of lists.
            var lookupDictionary = new Dictionary<string, string[]>();
            // Rebuilds the name-to-group map on every call; each name points to the whole array of
            // its group, itself included.
            foreach(var resourceGroup in semanticInfo)
            {
                foreach(var resource in resourceGroup)
                {
                    lookupDictionary.Add(resource, resourceGroup);
                }
            }

            // For all elements
            foreach(var resource in dictionary)
            {
                // Take all similar elements
                if(lookupDictionary.ContainsKey(resource.Key))
                {
                    string[] similarResources = lookupDictionary[resource.Key];

                    // And check them against clashMasterBag
                    foreach(var similarResource in similarResources)
                    {
                        // A name is not compared with itself.
                        if(similarResource == resource.Key)
                        {
                            continue;
                        }

                        // A clash between two names is reported twice, once while visiting each of
                        // them, because every entry of the set is visited.
                        if(dictionary.ContainsKey(similarResource))
                        {
                            Error error = new Error(Strings.DtmGenerationWarningKeyCollision, new string[] { resource.Key, similarResource });
                            AddNotification(error);
                            status = false;
                        }
                    }
                }
            }

            return status;
        }

        /// <summary>
        /// Returns the legacy class evaluation condition return logical complement
        /// </summary>
        private bool GenerateEvaluationCode<T>(T resource) where T : IExistenceCondition, IToolCompatible
        {
            // Requires all bits of Tool.Model in the compatibility mask; a resource lacking them
            // returns true, which selects the fixed line in Code_Fields.
            if(!((resource.CompatibleWith & Tool.Model) == Tool.Model))
            {
                // Resource is not compatible with legacy so it will be ignored.
                return true;
            }

            if(resource.ExistenceCondition == null)
            {
                // Always exists, so ignore.
                return false;
            }

            // Evaluated statically with an empty workspace, so only conditions that need no live
            // data can give a value.
            DataValue val = resource.ExistenceCondition.Solve(new EWorkspace(null));
            if(val == null)
            {
                // If it fails to be evaluated, treat it as existing.
                return false;
            }
            bool inverse = false;

            // Boolean false gives true; Boolean true leaves false.
            if(val.DataValueType == DataValueType.Boolean)
            {
                inverse = !val.GetValue<bool>();
            }
            // Integer zero gives true, e.g. 0 → true and 5 → false; any other value type leaves
            // false.
            if(val.DataValueType == DataValueType.Integer)
            {
                inverse = val.GetValue<decimal>() == 0m;
            }

            return inverse;
        }

        /// <summary>
        /// Tracks resource descriptions across one Code_Fields pass: the first use of a description
        /// gives an empty suffix and a repeat gives a fixed string-table suffix.
        /// </summary>
        private string ProduceEvaluationCode(ResourceSpecification resource, Dictionary<string, object> clashCheck)
        {
            // Straight away, check for illegal values
            if(resource.Description == null)
            {
                // A missing description gives no suffix and is not recorded, so it never counts as
                // a repeat.
                return string.Empty;
            }

            // Cast it into a string
            var propertyValue = resource.Description.ToString();
            // Compares by the description's ToString text, so two descriptions with equal text
            // count as a repeat.
            if(clashCheck.ContainsKey(propertyValue))
            {
                return StringTable.ReadString(12631);
            }
            else
            {
                clashCheck.Add(propertyValue, null);
            }

            return string.Empty;
        }

        /// <summary>
        /// Takes the fields part of the header file
        /// </summary>
        private string Code_Fields(Driver driver)
        {
            //Loop over resources
            Dictionary<string, object> clashCheck = new Dictionary<string, object>();
            FastStringBuilder sb = new FastStringBuilder();
            // Resources come first, then net commands, each with its own declaration block.
            foreach(var resource in driver.AutoAcquisitionBody.Resources)
            {
                // Resources not fully compatible with Tool.Model are left out, so
                // GenerateEvaluationCode's own compatibility test always passes for them.
                if(!((resource.Value.CompatibleWith & Tool.Model) == Tool.Model))
                {
                    continue;
                }

                string evaluationCode = ProduceEvaluationCode(resource.Value, clashCheck);
                // Declaration name is "DRC_" plus the resource id, e.g. id 7 gives DRC_7.
                string caName = "DRC_" + resource.Value.Id;

                // The third argument is the repeated-description suffix from
                // ProduceEvaluationCode, appended to the second argument of the behaviour call.
                string out_exp = Code_Part_OpT_Existance_Condition(resource.Value, caName, evaluationCode);
                // A resource whose conditions cannot be converted is skipped without an error;
                // only its blank line is written.
                if(out_exp != null)
                {
                    sb.Append(StringTable.ReadString(12653)).Append(caName);
                    sb.Append(SS.EOL);

                    // When GenerateEvaluationCode returns true, a fixed line replaces the
                    // generated declarations.
                    if(GenerateEvaluationCode(resource.Value))
                    {
                        sb.Append(StringTable.ReadString(12678)).Append(SS.EOL);
                    }
                    else
                    {
                        sb.Append(out_exp).Append(SS.EOL);
                        sb.Append(StringTable.ReadString(12808)).Append(caName).Append(StringTable.ReadString(12833));
                    }
                }

                sb.Append(SS.EOL);
            }

            foreach(var resource in driver.AutoAcquisitionBody.NetCommands)
            {
                // Commands whose resource id type code is "VOID" get no declaration.
                if(resource.Value.ResourceId.TypeCode == "VOID")
                {
                    continue;
                }

                // Declaration name is "NCMD_" plus the command id.
                string caName = "NCMD_" + resource.Value.Id;
                string out_exp = Code_Part_OpT_Existance_Condition(resource.Value, driver, caName);
                if(out_exp == null)
                {
                    // Unlike resources, one failing command aborts the whole fields section.
                    return null;
                }

                sb.Append(StringTable.ReadString(12868)).Append(caName);
                sb.Append(SS.EOL);

                if(GenerateEvaluationCode(resource.Value))
                {
                    sb.Append(StringTable.ReadString(12678)).Append(SS.EOL);
                }
                else
                {
                    sb.Append(out_exp).Append(SS.EOL);
                    sb.Append(StringTable.ReadString(12808)).Append(caName).Append(StringTable.ReadString(12833));
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Takes the protected fields part of the header file
        /// </summary>
        private string Code_OpT(Driver driver)
        {
            FastStringBuilder sb = new FastStringBuilder();

            // Each pair is a declaration name and its address list; detection addresses come first
            // under the name "string ", then the write frames in the order HW, UI, PA, VARIABLE.
            Pair<string, MemoryAddressList>[] items = new Pair<string, MemoryAddressList>[]
            {
                // Detection memory addresses
                new Pair<string, MemoryAddressList>("string ", Code_Part_OpT_MemoryAddr_Detection(driver)),

                // The write buffers
                new Pair<string, MemoryAddressList>("__WRITE_FRAMES_START_HW", Code_Part_OpT_MemoryAddr_WriteFrames(driver, ResourceType.Hardware)),
                new Pair<string, MemoryAddressList>("__WRITE_FRAMES_START_UI", Code_Part_OpT_MemoryAddr_WriteFrames(driver, ResourceType.Operational)),
                new Pair<string, MemoryAddressList>("__WRITE_FRAMES_START_PA", Code_Part_OpT_MemoryAddr_WriteFrames(driver, ResourceType.Parameter)),
                new Pair<string, MemoryAddressList>("__WRITE_FRAMES_START_VARIABLE", Code_Part_OpT_MemoryAddr_WriteFrames(driver, ResourceType.Virtual))
            };

            foreach(var addrListPair in items)
            {
                // Each category yields one declaration line followed by one declaration and one
                // prefetch call per address.
                string tempBuffer = Code_Part_OpT_Write_Buffers(addrListPair.FirstItem, addrListPair.SecondItem);
                sb.Append(tempBuffer);
            }

            return sb.ToString();
        }

        private string ProduceLegacyFileHeader(string msk, string extension)
        {
            // Carries the local time from DateTime.Now, so regenerated files differ even when the
            // driver does not.
            string part_1 = "// Code generated by DataAcquisition/DriverGenerator.exe\n" +
                            "// Generation time {2}\n";
            part_1 = string.Format(part_1, msk, extension, DateTime.Now);

            return part_1;
        }

        private string ProduceLegacyFileFooter(string msk)
        {
            // The class name is placed four times between fixed string-table pieces.
            FastStringBuilder sb = new FastStringBuilder();
            sb.Append("dalvato_constructor_");
            sb.Append(msk);
            sb.Append(StringTable.ReadString(14339));
            sb.Append(StringTable.ReadString(14348));
            sb.Append(msk);
            sb.Append(StringTable.ReadString(14339));
            sb.Append(SS.EOL);
            sb.Append(StringTable.ReadString(14369));
            sb.Append(msk);
            sb.Append(StringTable.ReadString(14382));
            sb.Append(msk);
            sb.Append(StringTable.ReadString(14467));

            string ret = sb.ToString();
            return ret;
        }

        private string Code_Part_OpT_Write_Buffers(string categoryName, MemoryAddressList addresses)
        {
            FastStringBuilder sb = new FastStringBuilder();

            // Category name is appended directly after "const string"; an empty address list
            // produces only this line.
            sb.Append("const string");
            sb.Append(categoryName);
            sb.Append(SS.EOL);
            int counter = 0;
            // Addresses are numbered from zero in list order, e.g. the third hardware address is
            // named "__WRITE_FRAMES_START_HW2".
            foreach(MemoryAddress item in addresses)
            {
                string varName = categoryName + counter.ToString();
                // Each address is written through the provider-based object conversion, which uses
                // the PhysicalAddress entry when the address matches it.
                string newLine = Code_Part_OpT_Existance_Condition(item, varName);
                sb.Append(newLine);

                // Each address gets a PrefetchDetectionAddress call pairing the category name with
                // the address's own name.
                sb.Append("PrefetchDetectionAddress(");
                sb.Append(categoryName);
                sb.Append(",");
                sb.Append(varName);
                sb.Append(StringTable.ReadString(12833));
                counter++;
            }

            return sb.ToString();
        }

        private MemoryAddressList Code_Part_OpT_MemoryAddr_Detection(Driver driver)
        {
            MemoryAddressCollection localMemoryAddr = new MemoryAddressCollection();
            // The driver fills the collection with its resources' detection addresses.
            driver.GetResourceDetectionAddresses(localMemoryAddr);

            // Converts the collected addresses into a list with GetPackedAddresses, using the read
            // operation and the driver's Rx and Tx buffer sizes.
            MemoryAddressList returned = localMemoryAddr.GetPackedAddresses(OperationType.Read, driver.Anagraphics.RxBufferSize.Value, driver.Anagraphics.TxBufferSize.Value, false);
            return returned;
        }

        private MemoryAddressList Code_Part_OpT_MemoryAddr_WriteFrames(Driver driver, ResourceType resourceType)
        {
            MemoryAddressCollection localMemoryAddr = new MemoryAddressCollection();

            // Only resources of the requested type add their addresses, so each write frame holds
            // one type.
            foreach(KeyValuePair<uint, ResourceSpecification> resource in driver.AutoAcquisitionBody.Resources)
            {
                if(resource.Value.ResourceType == resourceType)
                {
                    resource.Value.AddResourceAddresses(localMemoryAddr);
                }
            }

            // Same conversion and buffer sizes as the detection list.
            MemoryAddressList returned = localMemoryAddr.GetPackedAddresses(OperationType.Read, driver.Anagraphics.RxBufferSize.Value, driver.Anagraphics.TxBufferSize.Value, false);
            return returned;
        }

        /// <summary>
        /// Produce the legacy code for an element
        /// </summary>
        private static string Code_Part_OpT_Existance_Condition(ResourceSpecification traceableResource, string name, string dtmFacingName)
        {
            // Declarations for the conditions go into sb; createdClasses collects the argument
            // names of the final call, in order.
            FastStringBuilder sb = new FastStringBuilder();
            List<string> createdClasses = new List<string>();

            // First argument is the write-frame category of the resource type, second is the
            // string-table prefix plus legacy name plus suffix.
            GetClashCheckElements(traceableResource, out string type, out string commName);
            createdClasses.Add(type);
            commName = commName + GetLegacyResourceName(traceableResource) + dtmFacingName;
            createdClasses.Add(commName);

            // Not all elements can be there hence the sets of ifs
            ECondition ecExistance = null;

            // Only numeric resources have a multiplicator condition; every other resource passes
            // NULL in that position.
            if(traceableResource is NumericResourceSpecification)
            {
                ecExistance = ((NumericResourceSpecification)traceableResource).MultiplicatorCondition;
            }

            // The order of this array fixes the argument positions in the emitted addDRS_CData
            // call.
            Pair<string, object>[] testValues = new Pair<string, object>[]
            {
                new Pair<string, object>("Existence", traceableResource.ExistenceCondition),
                new Pair<string, object>("ValueEvaluation", traceableResource.ValueEvaluationCondition),
                new Pair<string, object>("MeasurementUnit", traceableResource.MeasurementUnitCondition),
                new Pair<string, object>("Multiplicator", ecExistance),
                new Pair<string, object>("AccessCoordinates", traceableResource.ValueAccessCoordinates)
            };

            // The real check, making sure we're not doing things we shouldn't.
            foreach(Pair<string, object> check in testValues)
            {
                // A missing condition still takes its position, as the literal NULL.
                if(check.SecondItem == null)
                {
                    createdClasses.Add("NULL");
                    continue;
                }
                else
                {
                    // Example: name DRC_7 and slot Existence give the declaration name
                    // DRC_7_Existence.
                    string subName = name + "_" + check.FirstItem;
                    string outputTest = null;
                    {
                        // Conditions go through the RPN expression writer; access coordinates go
                        // through the provider-based object writer.
                        if(check.SecondItem is ECondition)
                        {
                            outputTest = Code_Part_Of_OpT_Existance_Condition((ECondition)check.SecondItem, subName);
                        }
                        else
                        {
                            outputTest = Code_Part_OpT_Existance_Condition(check.SecondItem, subName);
                        }
                    }

                    if(outputTest == null)
                    {
                        // Any slot that cannot be converted makes the whole resource declaration
                        // null.
                        return null;
                    }

                    sb.Append(outputTest);
                    createdClasses.Add(subName);
                }
            }

            // Combine it into one class.
            sb.Append(SS.Tab).Append("CDriver_Behavior* ").Append(name).Append(" = DevicesCoreFunctions::addDRS_CData(");

            // Writes a comma (SS.C) before every argument except the first. Example: only
            // Existence and AccessCoordinates set gives category, name, DRC_7_Existence, NULL,
            // NULL, NULL, DRC_7_AccessCoordinates.
            bool first = true;
            foreach(string itemName in createdClasses)
            {
                if(first)
                {
                    first = !first;
                }
                else
                {
                    sb.Append(SS.C);
                }

                sb.Append(itemName);
            }

            sb.Append(StringTable.ReadString(12833));

            return sb.ToString();
        }

        private string Code_Part_OpT_Existance_Condition(NetCommandSpecification traceableCommand, Driver driver, string dtmFacingName)
        {
            // sb collects the declarations that must precede the call, and ret collects the call's
            // three arguments.
            FastStringBuilder sb = new FastStringBuilder();
            FastStringBuilder ret = new FastStringBuilder();

            // Uses the same "CTLDT_" name that the key clash check records for commands.
            string name = "CTLDT_" + GetLegacyResourceName(traceableCommand);
            ret.Append(name);
            ret.Append(SS.C);

            string subName = dtmFacingName + "_ValueExistence";
            // A missing condition means the command is always present and is passed as "NULL";
            // the expression loop reads ec.Expression, so only a present condition goes through it.
            ECondition ecExistance = traceableCommand.ExistenceCondition;

            if(ecExistance == null)
            {
                ret.Append("NULL");
            }
            else
            {
                // The condition's items are declared under names derived from dtmFacingName +
                // "_ValueExistence".
                string existenceCode = Code_Part_Of_OpT_Existance_Condition(ecExistance, subName);
                if(existenceCode == null)
                {
                    return null;
                }

                sb.AppendLine(existenceCode);
                ret.Append(subName);
            }
            ret.Append(SS.C);

            subName = dtmFacingName + "_CommandExpression";
            // Second argument is the write sequence declared under dtmFacingName +
            // "_CommandExpression"; a failing sequence makes the whole command null.
            string sequenceCode = Code_Part_OpT_Sequence(driver, traceableCommand.CommandsSequence, subName);

            if(sequenceCode == null)
            {
                return null;
            }

            sb.AppendLine(sequenceCode);
            ret.Append(subName);

            // Now a class has to be created with it all together
            string retClassName = SS.Tab + "CDriver_Behavior* " + dtmFacingName + " = DevicesCoreFunctions::addDRS_CData(" + ret.ToString() + ");";
            sb.AppendLine(retClassName);

            // General outcome
            return sb.ToString();
        }

        private static string GetLegacyResourceName(ITraceableSpecification traceableResource)
        {
            // Works on the text of the inner resource id, e.g. "A.1-B" has '.' turned into '_' and
            // '-' into a string-table piece.
            string valueAsString = traceableResource.ResourceId.ResourceId.ToString();

            valueAsString = valueAsString.Replace(".", "_");
            valueAsString = valueAsString.Replace("-", StringTable.ReadString(16337));

            return valueAsString;
        }

        private static void GetClashCheckElements(ResourceSpecification traceable, out string type, out string commandName)
        {
            // Both outputs stay empty when no table entry matches the resource type.
            type = string.Empty;
            commandName = string.Empty;

            foreach(var conversion in resourceTypeConversions)
            {
                if(conversion.FirstItem == traceable.ResourceType)
                {
                    type = conversion.SecondItem;
                    commandName = conversion.ThirdItem;

                    // Stops at the first match, so only the first entry for a type is used.
                    break;
                }
            }
        }

        private static string Code_Part_Of_OpT_Existance_Condition(ECondition ec, string leftName)
        {
            // Item declarations collect in sb_end and the ECondition lines in sb; sb is appended
            // last, so every item is declared before the lines that use it.
            FastStringBuilder sb = new FastStringBuilder();
            FastStringBuilder sb_end = new FastStringBuilder();

            sb.Append(SS.Tab + "ECondition " + leftName + " = {");
            int counter = 0;
            // Each RPN item is named leftName, the SS.U separator and its index, e.g. X, SS.U, 0
            // for the first item.
            foreach(RpnItem item in ec.Expression)
            {
                string rightName = leftName + SS.U + counter.ToString();
                string newLine = Code_Part_OpT_Existance_Condition(item, rightName);
                // An item with no matching provider makes the whole expression null.
                if(newLine == null)
                {
                    return null;
                }
                sb_end.Append(newLine);

                // One line per item links the condition name to that item's name, in expression
                // order; an empty expression leaves only the opening line.
                sb.Append(leftName + StringTable.ReadString(16424) + rightName + StringTable.ReadString(12833));
                counter++;
            }
            sb_end.Append(sb.ToString());

            return sb_end.ToString();
        }

        private string Code_Part_OpT_Sequence(Driver driver, List<string> resourceList, string leftName)
        {
            FastStringBuilder sb = new FastStringBuilder();
            // The first emitted operation becomes the head (longestCode); every later one is
            // collected in savingOrder and chained to the head at the end.
            List<string> savingOrder = new List<string>();

            string longestCode = null;
            int counter = 0;

            // An empty sequence produces an empty string, which callers treat as success.
            foreach(string resource in resourceList)
            {
                sb.Append(StringTable.ReadString(16445) + resource + StringTable.ReadString(16458));
                string rightName = leftName;
                // Only the first item keeps leftName as it is; later ones get the separator and
                // the running index, which counts every item, e.g. the second is leftName, SS.U,
                // 1.
                if(longestCode != null)
                {
                    rightName = rightName + SS.U + counter.ToString();
                }

                counter++;

                // Every step must name a known write operation; an unknown name gives a
                // CommandSequenceIsNotValid error and null.
                if(driver.AutoAcquisitionBody.WriteOperations.ContainsKey(resource))
                {
                    WriteSpecification item = driver.AutoAcquisitionBody.WriteOperations[resource];
                    // Write operations with an access condition cannot be written here and abort
                    // the sequence with an error.
                    if(item.AccessCondition != null)
                    {
                        Error error = new Error(Strings.ExecutionConditionNotSupportedInLegacy, new string[] { resource });
                        AddNotification(error);
                        return null;
                    }

                    // Produce the data to write.
                    DataValue val = item.GetDataValue(null, new NetCommandArgumentCollection(null, new List<WriteArgumentSpecification>()));
                    if(val == null)
                    {
                        Error error = new Error(Strings.NullDataValue, new string[] { resource });
                        AddNotification(error);
                        return null;
                    }

                    // Generate the legacy code
                    string saveString = rightName + "_Access";
                    string newLine = Code_Part_OpT_Existance_Condition(item.ValueAccessCoordinates, saveString);
                    sb.AppendLine(newLine);

                    // Writes that cannot skip readback get an extra NET behaviour declaration
                    // before the write itself.
                    if(!item.ValueAccessCoordinates.CanISkipReadback)
                    {
                        // Set value, readback, then write.
                        string name = rightName;
                        // Once a head exists, the readback name gets the SS.P0 suffix.
                        if(longestCode != null)
                        {
                            name += SS.P0;
                        }

                        string newline_ = StringTable.ReadString(16755) + name + "_Behavior = DevicesCoreFunctions::addDRS_NET_CData(" + saveString + ");";
                        sb.AppendLine(newline_);

                        if(longestCode == null)
                        {
                            longestCode = name;
                        }
                        else
                        {
                            savingOrder.Add(name);
                        }
                    }

                    // Suffix SS.V0 is added whenever a head already exists, including one set just
                    // above by this item's readback. Trace for [W1 needing readback, W2 not]: the
                    // head is leftName, then leftName+V0, and W2's write name is saved too.
                    string totalName = rightName;
                    if(longestCode != null)
                    {
                        totalName += SS.V0;
                    }
                    string newline__ = StringTable.ReadString(16850) + totalName + " = DevicesCoreFunctions::addWriteOperationData(" + val.ToString() + SS.C + saveString + ");";
                    sb.AppendLine(newline__);

                    if(longestCode == null)
                    {
                        longestCode = totalName;
                    }
                    else
                    {
                        savingOrder.Add(totalName);
                    }
                }
                else
                {
                    Error error = new Error(Strings.CommandSequenceIsNotValid, new string[] { resource });
                    AddNotification(error);
                    return null;
                }
            }

            // Each saved name is linked to the head in the order it was produced.
            foreach(string listItem in savingOrder)
            {
                string newLine = longestCode + StringTable.ReadString(16924) + listItem + ");";
                sb.AppendLine(newLine);
            }

            return sb.ToString();
        }

        private static string Code_Part_OpT_Existance_Condition(object securityCondition, string leftName)
        {
            // Any object type missing from constructorProviders makes this declaration null.
            LegacyConstructorProviderCore prov = GetConstructorMatches(securityCondition);

            if(prov == null)
            {
                return null;
            }

            string part_2_1;

            List<Pair<string, object>> subItems;
            // The provider fills the constructor text and the ordered argument list; a false
            // result also gives null.
            if(prov.GetConstructor(securityCondition, out part_2_1, out subItems))
            {
                FastStringBuilder beforeLine = new FastStringBuilder();
                FastStringBuilder insideLine = new FastStringBuilder();

                bool first = true;
                foreach(Pair<string, object> tmp in subItems)
                {
                    Pair<string, object> item = tmp;
                    if(first)
                    {
                        first = !first;
                    }
                    else
                    {
                        insideLine.Append(SS.C);
                    }

                    // An argument with a value is declared first under leftName, SS.U and its key,
                    // and referenced by that name; an argument without a value uses its key text
                    // directly, e.g. a number.
                    if(item.SecondItem != null)
                    {
                        string newVariableName = leftName + SS.U + item.FirstItem;
                        insideLine.Append(newVariableName);

                        string newLine_1 = Code_Part_OpT_Existance_Condition(item.SecondItem, newVariableName);
                        if(newLine_1 == null)
                        {
                            // A failing nested object fails the whole declaration, so a null at
                            // any depth reaches the top-level caller.
                            return null;
                        }

                        beforeLine.Append(newLine_1);
                    }
                    else
                    {
                        insideLine.Append(item.FirstItem);
                    }
                }

                // Put together the ECondition
                beforeLine.Append(part_2_1);
                // Array types use a shorter layout built around the inline list; other types
                // repeat the constructor text around the argument list.
                if(prov.Type.IsArray)
                {
                    beforeLine.Append(StringTable.ReadString(672));
                    beforeLine.Append(leftName);
                    beforeLine.Append(StringTable.ReadString(16945));
                    beforeLine.Append(insideLine.ToString());
                }
                else
                {
                    beforeLine.Append(StringTable.ReadString(16956));
                    beforeLine.Append(leftName);
                    beforeLine.Append(StringTable.ReadString(16961));
                    beforeLine.Append(StringTable.ReadString(16968));
                    beforeLine.Append(part_2_1);
                    beforeLine.Append(StringTable.ReadString(16977));
                    beforeLine.Append(insideLine.ToString());
                    beforeLine.Append(StringTable.ReadString(1517));
                }
                beforeLine.Append(StringTable.ReadString(16980));

                return beforeLine.ToString();
            }
            else
            {
                return null;
            }
        }

        private static LegacyConstructorProviderCore GetConstructorMatches(object item)
        {
            // Scans the table in declaration order and returns the first provider that accepts the
            // item, or null.
            foreach(LegacyConstructorProviderCore provider in constructorProviders)
            {
                if(provider.MatchesType(item))
                {
                    return provider;
                }
            }

            return null;
        }

        private static void GetOperatorAccessCoordinatesConstructor(RpnOperatorAccessCoordinates item, out string constructor, List<Pair<string, object>> subItems)
        {
            // The nested AccessCoordinates object becomes its own declaration through the
            // AccessCoordinates entry.
            constructor = StringTable.ReadString(16987);
            Pair<string, object> coordinates = new Pair<string, object>(StringTable.ReadString(17044), item.AccessCoordinates);
            subItems.Add(coordinates);
        }

        private static void GetAndConstructor(RpnOperatorAnd item, out string constructor, List<Pair<string, object>> subItems)
        {
            // Logical and arithmetic operators carry no arguments; only their constructor text is
            // written.
            constructor = StringTable.ReadString(17079);
        }

        private static void GetLookUpConstructor(RpnOperatorLookUp item, out string constructor, List<Pair<string, object>> subItems)
        {
            constructor = StringTable.ReadString(17108);
            // Four arguments in order: default value, keys, values and key count; keys and values
            // are arrays declared through the array entries.
            Pair<string, object> defaultValue = new Pair<string, object>(item.DefaultValue.GetValue<decimal>().ToString(), null);
            Pair<string, object> keys = new Pair<string, object>(StringTable.ReadString(17143), item.LookUpKeys);
            Pair<string, object> values = new Pair<string, object>(StringTable.ReadString(17152), item.LookUpValues);
            // The count comes from the keys array, e.g. three keys give "3".
            Pair<string, object> count = new Pair<string, object>(item.LookUpKeys.Length.ToString(), null);
            subItems.Add(defaultValue);
            subItems.Add(keys);
            subItems.Add(values);
            subItems.Add(count);
        }

        private static string FormatArray<T>(T[] values) where T : DataValue
        {
            // Joins the values' text with SS.C between a string-table opener and closer; an empty
            // array yields only those two pieces.
            string result = StringTable.ReadString(17165);
            bool first = true;
            foreach(T value in values)
            {
                if(first)
                {
                    first = !first;
                }
                else
                {
                    result += SS.C;
                }
                result += value.ToString();
            }
            result += StringTable.ReadString(12049);
            return result;
        }

        private static void GetNotConstructor(RpnOperatorNot item, out string constructor, List<Pair<string, object>> subItems)
        {
            constructor = StringTable.ReadString(17168);
        }

        private static void GetOrConstructor(RpnOperatorOr item, out string constructor, List<Pair<string, object>> subItems)
        {
            constructor = StringTable.ReadString(17197);
        }

        private static void GetEqualsConstructor(RpnOperatorEquals item, out string constructor, List<Pair<string, object>> subItems)
        {
            constructor = StringTable.ReadString(17224);
        }

        private static void GetAdditionConstructor(RpnOperatorAddition item, out string constructor, List<Pair<string, object>> subItems)
        {
            constructor = StringTable.ReadString(17259);
        }

        private static void GetDivisionConstructor(RpnOperatorDivision item, out string constructor, List<Pair<string, object>> subItems)
        {
            constructor = StringTable.ReadString(17298);
        }

        private static void GetMultiplicationConstructor(RpnOperatorMultiplication item, out string constructor, List<Pair<string, object>> subItems)
        {
            constructor = StringTable.ReadString(17337);
        }

        private static void GetSubtractionConstructor(RpnOperatorSubtraction item, out string constructor, List<Pair<string, object>> subItems)
        {
            constructor = StringTable.ReadString(17388);
        }

        private static void GetValueConstructor(RpnValue item, out string constructor, List<Pair<string, object>> subItems)
        {
            constructor = StringTable.ReadString(17433);
            // The value is read as a decimal and written as text, followed by a fixed flag
            // argument.
            decimal value = item.DataValue.GetValue<decimal>();
            Pair<string, object> valuePair = new Pair<string, object>(value.ToString(), null);
            Pair<string, object> flagPair = new Pair<string, object>(StringTable.ReadString(11833), null);
            subItems.Add(valuePair);
            subItems.Add(flagPair);
        }

        private static void GetAccessCoordinatesConstructor(AccessCoordinates item, out string constructor, List<Pair<string, object>> subItems)
        {
            constructor = StringTable.ReadString(17450);
            // Five arguments in order: address (declared separately through its own entry),
            // endianness flag, sign flag, start bit and bit count.
            Pair<string, object> address = new Pair<string, object>(StringTable.ReadString(17491), item.MemoryAddress);
            // Each flag takes one of two string-table values, the first when the property is false
            // and the second when it is true.
            string littleEndian = StringTable.ReadString(11833);
            if(item.IsLittleEndian)
            {
                littleEndian = StringTable.ReadString(11844);
            }
            Pair<string, object> littleEndianPair = new Pair<string, object>(littleEndian, null);
            string signed = StringTable.ReadString(11833);
            if(item.IsSigned)
            {
                signed = StringTable.ReadString(11844);
            }
            Pair<string, object> signedPair = new Pair<string, object>(signed, null);
            Pair<string, object> startBit = new Pair<string, object>(item.StartBit.ToString(), null);
            Pair<string, object> bitCount = new Pair<string, object>(item.BitCount.ToString(), null);
            subItems.Add(address);
            subItems.Add(littleEndianPair);
            subItems.Add(signedPair);
            subItems.Add(startBit);
            subItems.Add(bitCount);
        }

        private static void GetPhysicalAddressConstructor(PhysicalAddress item, out string constructor, List<Pair<string, object>> subItems)
        {
            constructor = StringTable.ReadString(17506);
            // Read through a RegisterAddress variable to get the start address and register count,
            // the two arguments in that order.
            RegisterAddress register = item;
            Pair<string, object> startAddress = new Pair<string, object>(register.StartAddress.ToString(), null);
            Pair<string, object> registerCount = new Pair<string, object>(register.NumberOfRegisters.ToString(), null);
            subItems.Add(startAddress);
            subItems.Add(registerCount);
        }

        private static void GetArrayConstructor<T>(T[] values, out string constructor, List<Pair<string, object>> subItems) where T : DataValue
        {
            constructor = StringTable.ReadString(17543);
            // The whole array becomes one inline argument with no nested declaration, because its
            // value is null.
            Pair<string, object> content = new Pair<string, object>(FormatArray<T>(values), null);
            subItems.Add(content);
        }
    }
}
