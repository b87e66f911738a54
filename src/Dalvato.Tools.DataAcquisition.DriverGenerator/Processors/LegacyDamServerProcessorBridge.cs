/*
 * Builds the text of a generated DAM server source by appending fragments to one shared
 * StringBuilder. GenerateDamServer runs the steps in a fixed order: a header built around the
 * mask, one block per driver parameter, the caller's visibility container text, and then the
 * closing text. It returns everything gathered so far. Each parameter block is chosen by value
 * type and bit count and is assembled by small emitter methods. These combine StringTable
 * fragments with data from the ParameterSpecification and its access coordinates. Nothing here
 * clears the builder, so a second GenerateDamServer call on the same instance returns the first
 * output followed by a new one.
 */
using System;
using System.Linq;
using System.Text;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using System.Windows.Forms;
using App.DriverExport;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
    /// <summary>
    /// Organizes (does a "bridge" between) the two architecture DAM programming scenarios:
    ///     - The kind covered by the 'DAMGenerator' "old" tool, where the pivot element of the query is
    ///       the number of the address to read or write;
    ///     - The new architecture, where the pivot is the ID of the Driver's specification.
    /// </summary>
    public class LegacyDamServerProcessorBridge
    {
        /// <summary>
        /// Comma, then CRLF and a run of spaces, so that a following argument starts on a new,
        /// indented line.
        /// </summary>
        private const string ArgumentSeparator = ",\r\n                                                 ";
        private const string AccessModePhysical = "EW_ACCESSMODE_PHYSICAL";
        private const string AccessModeExtendedLogical = "EW_ACCESSMODE_EXTENDED_LOGICAL";
        private const string AccessModeLogical = "EW_ACCESSMODE_LOGICAL";
        private const string MeasurementUnit00000 = "VMU00000";
        private const string MeasurementUnit00001 = "VMU00001";
        private const string MeasurementUnit00017 = "VMU00017";
        private const string MeasurementUnit00018 = "VMU00018";
        private const string MeasurementUnit00019 = "VMU00019";

        /// <summary>
        /// Backing field for Mask. The header prints it in several forms: through a format string,
        /// in decimal, and split into a quotient and remainder by 256.
        /// </summary>
        private uint _mask = 0;

        
        /// <summary>
        ///     Driver to document.
        /// </summary>
        private Driver _damDriver = null;

        /// <summary>
        ///     The DAM to be documented (the one to be written in the source code).
        /// </summary>
        private string _visibilityContainer = string.Empty;

        /// <summary>
        /// Chooses how l_GenerateDamPhysicalAccessInfo writes the start address: with the hex
        /// format specifier and one prefix when true, or in plain decimal with another prefix when
        /// false.
        /// </summary>
        private bool _addressInHexFormat = false;

        /// <summary>
        /// Gets/sets whether debug useful messages shall be shown (in a MessageBox).
        /// </summary>
        private bool _showMessagesForExceptions = false;

        /// <summary>
        /// Single output buffer shared by every Generate method. Each method appends at the current
        /// end, so the order of calls is the order of the output text.
        /// </summary>
        private StringBuilder m_sbGeneratedSourceCode = new StringBuilder();
        
        /// <summary>
        /// Instantiates a new Processor.
        /// </summary>
        public LegacyDamServerProcessorBridge(uint msk, Driver driver, string container)
        {
            // Values are set through the properties. Hex addresses and message boxes start
            // disabled, and a caller must change them before GenerateDamServer for them to take
            // effect.
            this.Mask = msk;
            this.DataAcquisitionDriver = driver;
            this.VisibilityContainer = container;
            this.AddressInHexFormat = false;

            this.ShowMessagesForExceptions = false;
        }

        public uint Mask
        {
            get
            {
                return this._mask;
            }
            set
            {
                this._mask = value;
            }
        }

        public Driver DataAcquisitionDriver { get => _damDriver; set => _damDriver = value; }
        public string VisibilityContainer { get => _visibilityContainer; set => _visibilityContainer = value; }
        public bool AddressInHexFormat { get => _addressInHexFormat; set => _addressInHexFormat = value; }

        public bool ShowMessagesForExceptions { get => _showMessagesForExceptions; set => _showMessagesForExceptions = value; }

        /// <summary>
        /// Code auto-generator.
        /// </summary>
        public string GenerateDamServer()
        {
            // The order matters because every step appends to the same builder. Swapping these
            // calls would move the parameter blocks or the container text to another place in the
            // output.
            GenerateDamServerSourceBegin();
            
            GenerateDamServerParameterDeclarationsBlock();
            GenerateDamServerVisibilityContainer();
            GenerateDamServerSourceEnd();

            // Returns the whole builder, including text left by any earlier run on this instance.
            return m_sbGeneratedSourceCode.ToString();
        }

        /// <summary>
        /// Loops over all Driver's parameters, accumulating the code.
        /// </summary>
        private void GenerateDamServerParameterDeclarationsBlock()
        {
            // Each parameter is handled inside its own try block. If one parameter fails, the loop
            // continues with the rest, and that parameter's partial text is removed from the
            // builder. Output order follows the iteration order of the
            // Parameters dictionary.
            foreach (Dalvato.Go.DataAcquisition.Engine.Drivers.ParameterSpecification ParameterSpecification in this.DataAcquisitionDriver.Parameters.Values)
            {
                // Builder length before this parameter, so that the catch can cut away any partial
                // text the parameter left.
                int lengthBeforeParameter = this.m_sbGeneratedSourceCode.Length;
                try
                {
                    // BOOLEAN, and any value type not listed here, appends no type-specific text.
                    // Such a parameter still gets its closing block below.
                    switch (ParameterSpecification.ValueType)
                    {
                        case Dalvato.Go.Constants.Enums.DataValueType.NUMERIC:

                            this.GenerateDamParameterForNumericValue(ParameterSpecification);
                            break;

                        case Dalvato.Go.Constants.Enums.DataValueType.ENUM:

                            this.GenerateDamParameterForEnumValue(ParameterSpecification);

                            break;

                        case Dalvato.Go.Constants.Enums.DataValueType.STRING:

                            this.GenerateDamParameterForStringValue(ParameterSpecification);
                            break;

                        case Dalvato.Go.Constants.Enums.DataValueType.BOOLEAN:

                            break;
                    }

                    // Appended only after the type-specific part has succeeded. A parameter that
                    // throws gets neither part, because the catch truncates back to
                    // lengthBeforeParameter.
                    GenerateDamParameterValidityConditionBlock(ParameterSpecification);
                }
                catch (Exception ex)
                {
                    // The failed parameter's partial text is dropped and the failure is traced.
                    // The run then carries on to the next parameter.
                    this.m_sbGeneratedSourceCode.Length = lengthBeforeParameter;
                    // The trace is written on every failure. The dialog is shown only on request.
                    // Format 7127 receives the message, stack trace, Id and Label as its arguments
                    // 0 to 3.
                    System.Diagnostics.Trace.TraceError(ex.ToString());
                    if (this.ShowMessagesForExceptions)
                    {
                        // MessageBox.Show is modal, so generation stops here until the user closes
                        // the dialog.
                        DialogResult dr = MessageBox.Show(

                            string.Format(StringTable.ReadString(7127), ex.Message, ex.StackTrace, ParameterSpecification.Id, ParameterSpecification.Label),

                            string.Format(StringTable.ReadString(7212), System.Reflection.MethodBase.GetCurrentMethod().Name),
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Generates the first part of the Visibility method being generated.
        /// </summary>
        private void GenerateDamServerSourceBegin()
        {
            this.GenerateBlankLine();

            // The mask is formatted once and reused in several header lines below.
            string maskToPrint = string.Format(StringTable.ReadString(7287), this.Mask);

            // Each of these lines goes through GenerateFormattedCodeLine, which pads the text to
            // 75 characters between a fixed prefix and suffix.
            this.GenerateFormattedCodeLine(StringTable.ReadString(7302) + maskToPrint + StringTable.ReadString(7339));
            // Uses the date at generation time, so the same driver gives different output on
            // different days.
            this.GenerateFormattedCodeLine(StringTable.ReadString(7348) + DateTime.Now.ToLongDateString());
            this.GenerateFormattedCodeLine(StringTable.ReadString(7377));
            this.GenerateFormattedCodeLine(StringTable.ReadString(7418));
            this.GenerateSectionBreak();
            // Appended raw, with no padding or line framing, unlike the formatted lines above.
            this.m_sbGeneratedSourceCode.Append(StringTable.ReadString(7568));
            this.m_sbGeneratedSourceCode.Append(StringTable.ReadString(7611));
            this.GenerateBlankLine();
            this.GenerateFormattedCodeLine(StringTable.ReadString(7660) + maskToPrint + StringTable.ReadString(7671) + maskToPrint + StringTable.ReadString(164));
            // Empty text still yields a full framed line, because it is padded to 75 spaces.
            this.GenerateFormattedCodeLine("");
            this.GenerateFormattedCodeLine("");
            this.GenerateFormattedCodeLine(StringTable.ReadString(7696));
            this.GenerateFormattedCodeLine(StringTable.ReadString(7731));
            this.GenerateFormattedCodeLine("");
            this.GenerateSectionBreak();
            this.m_sbGeneratedSourceCode.Append(StringTable.ReadString(7766));
            this.m_sbGeneratedSourceCode.Append(StringTable.ReadString(7831) + maskToPrint + StringTable.ReadString(7868));
            this.m_sbGeneratedSourceCode.Append(StringTable.ReadString(7877));
            // Here the mask appears in plain decimal, not through the format used for maskToPrint.
            this.m_sbGeneratedSourceCode.Append(StringTable.ReadString(7884) + this.Mask.ToString() + StringTable.ReadString(7931));
            this.m_sbGeneratedSourceCode.Append(StringTable.ReadString(7938));
            // The mask is split as Mask / 256 and Mask % 256, and each part is formatted with
            // specifier 2524. Example: 1000 gives 3 and 232, since 3 × 256 = 768 and 1000 − 768 =
            // 232. For masks of 65536 or more the first part exceeds 255. The decimal mask text
            // follows, with its ends trimmed.
            this.m_sbGeneratedSourceCode.Append(StringTable.ReadString(8001) + l_FormatStr(this.Mask / 256u, StringTable.ReadString(2524)) + StringTable.ReadString(8062) + l_FormatStr(this.Mask % 256u, StringTable.ReadString(2524)) + StringTable.ReadString(8067) + l_StrTrimBlanks(l_StringDepositDelimiter(this.Mask)) + StringTable.ReadString(8114));
            this.m_sbGeneratedSourceCode.Append(StringTable.ReadString(8135));
            this.m_sbGeneratedSourceCode.Append(StringTable.ReadString(8166));
        }

        /// <summary>
        /// Writes the visibility container after the parameter declarations.
        /// </summary>
        private void GenerateDamServerVisibilityContainer()
        {
            // Inserted verbatim. The default empty string adds nothing.
            this.m_sbGeneratedSourceCode.Append(this.VisibilityContainer);
        }

        /// <summary>
        /// Adds the closing part at the end.
        /// </summary>
        public void GenerateDamServerSourceEnd()
        {
            // Public, so a caller can invoke it on its own. Each call appends the closing
            // fragments again.
            this.m_sbGeneratedSourceCode.Append(StringTable.ReadString(8181));
            this.m_sbGeneratedSourceCode.Append(StringTable.ReadString(8214));
        }

        /// <summary>
        /// Picks the emitters by bit width. 16 bits writes a type chosen by sign, the common info,
        /// endianness and the multiplicator. 8 bits writes a type chosen by sign, the common info,
        /// signedness and bit placement. Any other width, for example 32, follows the unsigned
        /// 8-bit path and type string whatever IsSigned says, though the signedness line still
        /// reflects IsSigned.
        /// </summary>
        private void GenerateDamParameterForNumericValue(Dalvato.Go.DataAcquisition.Engine.Drivers.ParameterSpecification ParameterSpecification_)
        {
            Dalvato.Go.DataAcquisition.Engine.Drivers.AccessCoordinates ac = ParameterSpecification_.ValueAccessCoordinates;

            switch (ac.BitCount)
            {
                case 16:
                    this.GenerateDamParameterIdLabelInfo( ParameterSpecification_.Id.ToString(), ac.IsSigned ? StringTable.ReadString(8352) : StringTable.ReadString(8327) );
                    this.GenerateDamParameterCommonInfo( ParameterSpecification_ );
                    // Despite its name, this emitter writes one of two fragments chosen by
                    // IsLittleEndian.
                    this.GenerateDamParameterValuesList( ParameterSpecification_ );
                    this.GenerateDamParameterMultiplicatorValue( ParameterSpecification_ );
                    break;

                case 8:

                    this.GenerateDamParameterIdLabelInfo(ParameterSpecification_.Id.ToString(), ac.IsSigned ? StringTable.ReadString(8379) : StringTable.ReadString(8273) );
                    this.GenerateDamParameterCommonInfo(ParameterSpecification_);
                    this.GenerateDamParameterSignedness(ParameterSpecification_);

                    // The signed branch writes only the start bit. The unsigned branch writes both
                    // the start bit and the bit count.
                    if( ac.IsSigned )
                        this.GenerateDamParameterSignedByteValue( ParameterSpecification_ );
                    else
                        this.GenerateDamParameterUnsignedByteValue( ParameterSpecification_ );

                    break;

                default:

                    this.GenerateDamParameterIdLabelInfo(ParameterSpecification_.Id.ToString(), StringTable.ReadString(8273) );
                    this.GenerateDamParameterCommonInfo(ParameterSpecification_);
                    this.GenerateDamParameterSignedness(ParameterSpecification_);
                    this.GenerateDamParameterUnsignedByteValue(ParameterSpecification_);
                    break;
            }
        }
        
        /// <summary>
        /// Follows the same field order as GenerateDamParameterCommonInfo. The default value uses
        /// the enum-specific prefix, and the block ends with endianness and the multiplicator
        /// instead of signedness and bit placement.
        /// </summary>
        private void GenerateDamParameterForEnumValue(Dalvato.Go.DataAcquisition.Engine.Drivers.ParameterSpecification ParameterSpecification_)
        {
            this.GenerateDamParameterIdLabelInfo( ParameterSpecification_.Id.ToString(), StringTable.ReadString(8298));
            this.GenerateDamParameterDescriptiveLabel( ParameterSpecification_.Label );
            this.GenerateDamParameterMeasurementUnit( ParameterSpecification_ );
            this.GenerateDamParameterLowerLimit( ParameterSpecification_ );
            this.GenerateDamParameterHigherLimit( ParameterSpecification_ );
            // Only the first default value is used. Non-numeric values become 0 in
            // GetRegistersValueAsInt.
            this.GenerateDamParameterEnumDefaultValue( GetRegistersValueAsInt(ParameterSpecification_.DefaultValues[0] ) );
            this.GenerateDamParameterAccessInformation( ParameterSpecification_ );
            this.GenerateDamParameterValuesList( ParameterSpecification_ );
            this.GenerateDamParameterMultiplicatorValue( ParameterSpecification_ );
        }

        /// <summary>
        /// Emits exactly what an unsigned 8-bit numeric parameter gets: the same type string,
        /// common info, signedness and bit placement.
        /// </summary>
        private void GenerateDamParameterForStringValue(Dalvato.Go.DataAcquisition.Engine.Drivers.ParameterSpecification ParameterSpecification_)
        {
            this.GenerateDamParameterIdLabelInfo( ParameterSpecification_.Id.ToString(), StringTable.ReadString(8273));
            this.GenerateDamParameterCommonInfo( ParameterSpecification_ );
            this.GenerateDamParameterSignedness( ParameterSpecification_ );
            this.GenerateDamParameterUnsignedByteValue( ParameterSpecification_ );
        }

        /// <summary>
        /// Closes the block of the parameter.
        /// </summary>
        private void GenerateDamParameterValidityConditionBlock(Dalvato.Go.DataAcquisition.Engine.Drivers.ParameterSpecification ParameterSpecification_)
        {
            // The parameter Id sits between the two closing fragments, so each block ends with the
            // Id it belongs to.
            this.m_sbGeneratedSourceCode.Append(StringTable.ReadString(11960) + ParameterSpecification_.Id.ToString() + StringTable.ReadString(12025));
        }

        #region Generaci¾n funciones de cada parßmetro

        /// <summary>
        /// Generates the ID of the parameter, along with the parameter's native type (in the dest. language).
        /// </summary>
        private void GenerateDamParameterIdLabelInfo(string cstrIdParameter_, string cstrTypeFunction_)
        {
            // The type text comes before the Id, with fragment 8817 between them.
            this.m_sbGeneratedSourceCode.Append(StringTable.ReadString(8748) + cstrTypeFunction_ + StringTable.ReadString(8817) + cstrIdParameter_);
        }

        /// <summary>
        /// Generates the label, measurement unit, limits, default value and access information.
        /// </summary>
        private void GenerateDamParameterCommonInfo(Dalvato.Go.DataAcquisition.Engine.Drivers.ParameterSpecification ParameterSpecification_)
        {
            // Output order is label, unit, lower limit, higher limit, default value, then access
            // info. The enum path repeats this order with its own default-value prefix.
            this.GenerateDamParameterDescriptiveLabel( ParameterSpecification_.Label );
            this.GenerateDamParameterMeasurementUnit( ParameterSpecification_ );
            this.GenerateDamParameterLowerLimit( ParameterSpecification_ );
            this.GenerateDamParameterHigherLimit( ParameterSpecification_ );
            // Only the first entry of DefaultValues is read. A non-numeric value is written as 0.
            this.GenerateDamParameterDefaultValue( GetRegistersValueAsInt( ParameterSpecification_.DefaultValues[0] ) );
            this.GenerateDamParameterAccessInformation( ParameterSpecification_ );
        }

        /// <summary>
        /// Differs from GenerateDamParameterEnumDefaultValue only in its leading fragment. Both end
        /// with terminator 1517.
        /// </summary>
        private void GenerateDamParameterDefaultValue(int iDefaultValue_)
        {
            this.m_sbGeneratedSourceCode.Append(StringTable.ReadString(8934) + iDefaultValue_.ToString() + StringTable.ReadString(1517));
        }

        private void GenerateDamParameterEnumDefaultValue(int iDefaultValue_)
        {
            this.m_sbGeneratedSourceCode.Append(StringTable.ReadString(9086) + iDefaultValue_.ToString() + StringTable.ReadString(1517));
        }

        /// <summary>
        /// Gets the UM(s) for this parameter.
        /// </summary>
        private void GenerateDamParameterMeasurementUnit(Dalvato.Go.DataAcquisition.Engine.Drivers.ParameterSpecification ParameterSpecification_)
        {
            // LINQ Count and Contains below throw on a null array. Such an exception reaches the
            // loop's catch, which drops the whole parameter.
            string [] asUnitsOfMeasurement = ParameterSpecification_.MeasurementUnitPreview;
            
            // Fallback text, kept when no case below matches. This covers zero entries, four or
            // more, or an unrecognised combination.
            string strMeasUnits = StringTable.ReadString(9246);
            // The three-unit case needs exactly three entries that include all three listed
            // values, in any order. With exactly three entries, this means they are distinct.
            if (3 == asUnitsOfMeasurement.Count() && asUnitsOfMeasurement.Contains(StringTable.ReadString(9269)) && asUnitsOfMeasurement.Contains(StringTable.ReadString(9286)) && asUnitsOfMeasurement.Contains(StringTable.ReadString(9303)))
            {
                strMeasUnits = StringTable.ReadString(9320);
            }
            else if (2 == asUnitsOfMeasurement.Count())
            {
                // With two entries, only these two pairs are recognised. Any other pair keeps the
                // fallback.
                if (asUnitsOfMeasurement.Contains(StringTable.ReadString(9361)) && asUnitsOfMeasurement.Contains(StringTable.ReadString(9378)))
                    strMeasUnits = StringTable.ReadString(9395);
                else if (asUnitsOfMeasurement.Contains(StringTable.ReadString(9286)) && asUnitsOfMeasurement.Contains(StringTable.ReadString(9303)))
                    strMeasUnits = StringTable.ReadString(9426);
            }
            else if (1 == asUnitsOfMeasurement.Count())
            {
                // A single unit is matched by exact, case-sensitive string equality against each
                // candidate in turn. The first match wins.
                string unit = asUnitsOfMeasurement[0];

                if (unit == StringTable.ReadString(9361))
                    strMeasUnits = StringTable.ReadString(10101);
                else if (unit == StringTable.ReadString(9378))
                    strMeasUnits = StringTable.ReadString(10124);
                else if (unit == StringTable.ReadString(9557))
                    strMeasUnits = StringTable.ReadString(10145);
                else if (unit == StringTable.ReadString(5522))
                    strMeasUnits = StringTable.ReadString(10320);
                else if (unit == StringTable.ReadString(9625))
                    strMeasUnits = StringTable.ReadString(10166);
                else if (unit == StringTable.ReadString(9710))
                    strMeasUnits = StringTable.ReadString(10193);
                else if (unit == StringTable.ReadString(9303))
                    strMeasUnits = StringTable.ReadString(10214);
                else if (unit == StringTable.ReadString(9286))
                    strMeasUnits = StringTable.ReadString(10243);
                else if (unit == StringTable.ReadString(9269))
                    strMeasUnits = StringTable.ReadString(10272);
                else if (unit == StringTable.ReadString(9863))
                    strMeasUnits = StringTable.ReadString(10297);
                else
                    strMeasUnits = StringTable.ReadString(9246);
            }
            
            // Uses prefix 10347, the same prefix used by the multiplicator, endianness and
            // signedness lines.
            this.m_sbGeneratedSourceCode.Append(StringTable.ReadString(10347) + strMeasUnits);
        }

        private void GenerateDamParameterHigherLimit(Dalvato.Go.DataAcquisition.Engine.Drivers.ParameterSpecification ParameterSpecification_)
        {
            // With no literal limit, the reference value is written instead. If the reference is
            // missing as well, reading .Value throws and the loop's catch drops the parameter.
            if ( null == ParameterSpecification_.HigherLimit ) 
            {
                this.m_sbGeneratedSourceCode.Append(StringTable.ReadString(10452));
                this.m_sbGeneratedSourceCode.Append(StringTable.ReadString(10598) + ParameterSpecification_.HigherLimitReference.Value.ToString() + StringTable.ReadString(1517));
            }
            else
            {
                this.m_sbGeneratedSourceCode.Append(StringTable.ReadString(10748));
                // A literal limit goes through GetRegistersValueAsInt, so a non-numeric limit is
                // written as 0.
                this.m_sbGeneratedSourceCode.Append(StringTable.ReadString(10886) + GetRegistersValueAsInt(ParameterSpecification_.HigherLimit).ToString() + StringTable.ReadString(1517));
            }
        }

        private void GenerateDamParameterLowerLimit(Dalvato.Go.DataAcquisition.Engine.Drivers.ParameterSpecification ParameterSpecification_)
        {
            // Mirrors GenerateDamParameterHigherLimit with the lower-limit fields and the same
            // fragments. Only position in the output tells the two limits apart.
            if ( null == ParameterSpecification_.LowerLimit ) {
                this.m_sbGeneratedSourceCode.Append(StringTable.ReadString(10452));
                this.m_sbGeneratedSourceCode.Append(StringTable.ReadString(10598) + ParameterSpecification_.LowerLimitReference.Value.ToString() + StringTable.ReadString(1517));
            }
            else{
                this.m_sbGeneratedSourceCode.Append(StringTable.ReadString(10748));
                this.m_sbGeneratedSourceCode.Append(StringTable.ReadString(10886) + GetRegistersValueAsInt(ParameterSpecification_.LowerLimit).ToString() + StringTable.ReadString(1517));
            }
        }

        private void GenerateDamParameterAccessInformation(Dalvato.Go.DataAcquisition.Engine.Drivers.ParameterSpecification ParameterSpecification_)
        {
            // The type checks run in order and the first match wins. A null address, or one of any
            // other type, appends no access text.
            var da = ParameterSpecification_.ValueAccessCoordinates.MemoryAddress;
            // so we'll call, depending the different cases:
            if (da is Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.PhysicalAddress)
                l_GenerateDamPhysicalAccessInfo(ParameterSpecification_);
            else if (da is Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.LogicalAddress)
                l_GenerateDamLogicalAccessInfo(ParameterSpecification_);
            else if (da is Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.DRVOSAddress)
                l_GenerateDamDRVOSAccessInfo(ParameterSpecification_);
        }

        private void l_GenerateDamPhysicalAccessInfo(Dalvato.Go.DataAcquisition.Engine.Drivers.ParameterSpecification ParameterSpecification_)
        {
            var da = ParameterSpecification_.ValueAccessCoordinates.MemoryAddress as Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.PhysicalAddress;

            string access;
            string value;
            // Both branches append the prefix, then the address, separator 8062, the register
            // count and terminator 1517.
            if (this.AddressInHexFormat)
            {
                access = StringTable.ReadString(11039);
                value = da.StartAddress.ToString(StringTable.ReadString(11036));
            }
            else
            {
                access = StringTable.ReadString(11237);
                value = da.StartAddress.ToString();
            }

            this.m_sbGeneratedSourceCode.Append(access + value + StringTable.ReadString(8062) + da.NumberOfRegisters.ToString() + StringTable.ReadString(1517));
        }

        private void l_GenerateDamLogicalAccessInfo(Dalvato.Go.DataAcquisition.Engine.Drivers.ParameterSpecification ParameterSpecification_)
        {
            var da = ParameterSpecification_.ValueAccessCoordinates.MemoryAddress as Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.LogicalAddress;

            // Only Area and the first SubAreas entry are written. An empty SubAreas throws, which
            // drops the parameter.
            this.m_sbGeneratedSourceCode.Append(StringTable.ReadString(11431) + da.Area.ToString() + StringTable.ReadString(8062) + da.SubAreas[0].ToString() + StringTable.ReadString(1517));
        }

        private void l_GenerateDamDRVOSAccessInfo(Dalvato.Go.DataAcquisition.Engine.Drivers.ParameterSpecification ParameterSpecification_)
        {
            var da = ParameterSpecification_.ValueAccessCoordinates.MemoryAddress as Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.DRVOSAddress;

            // SubAreas[0] is split into bits 8–15 and bits 0–7, and anything above bit 15 is
            // discarded. Example: 0x1234 gives 18 and 52. AreaSizes[0] follows.
            this.m_sbGeneratedSourceCode.Append(StringTable.ReadString(11623) + da.Area.ToString() + StringTable.ReadString(8062) + ((da.SubAreas[0] & 0xff00) >> 0x08).ToString() + StringTable.ReadString(8062) + (da.SubAreas[0] & 0xff).ToString() + StringTable.ReadString(8062) + da.AreaSizes[0].ToString() + StringTable.ReadString(1517));
        }

        private void GenerateDamParameterMultiplicatorValue(Dalvato.Go.DataAcquisition.Engine.Drivers.ParameterSpecification ParameterSpecification_)
        {
            // A numeric specification writes its solved multiplicator expression. Otherwise a
            // DRVOS address writes its first area size, and anything else keeps default text 2524.
            Dalvato.Go.DataAcquisition.Engine.Drivers.NumericParameterSpecification numParam = ParameterSpecification_ as Dalvato.Go.DataAcquisition.Engine.Drivers.NumericParameterSpecification;
            string value = StringTable.ReadString(2524);
            try
            {
                if( numParam != null)
                {
                    // The expression is solved with a workspace built from null.
                    value = numParam.MultiplicatorCondition.Solve( new Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions.EWorkspace(null) ).ToString();
                }
                else
                {
                    var rma = ParameterSpecification_.ValueAccessCoordinates.MemoryAddress as Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.DRVOSAddress;
                    if( rma != null)
                        value = rma.AreaSizes[0].ToString();
                }
            }
            catch (Exception ex)
            {
                // Unlike the loop's catch, a failure here is not traced and the parameter is kept.
                // The value keeps its default text and is still written below.
                if (this.ShowMessagesForExceptions)
                {
                    DialogResult dr = MessageBox.Show(

                        string.Format(StringTable.ReadString(7127), ex.Message, ex.StackTrace, ParameterSpecification_.Id, ParameterSpecification_.Label),

                        string.Format(StringTable.ReadString(7212), System.Reflection.MethodBase.GetCurrentMethod().Name),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            this.m_sbGeneratedSourceCode.Append(StringTable.ReadString(10347) + value);
        }

        private void GenerateDamParameterSignedByteValue(Dalvato.Go.DataAcquisition.Engine.Drivers.ParameterSpecification ParameterSpecification_)
        {
            // Writes only the start bit after prefix 11853.
            this.m_sbGeneratedSourceCode.Append(StringTable.ReadString(11853) + ParameterSpecification_.ValueAccessCoordinates.StartBit.ToString());
        }

        private void GenerateDamParameterUnsignedByteValue(Dalvato.Go.DataAcquisition.Engine.Drivers.ParameterSpecification ParameterSpecification_)
        {
            // Writes the start bit and then the bit count, each after prefix 11853. Example: start
            // bit 4 and 3 bits give two entries, 4 then 3.
            this.m_sbGeneratedSourceCode.Append(StringTable.ReadString(11853) + ParameterSpecification_.ValueAccessCoordinates.StartBit.ToString());
            this.m_sbGeneratedSourceCode.Append(StringTable.ReadString(11853) + ParameterSpecification_.ValueAccessCoordinates.BitCount.ToString());
        }

        private void GenerateDamParameterValuesList(Dalvato.Go.DataAcquisition.Engine.Drivers.ParameterSpecification ParameterSpecification_)
        {
            // 11844 is written for true and 11833 for false. This is the same pair used by
            // GenerateDamParameterSignedness.
            this.m_sbGeneratedSourceCode.Append(StringTable.ReadString(10347) + (ParameterSpecification_.ValueAccessCoordinates.IsLittleEndian ? StringTable.ReadString(11844) : StringTable.ReadString(11833)));
        }

        private void GenerateDamParameterSignedness(Dalvato.Go.DataAcquisition.Engine.Drivers.ParameterSpecification ParameterSpecification_)
        {
            this.m_sbGeneratedSourceCode.Append(StringTable.ReadString(10347) + (ParameterSpecification_.ValueAccessCoordinates.IsSigned ? StringTable.ReadString(11844) : StringTable.ReadString(11833)));
        }

        /// <summary>
        /// Adds a comment explaining what the parameter is about.
        /// </summary>
        private void GenerateDamParameterDescriptiveLabel(string cstrLabelParameter_)
        {
            // The label is wrapped between two fragments as given, so any characters in it reach
            // the output unchanged.
            this.m_sbGeneratedSourceCode.Append(StringTable.ReadString(8824) + cstrLabelParameter_ + StringTable.ReadString(8931));
        }

        #endregion

        #region Methods.


        /// <summary>
        /// Writes a line into the StringBuilder containing the Driver source.
        /// </summary>
        private void GenerateFormattedCodeLine(string cstrGenerationLine_)
        {
            // PadRight only adds spaces and never cuts text. A 10-character text gets 65 spaces,
            // while text over 75 characters is written in full and pushes the suffix right.
            m_sbGeneratedSourceCode.Append(StringTable.ReadString(8734) + cstrGenerationLine_.PadRight(75, ' ') + StringTable.ReadString(8739));
        }

        private void GenerateFormattedCodeLineWithoutLineEnding(string cstrGenerationLine_)
        {
            // Appends the text and then fragment 1686, with no padding or prefix.
            m_sbGeneratedSourceCode.Append(cstrGenerationLine_).Append(StringTable.ReadString(1686));
        }

        /// <summary>
        /// Generates a separator in the output stream.
        /// </summary>
        private void GenerateBlankLine()
        {
            // Uses the same two fragments as GenerateSectionBreak, in the opposite order.
            m_sbGeneratedSourceCode.Append(StringTable.ReadString(8406));
            m_sbGeneratedSourceCode.Append(StringTable.ReadString(8570));
        }

        private void GenerateSectionBreak()
        {
            m_sbGeneratedSourceCode.Append(StringTable.ReadString(8570));
            m_sbGeneratedSourceCode.Append(StringTable.ReadString(8406));
        }

        private int GetRegistersValueAsInt(Dalvato.Go.DataAcquisition.Engine.DataModels.DataValue value)
        {
            // Null or non-numeric values yield 0. Numeric values go through Convert.ToInt32, whose
            // exceptions reach the caller.
            var nDataValue = value as Dalvato.Go.DataAcquisition.Engine.DataModels.NumericDataValue;
            if (null != nDataValue)
                return Convert.ToInt32(nDataValue.GetDamLegacyValue());
            else
                return 0;

        }
        #endregion

        #region Auxiliar methods -non-related to LegacyDamServerProcessor's code-:

        string l_StringDepositDelimiter(object v)
        {
            // Null yields an empty string. Any other value yields its ToString text.
            return v?.ToString() ?? string.Empty;
        }
        /// <summary>
        /// A leading 'H' marks hex digits. "H1F" gives 31 and "42" gives 42. Null yields 0, and an
        /// empty string throws on v[0].
        /// </summary>
        int l_HexOrDecStringDepositValue(string v)                    {
            if (v == null)
                return 0;
            return v[0] == 'H'
                ? int.Parse(v.Substring(1), System.Globalization.NumberStyles.HexNumber)
                : int.Parse(v);
        }
        string l_NumberFormatConversion(long v)                    {
            // Uses the same format specifier as the hex branch of the physical address.
            return v.ToString(StringTable.ReadString(11036));
        }
        string l_StrTrimBlanks(string v)                            {
            return v?.Trim() ?? string.Empty;
        }
        string l_StrLeft(string s, int size)    {
            // Takes the first size characters, capped at the string length. ("abcdef", 3) gives
            // "abc", and a size of 10 gives the whole string. A negative size throws.
            return s?.Substring(0, Math.Min(size, s.Length)) ?? string.Empty;
        }
        string l_StrFrom(string v, int startIdx)                {
            // Returns the text from startIdx to the end. An index past the length throws.
            return v?.Substring(startIdx) ?? string.Empty;
        }
        int l_StrLen(string s)                       {
            return s?.Length ?? 0;
        }
        string l_StrToUpper(string v)                            {
            return v?.ToUpper() ?? string.Empty;
        }
        long l_ValToLong(string s)                       {
            // Null yields 0. Text that is not a whole number throws a FormatException.
            return s != null ? long.Parse(s) : 0L;
        }
        string l_SubString(string v, int startIdx)                {
            return v?.Substring(startIdx) ?? string.Empty;
        }
        /// <summary>
        /// endIdx is exclusive: ("abcdef", 1, 4) gives "bcd".
        /// </summary>
        string l_SubString(string v, int startIdx, int endIdx)    {
            return v?.Substring(startIdx, endIdx - startIdx) ?? string.Empty;
        }
        string l_FormatStr(bool v, string X, string Y)   {
            // Returns X when v is true and Y otherwise.
            return v ? X : Y; 
        }
        int l_StrFind(string v, string s)                         {
            // Returns −1 when s is absent. A null v yields 0, the same result as a match at index
            // 0.
            return v?.IndexOf(s) ?? 0;
        }
        int l_IntVal(string s)                       {
            // Null yields 0. Text that is not a whole number throws a FormatException.
            return s != null ? int.Parse(s) : 0;
        }
        /// <summary>
        /// The header calls this with the two mask parts and specifier 2524.
        /// </summary>
        string l_FormatStr(object value, string specifier)   {
            // The format text is built around the given specifier and applied to value. A null
            // specifier gives an empty string instead of throwing.
            return specifier != null ? string.Format(StringTable.ReadString(12042) + specifier + StringTable.ReadString(12049), value) : string.Empty;
        }

        #endregion
    }
}
