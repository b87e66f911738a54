using System.Drawing;
using System.Drawing.Printing;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

/// <summary>
/// Label layout and printer settings. Only members marked XmlElement round-trip through XML; the
/// texts and the settings file name marked XmlIgnore always keep their constructor values after
/// deserialization.
/// </summary>
public class FinalTestPrinterLabels
{
    /// <summary>
    /// Defaults used when no settings file is loaded. Positions and sizes share the units of
    /// PaperWidth and PaperHeight, so the EAC logo at 490 plus width 50 ends at 540, inside the 551
    /// wide paper.
    /// </summary>
    public FinalTestPrinterLabels()
    {
        PnXpos = 70;
        PnYpos = 40;
        PnFontSize = 24;
        PnDescXpos = 70;
        PnDescYpos = 80;
        LicenseXpos = 70;
        LicenseYpos = 110;
        LicenseFontSize = 14;
        FooterText = "MADE IN TAIWAN";
        FooterXpos = 20;
        FooterYpos = 160;
        FooterFontSize = 14;
        EACXPos = 490;
        EACYPos = 160;
        EACLogoWidth = 50;
        EACLogoHeigth = 50;
        QuaroviaText = "QUAROVIA";
        QuaroviaWarrantyText = "QUAROVIA 3 years warranty";
        QuaroviaXPos = 20;
        QuaroviaYPos = 10;

        // Changing paper size without moving EACXPos and FooterYpos can push the logo or footer
        // off the label.
        PaperHeight = 191;
        PaperWidth = 551;
        FontName = "Times New Roman";
        PrinterName = "TSC TTP-343C";
        XmlSettingsFileName = "FinalTestPrinterSettings.xml";
        // Absolute path, so the logo only loads on machines with this folder layout unless the XML
        // overrides it.
        EACLogoImageFile = @"C:\Dalvato\Televis\bin\EACLogo.bmp";
    }

    #region Properties
    /// <summary>
    /// Footer Text
    /// </summary>

    [XmlElement]
    public string FooterText { get; set; }


    /// <summary>
    /// Footer position x
    /// </summary>

    [XmlElement]
    public float FooterXpos { get; set; }


    /// <summary>
    /// Footer position y
    /// </summary>

    [XmlElement]
    public float FooterYpos { get; set; }

    /// <summary>
    /// Footer Font Size
    /// </summary>

    [XmlElement]
    public int FooterFontSize { get; set; }


    /// <summary>
    /// Main License position x
    /// </summary>

    [XmlElement]
    public float LicenseXpos { get; set; }


    /// <summary>
    /// Main License position y
    /// </summary>

    [XmlElement]
    public float LicenseYpos { get; set; }


    /// <summary>
    /// Main License Font Size
    /// </summary>

    [XmlElement]
    public int LicenseFontSize { get; set; }



    /// <summary>
    /// Main PN position x
    /// </summary>

    [XmlElement]
    public float PnXpos { get; set; }


    /// <summary>
    /// Main PN position y
    /// </summary>

    [XmlElement]
    public float PnYpos { get; set; }


    /// <summary>
    /// Main PN Font Size
    /// </summary>

    [XmlElement]
    public int PnFontSize { get; set; }

    /// <summary>
    /// Main description position x
    /// </summary>

    [XmlElement]
    public float PnDescXpos { get; set; }

    /// <summary>
    /// Main description position y
    /// </summary>

    [XmlElement]
    public float PnDescYpos { get; set; }

    /// <summary>
    /// EAC logo position x
    /// </summary>

    [XmlElement]
    public float EACXPos { get; set; }

    /// <summary>
    /// EAC logo position y
    /// </summary>

    [XmlElement]
    public float EACYPos { get; set; }

    /// <summary>
    /// EAC logo width
    /// </summary>

    [XmlElement]
    public float EACLogoWidth { get; set; }

    /// <summary>
    /// EAC logo heigth
    /// </summary>

    [XmlElement]
    public float EACLogoHeigth { get; set; }
    
    /// <summary>
    /// Printer Paper hieght
    /// </summary>
    [XmlElement]
    public int PaperHeight { get; set; }

    /// <summary>
    /// Printer Paper width
    /// </summary>

    [XmlElement]
    public int PaperWidth { get; set; }

    /// <summary>
    /// Printer Name
    /// </summary>

    [XmlElement]
    public string PrinterName { get; set; }

     /// <summary>
    /// Printer Main Font Name
    /// </summary>

    [XmlElement]
    public string FontName { get; set; }
 
     /// <summary>
    /// EAC logo image path
    /// </summary>

    [XmlElement]
    public string EACLogoImageFile { get; set; }

    /// <summary>
    /// Quarovia text position x
    /// </summary>

    [XmlElement]
    public float QuaroviaXPos { get; set; }

    /// <summary>
    /// Quarovia text position y
    /// </summary>

    [XmlElement]
    public float QuaroviaYPos { get; set; }


    /// <summary>
    /// Quarovia text
    /// </summary>

    [XmlIgnore]
    public string QuaroviaText { get; set; }


    /// <summary>
    /// Quarovia warranty text
    /// </summary>

    [XmlIgnore]
    public string QuaroviaWarrantyText { get; set; }

    /// <summary>
    /// Xml Settings File Name
    /// </summary>
    [XmlIgnore]
    public string XmlSettingsFileName { get; set; }

    #endregion



    #region Methods

    /// <summary>
    /// Builds the label description from a part number. Reads character 10 for the LE suffix,
    /// characters 6 and 7 for the size code, and character 12 for the kit suffix.
    /// </summary>
    public string getDestriptionFromTGoPN(string televisGoPN)
    {
        // The trailing space plus the leading space of each suffix gives a double space, as in
        // "TelevisGo R2  LE /05".
        string FinalDescription = "TelevisGo R2 ";

        // Guards the fixed index 12 below. A null part number throws here instead of returning
        // empty.
        if (televisGoPN.Length < 13)
            return "";
        if (televisGoPN[10] == 'R')
        {
            FinalDescription += " LE";
        }
        // An unknown code adds nothing, so the result then carries no size suffix.
        switch (televisGoPN.Substring(6, 2))
        {
            case "01":
                FinalDescription += " /01";
                break;
            case "05":
                FinalDescription += " /05";
                break;
            case "10":
                FinalDescription += " /10";
                break;
            case "15":
                FinalDescription += " /15";
                break;
            case "20":
                FinalDescription += " /20";
                break;
            case "30":
                FinalDescription += " /30";
                break;
            case "40":
                FinalDescription += " /40";
                break;
            case "45":
                FinalDescription += " /45";
                break;
            case "50":
                FinalDescription += " /50";
                break;
            case "60":
                FinalDescription += " /60";
                break;
            case "80":
                FinalDescription += " /80";
                break;
            case "90":
                FinalDescription += " /90";
                break;
            // Letter codes map to values that two digits cannot hold: "1H" prints /100 and "2H"
            // prints /224.
            case "1H":
                FinalDescription += " /100";
                break;
            case "2H":
                FinalDescription += " /224";
                break;
        }
        if (televisGoPN[12] == 'K')
        {
            FinalDescription += " KIT Serial Adapter";
        }
        return FinalDescription;
    }
    #endregion
}
