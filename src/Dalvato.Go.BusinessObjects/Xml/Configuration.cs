using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Dalvato.Go.BusinessObjects.Xml
{
	[Serializable]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [XmlType(Namespace = "http://www.dalvato.it/Televis/HtmlCssTypes")]
	public enum CssFontStyle
	{

		Normal,

		Italic,

		Oblique,
	}

	[Serializable]
    [GeneratedCode("System.Xml", "2.0.50727.3082")]
    [XmlType(Namespace = "http://www.dalvato.it/Televis/HtmlCssTypes")]
    public enum CssTextDecoration
	{

		None,

		Underline,

		Overline,

		LineThrough,

		Blink,
	}

	[Serializable]
    [GeneratedCode("System.Xml", "2.0.50727.3082")]
    [XmlType(Namespace = "http://www.dalvato.it/Televis/HtmlCssTypes")]
    public enum CssFontWeight
	{

		Normal,

		Bold,

		Bolder,

		Lighter,

		[System.Xml.Serialization.XmlEnumAttribute("100")]
		Item100,

		[System.Xml.Serialization.XmlEnumAttribute("200")]
		Item200,

		[System.Xml.Serialization.XmlEnumAttribute("300")]
		Item300,

		[System.Xml.Serialization.XmlEnumAttribute("400")]
		Item400,

		[System.Xml.Serialization.XmlEnumAttribute("500")]
		Item500,

		[System.Xml.Serialization.XmlEnumAttribute("600")]
		Item600,

		[System.Xml.Serialization.XmlEnumAttribute("700")]
		Item700,

		[System.Xml.Serialization.XmlEnumAttribute("800")]
		Item800,

		[System.Xml.Serialization.XmlEnumAttribute("900")]
		Item900,
	}

	[Serializable]
    [GeneratedCode("System.Xml", "2.0.50727.3082")]
    [XmlType(Namespace = "http://www.dalvato.it/Televis/GraphicalDataViewer")]
    public enum AnalogWidgetKind
	{

		None,

		Slider,

		Dial,
	}

	[Serializable]
    [GeneratedCode("System.Xml", "2.0.50727.3082")]
    [XmlType(Namespace = "http://www.dalvato.it/Televis/GraphicalDataViewer")]
    public enum AnalogSliderOrientation
	{

		Horizontal,

		Vertical,
	}

	[Serializable]
    [GeneratedCode("System.Xml", "2.0.50727.3082")]
    [XmlType(Namespace = "http://www.dalvato.it/Televis/GraphicalDataViewer")]
    public enum CaptionContent
	{

		PlainText,

		ResourceId,

		ResourceName,

		ResourceShortName,

		ResourceValue,

		ResourceValueAndMu,

		DeviceName,

		DeviceShortName,
	}

	[Serializable]
    [GeneratedCode("System.Xml", "2.0.50727.3082")]
    [XmlType(Namespace = "http://www.dalvato.it/Televis/GraphicalDataViewer")]
    public enum CaptionPosition
	{

		Top,

		Left,

		Right,

		Bottom,
	}

	[Serializable]
    [GeneratedCode("System.Xml", "2.0.50727.3082")]
    [XmlType(Namespace = "http://www.dalvato.it/Televis/GraphicalDataViewer")]
    public enum ImageSizeMode
	{

		Center,

		Stretch,

		Zoom,
	}

	[Serializable]
    [GeneratedCode("System.Xml", "2.0.50727.3082")]
    [XmlType(Namespace = "http://www.dalvato.it/Televis/GraphicalDataViewer")]
    public enum TextAlignment
	{

		Left,

		Center,

		Right,
	}

	[Serializable]
    [GeneratedCode("System.Xml", "2.0.50727.3082")]
    [XmlType(Namespace = "http://www.dalvato.it/Televis/GraphicalDataViewer")]
    public enum TitlePosition
	{

		None,

		Top,

		Left,

		Right,

		Bottom,
	}

	[Serializable]
    [GeneratedCode("System.Xml", "2.0.50727.3082")]
    [XmlType(Namespace = "http://www.dalvato.it/Televis/GraphicalDataViewer")]
    public enum Rotation
	{

		[System.Xml.Serialization.XmlEnumAttribute("0")]
		Item0,

		[System.Xml.Serialization.XmlEnumAttribute("90")]
		Item90,

		[System.Xml.Serialization.XmlEnumAttribute("180")]
		Item180,

		[System.Xml.Serialization.XmlEnumAttribute("270")]
		Item270,
	}
}
