/*
 * Converts a folder of .ser files into numbered, tab-separated configuration text. Convert picks a
 * layout file and walks it with an XmlReader loop that sends each start element, by its path, to a
 * handler. The handlers fill RVDLegacy records keyed by policarbonate number. ReadRVDs then adds
 * menu friendly names from per-record INI-style files. WriteDeviceDefinition_MakeLines groups
 * identical general, button and element settings across records into lines, numbers them, and
 * MakeConfiguration joins them with CRLF. The records under construction live in shared fields, so
 * reading must finish before ReadRVDs, and ReadRVDs must run before the writing step.
 */
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using System;
using System.Collections.Generic;
using System.Xml;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator
{



    /// <summary>
    /// Keeps all parse and output state in fields that nothing clears. A second Convert on the same
    /// instance therefore builds on what the first call left, and a repeated policarbonate key then
    /// makes Dictionary.Add throw.
    /// </summary>
    public class RVDConverter
    {

        #region Fields

        /// <summary>
        /// Comes from the first four characters of each policarbonate value and is one value for
        /// the whole run, so the last one parsed wins. It prefixes the INI file names in ReadRVDs
        /// and the image folder in WriteDeviceDefinition_MakeLines.
        /// </summary>
        int _policarbonateArrotondato;

        /// <summary>
        /// Record being filled. The policarbonate handler sets it, and every general, element and
        /// button handler after it writes into it, so a policarbonate element must come before them
        /// in the file.
        /// </summary>
        RVDLegacy _rvdLegacy;
        /// <summary>
        /// Element and button under construction. Each is created when its Element or Button start
        /// tag is met, and is stored in the current record once its Code or Function value is read.
        /// </summary>
        RVDElement _rvdElement;
        RVDButton _rvdButton;

        /// <summary>
        /// Maps a tag name to the handler that consumes it. Inside a block the name carries an
        /// "Element/" or "Button/" prefix.
        /// </summary>
        Dictionary<string, XmlHandler> _xmlHandlers;

        /// <summary>
        /// Policarbonate numbers in the order read. The generic WriteDeviceDefinition_MakeLines
        /// walks this list, so line groups follow document order.
        /// </summary>
        List<int> _policarbonates = new List<int>();
        Dictionary<int, RVDLegacy> _rvdsLegacy = new Dictionary<int, RVDLegacy>();

        /// <summary>
        /// Holds unnumbered tab-joined lines at first; the end of WriteDeviceDefinition_MakeLines
        /// replaces them with numbered ones.
        /// </summary>
        List<string> _configFile = new List<string>();

        #endregion Fields

        #region Constants

        const string ELEMENT = "Element";
        const string BUTTON = "Button";

        const string TAB = "\t";
        const string CRLF = "\r\n";

        /// <summary>
        /// Written verbatim as three lines, after the general lines and before the button lines.
        /// </summary>
        const string INITIALIZATION_COMMAND = "initialization\tinitialization\t\t\t\t\t\t\tFIX(1)\tWrite(w_SetRVDTimeout);Write(rvd_lockKeyboardAndAutorepeat);Write(rvd_autorepeat)\tWrite(rvd_releaseKeyboardAndAutorepeat);Write(default_autorepeat);Write(w_ResetTimeOut)";
        const string REFRESHER_COMMAND = "refresher\trefresher\t\t\t300\t\t\t\tFIX(1)\tWrite(w_SetRVDTimeout);\t";
        const string BUFFERDISPLAY_COMMAND = "bufferdisplay\tbufferdisplay\t\t\t\t\t\t\tFIX(1)\tSET(BUFFERDISPLAY)=Client(bufferdisplay)\t";

        #endregion Constants

        #region Constructor

        /// <summary>
        /// The handler table must exist before Convert runs, because ReadDeviceDefinition looks up
        /// every tag in it.
        /// </summary>
        public RVDConverter()
        {
            this.InitializeXmlHandlers();
        }

        #endregion Constructor

        #region Public Method(s)

        /// <summary>
        /// Returns the configuration text, or a warning string when the layout .ser file could not
        /// be parsed as a layout. With more than one .ser file, the first whose text starts with
        /// "<" is read as the layout. If there is no layout file, nothing is read and the output
        /// holds only the fixed commands and line numbers.
        /// </summary>
        public string Convert(string folder)
        {
            System.IO.DirectoryInfo directory = new System.IO.DirectoryInfo(folder);
            System.IO.FileInfo[] filesSer = directory.GetFiles("*.ser");

            // A single .ser file is taken as the layout without looking at its content. Otherwise
            // files are read whole, in the order GetFiles returns them, until one starts with "<"
            // after leading whitespace; later files are not read.
            System.IO.FileInfo layoutFile = filesSer.Length == 1 ? filesSer[0] : null;
            foreach (System.IO.FileInfo fileSer in filesSer)
            {
                if (layoutFile == null && System.IO.File.ReadAllText(fileSer.FullName).TrimStart().StartsWith("<", StringComparison.Ordinal))
                {
                    layoutFile = fileSer;
                }
            }

            if (layoutFile != null)
            {
                // A true result means a number failed to parse, so the method returns before
                // anything is written to the output.
                if (this.ReadDeviceDefinition(layoutFile.FullName))
                {
                    return "WARNING: Attenzione il file SER potrebbe essere una versione corrotta di un file XML!";
                }
            }

            // Runs even without a layout file. With no records read there is nothing to look up,
            // and only the fixed commands are written.
            this.ReadRVDs(folder);
            this.WriteDeviceDefinition_MakeLines();
            string configuration = MakeConfiguration(_configFile);

            return configuration;
        }
        #endregion Public Method(s)

        #region Read Device Definition

        bool ReadDeviceDefinition(string fileName)
        {
            System.Xml.XmlReader xmlReader = System.Xml.XmlReader.Create(fileName);
            // Moves past the root element's start tag, so the loop begins at its first child and
            // top-level keys carry no prefix.
            xmlReader.ReadStartElement();
            return this.ReadDeviceDefinition(xmlReader, null);
        }

        #endregion Read Device Definition

        #region Read Rvds

        /// <summary>
        /// Handlers read the element's content and leave the reader past it, which is why a handled
        /// element re-checks the current node instead of calling Read. The loop ends at end of
        /// input or once a handler sets done or failed, and it returns done, so a stop caused only
        /// by failed returns false. Element and Button blocks call this recursively with their
        /// prefix; the nested call ends at the block's last known field, where that handler sets
        /// failed.
        /// </summary>
        bool ReadDeviceDefinition(XmlReader xmlReader, string prefix)
        {
            bool done = false;
            bool failed = false;

            if (prefix == null)
            {
                prefix = string.Empty;
            }
            else
            {
                // Inside a block a key becomes, for example, "Element/Code". The block's own start
                // tag gives "Element/Element", which has no handler, so the reader steps into its
                // children.
                prefix += "/";
            }

            bool found = true;

            while (found)
            {
                found = false;

                if (xmlReader.IsStartElement())
                {
                    string key = prefix + xmlReader.Name;
                    if (_xmlHandlers.ContainsKey(key))
                    {
                        _xmlHandlers[key](xmlReader, ref done, ref failed);

                        if (done | failed)
                        {
                            break;
                        }

                        found = true;
                    }
                }

                if (!found)
                {
                    // Read returns false at end of input, which ends the loop.
                    found = xmlReader.Read();
                }
            }

            return done;
        }

        /// <summary>
        /// Expects content of at least eight characters, since Substring throws on shorter text.
        /// For "12340056", the part "1234" feeds _policarbonateArrotondato and "0056" gives the key
        /// for a new record. If the second part parses, done is reset to false, so a bad first part
        /// alone does not stop reading. A repeated key makes Dictionary.Add throw.
        /// </summary>
        void XmlHandler_Policarbonate(XmlReader xmlReader, ref bool done, ref bool failed)
        {
            string doubleString = xmlReader.ReadElementContentAsString();

            string policarbonateString = doubleString.Substring(0, 4);

            string policarbonateArrotondatoString = doubleString.Substring(4, 4);
            uint? policarbonateArrotondatoUint = StringConversions.FromUnsignedDecimalToUInt32(policarbonateString);
            if (policarbonateArrotondatoUint != null)
            {
                _policarbonateArrotondato = (int)policarbonateArrotondatoUint.Value;
            }
            else
            {
                done = true;
            }

            uint? policarbonateUint = StringConversions.FromUnsignedDecimalToUInt32(policarbonateArrotondatoString);
            if (policarbonateUint != null)
            {
                _rvdLegacy = new RVDLegacy();
                _rvdLegacy.General.Policarbonate = (int)policarbonateUint.Value;

                _policarbonates.Add((int)policarbonateUint.Value);
                _rvdsLegacy.Add((int)policarbonateUint.Value, _rvdLegacy);
                done = false;
            }
            else
            {
                done = true;
            }
        }

        void XmlHandler_BackgroundImage(XmlReader xmlReader, ref bool done, ref bool failed)
        {
            string backgroundImageString = xmlReader.ReadElementContentAsString();

            _rvdLegacy.General.BackgroundImage = backgroundImageString;
        }

        /// <summary>
        /// Each general field handler parses its content with ReadIntegerNumber; a bad number sets
        /// done, which stops the whole read.
        /// </summary>
        void XmlHandler_Left(XmlReader xmlReader, ref bool done, ref bool failed)
        {
            _rvdLegacy.General.Left = ReadIntegerNumber(xmlReader, ref done);
        }

        void XmlHandler_Top(XmlReader xmlReader, ref bool done, ref bool failed)
        {
            _rvdLegacy.General.Top = ReadIntegerNumber(xmlReader, ref done);
        }

        void XmlHandler_BlinkTime(XmlReader xmlReader, ref bool done, ref bool failed)
        {
            _rvdLegacy.General.BlinkTime = ReadIntegerNumber(xmlReader, ref done);
        }

        void XmlHandler_KeyPressTime(XmlReader xmlReader, ref bool done, ref bool failed)
        {
            _rvdLegacy.General.KeyPressTime = ReadIntegerNumber(xmlReader, ref done);
        }

        void XmlHandler_OffsetX(XmlReader xmlReader, ref bool done, ref bool failed)
        {
            _rvdLegacy.General.OffsetX = ReadIntegerNumber(xmlReader, ref done);
        }

        void XmlHandler_OffsetY(XmlReader xmlReader, ref bool done, ref bool failed)
        {
            _rvdLegacy.General.OffsetY = ReadIntegerNumber(xmlReader, ref done);
        }

        /// <summary>
        /// The reader is still on the Element start tag. The nested call reads the block's fields,
        /// and its result, true only after a parse failure, is passed up as done.
        /// </summary>
        void XmlHandler_Element(XmlReader xmlReader, ref bool done, ref bool failed)
        {
            _rvdElement = new RVDElement();
            done = ReadDeviceDefinition(xmlReader, ELEMENT);
        }

        void XmlHandler_Code(XmlReader xmlReader, ref bool done, ref bool failed)
        {
            // The element is stored under its Code as soon as Code is read. Two elements with the
            // same code in one record make Add throw.
            _rvdElement.Code = ReadIntegerNumber(xmlReader, ref done);
            _rvdLegacy.Elements.Add(_rvdElement.Code, _rvdElement);
        }

        void XmlHandler_X(XmlReader xmlReader, ref bool done, ref bool failed)
        {
            _rvdElement.X = ReadIntegerNumber(xmlReader, ref done);
        }

        void XmlHandler_Y(XmlReader xmlReader, ref bool done, ref bool failed)
        {
            _rvdElement.Y = ReadIntegerNumber(xmlReader, ref done);
        }

        void XmlHandler_BitmapOn(XmlReader xmlReader, ref bool done, ref bool failed)
        {
            _rvdElement.BitmapOn = xmlReader.ReadElementContentAsString();
        }

        void XmlHandler_BitmapOff(XmlReader xmlReader, ref bool done, ref bool failed)
        {
            _rvdElement.BitmapOff = xmlReader.ReadElementContentAsString();

            // Here failed only marks the end of the block. It stops the nested loop in
            // ReadDeviceDefinition, which returns done, normally false, to XmlHandler_Element. Any
            // tags after BitmapOff in the block are then looked up without the prefix by the outer
            // loop.
            failed = true;
        }

        void XmlHandler_Button(XmlReader xmlReader, ref bool done, ref bool failed)
        {
            _rvdButton = new RVDButton();
            done = ReadDeviceDefinition(xmlReader, BUTTON);
        }

        void XmlHandler_Button_Function(XmlReader xmlReader, ref bool done, ref bool failed)
        {
            // The Function tag fills Code and becomes the dictionary key; the Action tag fills the
            // button's Function field.
            _rvdButton.Code = ReadIntegerNumber(xmlReader, ref done);
            _rvdLegacy.Buttons.Add(_rvdButton.Code, _rvdButton);
        }

        void XmlHandler_Button_X(XmlReader xmlReader, ref bool done, ref bool failed)
        {
            _rvdButton.X = ReadIntegerNumber(xmlReader, ref done);
        }

        void XmlHandler_Button_Y(XmlReader xmlReader, ref bool done, ref bool failed)
        {
            _rvdButton.Y = ReadIntegerNumber(xmlReader, ref done);
        }

        void XmlHandler_Button_Width(XmlReader xmlReader, ref bool done, ref bool failed)
        {
            _rvdButton.Width = ReadIntegerNumber(xmlReader, ref done);
        }

        void XmlHandler_Button_Height(XmlReader xmlReader, ref bool done, ref bool failed)
        {
            _rvdButton.Height = ReadIntegerNumber(xmlReader, ref done);
        }

        void XmlHandler_Button_Action(XmlReader xmlReader, ref bool done, ref bool failed)
        {
            _rvdButton.Function = ReadIntegerNumber(xmlReader, ref done);
        }

        void XmlHandler_Button_Filename(XmlReader xmlReader, ref bool done, ref bool failed)
        {
            string filenameString = xmlReader.ReadElementContentAsString();
            _rvdButton.Filename = filenameString;

            // Ends the Button block in the same way BitmapOff ends an Element block.
            failed = true;
        }

        #endregion

        #region Initialize XML Handlers

        void InitializeXmlHandlers()
        {
            // The dictionary uses the default case-sensitive string comparison, so "policarbonate"
            // must be lower case in the file while the other tags are capitalized.
            _xmlHandlers = new Dictionary<string, XmlHandler>();
            _xmlHandlers.Add("policarbonate", XmlHandler_Policarbonate);
            _xmlHandlers.Add("BackgroundImage", XmlHandler_BackgroundImage);
            _xmlHandlers.Add("Left", XmlHandler_Left);
            _xmlHandlers.Add("Top", XmlHandler_Top);
            _xmlHandlers.Add("BlinkTime", XmlHandler_BlinkTime);
            _xmlHandlers.Add("KeyPressTime", XmlHandler_KeyPressTime);
            _xmlHandlers.Add("OffsetX", XmlHandler_OffsetX);
            _xmlHandlers.Add("OffsetY", XmlHandler_OffsetY);
            _xmlHandlers.Add("Element", XmlHandler_Element);
            _xmlHandlers.Add("Element/Code", XmlHandler_Code);
            _xmlHandlers.Add("Element/X", XmlHandler_X);
            _xmlHandlers.Add("Element/Y", XmlHandler_Y);
            _xmlHandlers.Add("Element/BitmapOn", XmlHandler_BitmapOn);
            _xmlHandlers.Add("Element/BitmapOff", XmlHandler_BitmapOff);
            _xmlHandlers.Add("Button", XmlHandler_Button);
            _xmlHandlers.Add("Button/Function", XmlHandler_Button_Function);
            _xmlHandlers.Add("Button/X", XmlHandler_Button_X);
            _xmlHandlers.Add("Button/Y", XmlHandler_Button_Y);
            _xmlHandlers.Add("Button/Width", XmlHandler_Button_Width);
            _xmlHandlers.Add("Button/Height", XmlHandler_Button_Height);
            _xmlHandlers.Add("Button/Action", XmlHandler_Button_Action);
            _xmlHandlers.Add("Button/Filename", XmlHandler_Button_Filename);
        }

        /// <summary>
        /// Returns 0 and sets done when StringConversions.ToInt32 gives null. The calling handler
        /// still stores that 0 before the loop stops.
        /// </summary>
        private static int ReadIntegerNumber(XmlReader xmlReader, ref bool done)
        {
            string positiveNumberString = xmlReader.ReadElementContentAsString();
            int? policarbonateUint = StringConversions.ToInt32(positiveNumberString);
            if (policarbonateUint != null)
            {
                return policarbonateUint.Value;
            }
            else
            {
                done = true;
                return 0;
            }
        }
        #endregion

        #region Read RVDs

        /// <summary>
        /// Loads, for each record, a file named from the shared prefix, four zeros and the key:
        /// with _policarbonateArrotondato 1234 and key 56 that is "1234000056.ser" in the given
        /// folder. Missing or unparsable files are skipped, which leaves friendly names null.
        /// </summary>
        void ReadRVDs(string folder)
        {
            foreach (int policarbonateArrotondato in _rvdsLegacy.Keys)
            {
                RVDLegacy rvdLegacy = _rvdsLegacy[policarbonateArrotondato];
                string ser0 = string.Format("{0}0000{1}.ser", _policarbonateArrotondato, policarbonateArrotondato);
                ser0 = folder + System.IO.Path.DirectorySeparatorChar + ser0;
                if (!System.IO.File.Exists(ser0))
                {
                    continue;
                }

                Dalvato.Go.Common.Helpers.IniFile iniFileSer0 = IniParser.ParseFile(ser0);
                if (iniFileSer0 == null)
                {
                    continue;
                }

                ReadRvd_FriendlyNames_Ser0(rvdLegacy, iniFileSer0);
            }
        }

        static void ReadRvd_FriendlyNames_Ser0(RVDLegacy rvdLegacy, IniFile iniFileSer0)
        {
            // Only the MENUS section is used, and its names go to elements only.
            IniSection sectionMenus = iniFileSer0.GetSection("MENUS");
            if (sectionMenus != null)
            {
                ReadRvdElementsFriendlyNames(rvdLegacy, sectionMenus, true);
            }
        }

        /// <summary>
        /// Skips keys that are not integers and values with no usable name. Names for codes that
        /// have no element in this record are dropped.
        /// </summary>
        static void ReadRvdElementsFriendlyNames(RVDLegacy rvdLegacy, IniSection sectionMenus, bool applyToElements)
        {
            foreach (KeyValuePair<string, string> item in sectionMenus.Values)
            {
                int? codeOrFunction = StringConversions.ToInt32(item.Key);
                if (codeOrFunction == null)
                {
                    continue;
                }

                string friendlyName = null;

                // Entries are comma-separated. Reversing them makes the last non-empty entry win
                // once "|ID=0" is removed: "Start,Stop|ID=0" reverses to "Stop|ID=0", "Start", so
                // the name is "Stop".
                string[] languages = item.Value.Split(',');
                Array.Reverse(languages);
                foreach (string nameInLanguage in languages)
                {
                    string nameInLanguageNoId = nameInLanguage.Replace("|ID=0", string.Empty);
                    if (!string.IsNullOrEmpty(nameInLanguageNoId))
                    {
                        friendlyName = nameInLanguageNoId;
                        break;
                    }
                }

                if (friendlyName == null)
                {
                    continue;
                }

                // With false, the parsed name is not stored anywhere.
                if (applyToElements)
                {
                    int code = codeOrFunction.Value;
                    if (rvdLegacy.Elements.ContainsKey(code))
                    {
                        RVDElement temp = rvdLegacy.Elements[code];
                        temp.FriendlyName = friendlyName;
                    }
                }
            }
        }
        #endregion

        #region Transposing From RVD to Driver

        /// <summary>
        /// Builds _configFile in a fixed order. First come display-page lines from the general
        /// settings and cycle lines from the timings, then the three fixed commands. Next is one
        /// group of lines per distinct button code, then one per distinct element code. Finally
        /// every line gets its 1-based number and a tab in front.
        /// </summary>
        void WriteDeviceDefinition_MakeLines()
        {
            // General and button image paths are built under this folder; with
            // _policarbonateArrotondato 1234 it is E:\1234 followed by the platform separator.
            string rvdImagesFolder = @"E:\" + _policarbonateArrotondato.ToString() + System.IO.Path.DirectorySeparatorChar;

            // Each pass takes a fresh map from policarbonate key to General, so the generic writer
            // can group records whose compared fields match.
            Dictionary<int, RVDGeneral> generals = SelectGenerals(_rvdsLegacy);
            // The first pass groups records by background image and placement; blink and key-press
            // times are compared in the second pass.
            Equalizer<RVDGeneral> generalsEqualizer = delegate (RVDGeneral first, RVDGeneral second)
            {
                if (first.BackgroundImage != second.BackgroundImage)
                {
                    return false;
                }

                if (first.Left != second.Left)
                {
                    return false;
                }

                if (first.Top != second.Top)
                {
                    return false;
                }

                if (first.OffsetX != second.OffsetX)
                {
                    return false;
                }

                if (first.OffsetY != second.OffsetY)
                {
                    return false;
                }

                return true;
            };

            Stringer<RVDGeneral> generalDisplayPageStringer = delegate (RVDGeneral general, string imageFolder)
            {
                List<string> temp = new List<string>();
                temp.Add(general.BackgroundImage);
                temp.Add("1");
                temp.Add(imageFolder + general.BackgroundImage);
                temp.Add(string.Empty);
                temp.Add(general.Left.ToString());
                temp.Add(general.Top.ToString());
                temp.Add(general.OffsetX.ToString());
                temp.Add(general.OffsetY.ToString());
                return temp;
            };

            // With a null post-stringer and maximum code 0, general lines end at the policarbonate
            // column.
            this.WriteDeviceDefinition_MakeLines(generals, generalsEqualizer, generalDisplayPageStringer, null, 0, rvdImagesFolder);

            generals = SelectGenerals(_rvdsLegacy);
            generalsEqualizer = delegate (RVDGeneral first, RVDGeneral second)
            {
                if (first.KeyPressTime != second.KeyPressTime)
                {
                    return false;
                }

                if (first.BlinkTime != second.BlinkTime)
                {
                    return false;
                }

                return true;
            };

            Stringer<RVDGeneral> generalCycleStringer = delegate (RVDGeneral general, string imageFolder)
            {
                List<string> temp = new List<string>();
                temp.Add("1");
                temp.Add("1");
                temp.Add(string.Empty);
                temp.Add(string.Empty);
                temp.Add(general.BlinkTime.ToString());
                temp.Add(general.KeyPressTime.ToString());
                temp.Add(string.Empty);
                temp.Add(string.Empty);
                return temp;
            };

            this.WriteDeviceDefinition_MakeLines(generals, generalsEqualizer, generalCycleStringer, null, 0, rvdImagesFolder);

            _configFile.Add(INITIALIZATION_COMMAND);
            _configFile.Add(REFRESHER_COMMAND);
            _configFile.Add(BUFFERDISPLAY_COMMAND);

            Equalizer<RVDButton> buttonEqualizer = delegate (RVDButton first, RVDButton second)
            {
                if (first.Filename != second.Filename)
                {
                    return false;
                }

                if (first.Function != second.Function)
                {
                    return false;
                }

                if (first.X != second.X)
                {
                    return false;
                }

                if (first.Y != second.Y)
                {
                    return false;
                }

                if (first.Height != second.Height)
                {
                    return false;
                }

                if (first.Width != second.Width)
                {
                    return false;
                }

                return true;
            };

            int maximumCode;
            Provider<RVDButton> buttonsProvider = delegate (RVDLegacy legacy)
            {
                return legacy.Buttons;
            };

            List<Dictionary<int, RVDButton>> buttonsList;
            // Collects every distinct button code across records. For each code it builds a map
            // from policarbonate to that record's button, so each code becomes its own group of
            // lines.
            WriteDeviceDefinition_ExtractList(_rvdsLegacy, buttonsProvider, out buttonsList, out maximumCode);

            Stringer<RVDButton> buttonDisplayPageStringer = delegate (RVDButton button, string imageFolder)
            {
                List<string> temp = new List<string>();
                temp.Add(button.Filename);
                temp.Add("1");
                // The same PNG path fills both image columns.
                temp.Add(imageFolder + button.Filename + ".png");
                temp.Add(imageFolder + button.Filename + ".png");
                temp.Add(button.X.ToString());
                temp.Add(button.Y.ToString());
                temp.Add(button.Width.ToString());
                temp.Add(button.Height.ToString());
                return temp;
            };

            foreach (Dictionary<int, RVDButton> item in buttonsList)
            {
                this.WriteDeviceDefinition_MakeLines(item, buttonEqualizer, buttonDisplayPageStringer, ButtonPostStringer, maximumCode, rvdImagesFolder);
            }

            Provider<RVDElement> elementsProvider = delegate (RVDLegacy legacy)
            {
                return legacy.Elements;
            };

            List<Dictionary<int, RVDElement>> elementsList;
            // maximumCode now holds the largest element code, never below 0, and
            // ElementPostStringer uses it to place the second status byte.
            WriteDeviceDefinition_ExtractList(_rvdsLegacy, elementsProvider, out elementsList, out maximumCode);

            // FriendlyName comes from each record's own INI file, so otherwise identical elements
            // are written on separate lines when their names differ.
            Equalizer<RVDElement> elementEqualizer = delegate (RVDElement first, RVDElement second)
            {
                if (first.BitmapOff != second.BitmapOff)
                {
                    return false;
                }

                if (first.BitmapOn != second.BitmapOn)
                {
                    return false;
                }

                if (first.X != second.X)
                {
                    return false;
                }

                if (first.Y != second.Y)
                {
                    return false;
                }

                if (first.Code != second.Code)
                {
                    return false;
                }

                if (first.FriendlyName != second.FriendlyName)
                {
                    return false;
                }

                return true;
            };

            Stringer<RVDElement> elementDisplayPageStringer = delegate (RVDElement element, string imageFolder)
            {
                List<string> temp = new List<string>();
                // Code 11 with no friendly name gives "OBJ_STATUS(1)_3": code/8 is the byte index
                // and code%8 the bit index.
                string temp1 = "OBJ_STATUS(" + (element.Code / 8).ToString() + ")_" + ((element.FriendlyName != null) ? element.FriendlyName : ((element.Code % 8).ToString()));
                temp.Add(temp1);
                temp.Add("0");
                temp.Add(imageFolder + element.BitmapOn);
                temp.Add(imageFolder + element.BitmapOff);
                temp.Add(element.X.ToString());
                temp.Add(element.Y.ToString());
                temp.Add(string.Empty);
                temp.Add(string.Empty);
                return temp;
            };

            foreach (Dictionary<int, RVDElement> item in elementsList)
            {
                // Element image columns get the literal prefix "----" instead of the images
                // folder.
                this.WriteDeviceDefinition_MakeLines(item, elementEqualizer, elementDisplayPageStringer, ElementPostStringer, maximumCode, "----");
            }

            // Numbering starts at 1 and covers every line, the fixed commands included.
            List<string> numberedLines = new List<string>();
            int lineNumber = 1;
            foreach (string line in _configFile)
            {
                List<string> temp = new List<string>();
                temp.Add(lineNumber.ToString());
                temp.Add(line);
                numberedLines.Add(MakeLine(temp));
                lineNumber++;
            }

            _configFile = numberedLines;
        }

        /// <summary>
        /// Groups the entries of one map by elementEqualizer, walking _policarbonates in read order
        /// and skipping keys absent from the map. Each entry is compared with the first member of
        /// every existing group. Each group yields one tab-joined line: the stringer's columns for
        /// the group's first entry, a policarbonate column, then any post-stringer columns. An
        /// empty map writes nothing.
        /// </summary>
        void WriteDeviceDefinition_MakeLines<T>(Dictionary<int, T> rvdDictionary,
            Equalizer<T> elementEqualizer,
             Stringer<T> displayPageStringer,
             PostStringer<T> actionsPostStringer,
            int maximumCode, string imageFolder)
        {
            List<Pair<T, List<int>>> actions = new List<Pair<T, List<int>>>();

            foreach (int code in _policarbonates)
            {
                if (!rvdDictionary.ContainsKey(code))
                {
                    continue;
                }

                T element = rvdDictionary[code];

                bool added = false;
                foreach (Pair<T, List<int>> item in actions)
                {
                    if (elementEqualizer(element, item.FirstItem))
                    {
                        item.SecondItem.Add(code);
                        added = true;
                        break;
                    }
                }

                if (!added)
                {
                    Pair<T, List<int>> temp = new Pair<T, List<int>>(element, new List<int>());
                    temp.SecondItem.Add(code);
                    actions.Add(temp);
                }
            }

            foreach (Pair<T, List<int>> item in actions)
            {
                List<string> line = new List<string>();
                line.AddRange(displayPageStringer(item.FirstItem, imageFolder));
                // With a single group the column is "1", even when only some policarbonates have
                // the entry; otherwise it lists the group's policarbonates. Both forms end in a
                // tab, which leaves an empty column before any post-stringer output.
                if (actions.Count == 1)
                {
                    line.Add("1\t");
                }
                else
                {
                    line.Add(ConvertCSVStringIntoString(item.SecondItem));
                }

                if (actionsPostStringer != null)
                {
                    List<string> post = actionsPostStringer(item.FirstItem, maximumCode);
                    line.AddRange(post);
                }

                string temp = MakeLine(line);
                _configFile.Add(temp);
            }
        }

        /// <summary>
        /// Works in two passes. The first gathers distinct codes in first-seen order across records
        /// and tracks the largest. The second builds, for each code, a map from policarbonate to
        /// that record's item, leaving out records that lack the code.
        /// </summary>
        static void WriteDeviceDefinition_ExtractList<T>(Dictionary<int, RVDLegacy> rvdDictionary, Provider<T> provider, out List<Dictionary<int, T>> output, out int maximumCode)
            where T : ICode
        {
            Dictionary<int, object> temp = new Dictionary<int, object>();
            List<int> codes = new List<int>();
            // Starts at 0, so negative codes never lower it and an empty input yields 0.
            maximumCode = 0;
            foreach (int policarbonate in rvdDictionary.Keys)
            {
                Dictionary<int, T> temp1 = provider(rvdDictionary[policarbonate]);
                foreach (int index in temp1.Keys)
                {
                    int code = temp1[index].Code;
                    if (!temp.ContainsKey(code))
                    {
                        temp.Add(code, null);
                        codes.Add(code);
                        if (code > maximumCode)
                        {
                            maximumCode = code;
                        }
                    }
                }
            }

            output = new List<Dictionary<int, T>>();
            foreach (int code in codes)
            {
                Dictionary<int, T> output2 = new Dictionary<int, T>();
                foreach (int policarbonate in rvdDictionary.Keys)
                {
                    Dictionary<int, T> elements1 = provider(rvdDictionary[policarbonate]);
                    if (elements1.ContainsKey(code))
                    {
                        T temp1 = elements1[code];
                        output2.Add(policarbonate, temp1);
                    }
                }
                output.Add(output2);
            }
        }

        static Dictionary<int, RVDGeneral> SelectGenerals(Dictionary<int, RVDLegacy> rvdDictionary)
        {
            // Maps each policarbonate key to its record's General, in key enumeration order.
            Dictionary<int, RVDGeneral> output = new Dictionary<int, RVDGeneral>();
            foreach (int policarbonate in rvdDictionary.Keys)
            {
                output.Add(policarbonate, rvdDictionary[policarbonate].General);
            }
            return output;
        }

        public static List<string> ButtonPostStringer(RVDButton button, int maximumCode)
        {
            List<string> temp = new List<string>();
            temp.Add("UNLOAD_PAGE({LOAD=" + button.Filename + "})");
            temp.Add("LOAD_PAGE(\t" + button.Filename + "})");

            return temp;
        }

        public static List<string> ElementPostStringer(RVDElement element, int maximumCode)
        {
            List<string> output = new List<string>();

            // Number of status bytes needed for codes 0 through maximumCode: maximumCode 20 gives
            // 20/8+1 = 3.
            int divider = maximumCode / 8 + 1;

            // The first check uses byte code/8, and the second the same bit in byte
            // code/8+divider. For code 11 with maximumCode 20 these are bytes 1 and 4, with mask
            // 1<<3 written as 0x8 by the {0:X} format.
            output.Add("CHECK_FLAGS(9,61," + (element.Code / 8).ToString() + ",0,ALL_ON\t(a&(0x" + string.Format("{0:X}", 1 << (element.Code % 8)) + ")\t})");
            output.Add("CHECK_FLAGS(9,61," + ((element.Code / 8) + divider).ToString() + ",0,ALL_ON\t(a&(0x" + string.Format("{0:X}", 1 << (element.Code % 8)) + ")\t})");

            return output;
        }

        #endregion

        #region Exporting Config Files

        static string MakeLine(List<string> input)
        {
            // Joins fields with tabs and no leading or trailing divider; an empty list gives an
            // empty string.
            return MakeLine(input, TAB);
        }

        static string MakeConfiguration(List<string> input)
        {
            // Joins the lines with CRLF, without a final line break.
            return MakeLine(input, CRLF);
        }

        static string MakeLine(List<string> input, string divider)
        {
            FastStringBuilder temp = new FastStringBuilder();
            for (int i = 0; i < input.Count; i++)
            {
                temp.Append(input[i]);
                if (i < input.Count - 1)
                {
                    temp.Append(divider);
                }

            }
            return temp.ToString();
        }

        /// <summary>
        /// Writes "0", then the comma-joined numbers directly after it, then a tab. For example,
        /// [56, 57] gives "056,57" and a tab, and an empty list gives "0" and a tab.
        /// </summary>
        static string ConvertCSVStringIntoString(List<int> input)
        {
            bool first = true;
            string output = "0";
            foreach (int item in input)
            {
                if (first)
                {
                    first = false;
                }
                else
                {
                    output += ",";
                }

                output += item.ToString();
            }
            output += "\t";

            return output;
        }

        #endregion
    }
}
