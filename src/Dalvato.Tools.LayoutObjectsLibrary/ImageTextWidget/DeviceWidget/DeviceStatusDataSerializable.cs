using Dalvato.Go.BusinessObjects.Xml;
using Dalvato.Go.Constants;
using Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling;
using System;
using System.ComponentModel;
using System.Drawing;
using Image = System.Drawing.Image;
using Font = System.Drawing.Font;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.DeviceWidget
{
	[XmlRoot("DeviceStatusDataSerializable")]
	public class DeviceStatusDataSerializable : ControlSerializable<DeviceStatusDataSerializable>, IContainerDataSerializable, ITextDataSerializable, IPictureDataSerializable, IMultiStateDataSerializable
	{
		#region Proprietà varie Xml

		/// <summary>
		/// Controllo
		/// </summary>
		#region IContainerDataSerializable

		/// <summary>
		/// Posizione contenitore
		/// </summary>
		[XmlElement("ContainerLocation")]
		public Point ContainerLocation { get; set; }
		/// <summary>
		/// Dimensione contenitore
		/// </summary>
		[XmlElement("ContainerSize")]
		public Size ContainerSize { get; set; }

		#endregion IContainerDataSerializable

		/// <summary>
		/// Indicatore di testo
		/// </summary>
		#region ITextDataSerializable

		/// <summary>
		/// Posizione area testo
		/// </summary>
		[XmlElement("TexBoxLocation")]
		public Point TexBoxLocation { get; set; }
		/// <summary>
		/// Posizione testo
		/// </summary>
		[XmlElement("TexBoxPosition")]
		public CaptionPosition TexBoxPosition { get; set; }
		/// <summary>
		/// Testo associato all'indicatore
		/// </summary>
		[XmlElement("TexBoxText")]
		public String TexBoxText { get; set; }
		/// <summary>
		/// Visibilità associata al testo
		/// </summary>
		[XmlElement("TextBoxContent")]
		public CaptionContent TextBoxContent { get; set; }
		/// <summary>
		/// Allineamento associato al testo
		/// </summary>
		[XmlElement("TextBoxContentAlign")]
		public HorizontalAlignment TextBoxContentAlign { get; set; }

		/// <summary>
		/// Font associato al campo testo
		/// </summary>
		[XmlIgnore]
		public Font TextBoxFont { get; set; }
		/// <summary>
		/// Font serializzabile
		/// </summary>
		[XmlElement("TextBoxFontSerializable")]
		public String FontSerializable
		{
			get
			{
				if (TextBoxFont == null) return null;
				return TypeDescriptor.GetConverter(typeof(Font)).ConvertToString(TextBoxFont);
			}
			set
			{
				if (value == null)
				{
					TextBoxFont = null;
					return;
				}
				TypeConverter converter = TypeDescriptor.GetConverter(typeof(Font));
				TextBoxFont = (Font)converter.ConvertFromString(value);
            }
        }

		/// <summary>
		/// Colore della scritta
		/// </summary>
		[XmlIgnore]
		public Color TextBoxColor { get; set; }
		/// <summary>
		/// Colore della scritta serializzabile
		/// </summary>
		[XmlElement("TextBoxColorSerializable")]
		public String ColorSerializable
        {
			get
            {
				_ = TextBoxColor;
				return LayoutHelper.ConvertColorToHtmlColor(TextBoxColor);
			}
			set
			{
				TextBoxColor = LayoutHelper.ConvertColorFromHtmlColor(value);
			}
		}
		/// <summary>
		/// Dimensione marginale a contenimento del testo
		/// </summary>
		[XmlElement("TexBoxSize")]
		public Size TexBoxSize { get; set; }
		/// <summary>
		/// Colore di sfondo
		/// </summary>
		[XmlIgnore]
		public Color TextBoxBackgroundColor { get; set; }

		/// <summary>
		/// Colore di sfondo serializzabile
		/// </summary>
		[XmlElement("TextBoxBackgroundColorSerializable")]
		public String TextBoxBackgroundColorSerializable
		{
			get
			{
				_ = TextBoxBackgroundColor;
				return LayoutHelper.ConvertColorToHtmlColor(TextBoxBackgroundColor);
			}
			set
			{
				TextBoxBackgroundColor = LayoutHelper.ConvertColorFromHtmlColor(value);
			}
		}
		/// <summary>
		/// Tip da visualizzare
		/// </summary>
		[XmlElement("TextTooltip")]
		public String TextTooltip { get; set; }
		/// <summary>
		/// Device da visualizzare
		/// </summary>
		[XmlElement("TextBoxDevice")]
		public String TextBoxDevice { get; set; }
		/// <summary>
		/// Resource da visualizzare
		/// </summary>
		[XmlElement("TextBoxResource")]
		public String TextBoxResource { get; set; }
		/// <summary>
		// Parametro da visualizzare
		/// </summary>
		[XmlElement("LinkRef")]
		public String LinkRef { get; set; }
		/// <summary>
		/// label della risorsa
		/// </summary>
		[XmlElement("ParameterLabel")]
		public String ParameterLabel { get; set; }

		/// <summary>
		/// Comando da utilizzare
		/// </summary>
		[XmlElement("CommandLabel")]
		public String CommandLabel { get; set; }

		#endregion ITextDataSerializable

		/// <summary>
		/// Indicatore immagine
		/// </summary>
		#region IPictureDataSerializable

		/// <summary>
		/// Posizione immagine
		/// </summary>
		[XmlElement("PictureBoxLocation")]
		public Point PictureBoxLocation { get; set; }
		/// <summary>
		/// Dimensione della casella dell'immagine
		/// </summary>
		[XmlElement("PictureBoxSize")]
		public Size PictureBoxSize { get; set; }
		/// <summary>
		/// Immagine corrente
		/// </summary>
		[XmlIgnore]
		public Image Picture { get; set; }
		/// <summary>
		/// Immagine corrente serializzabile
		/// </summary>
		[XmlElement("PictureSerialized")]
		public string PictureSerialized
		{
			get
			{
				if (Picture == null) return null;
				return LayoutHelper.SerializeImageToBase64(Picture);
			}
			set
			{
				if (value == null) { Picture = null; }
				Picture = LayoutHelper.DeserializeImageFromBase64(value);
			}
		}

		/// <summary>
		/// Dimensioni dell'area in cui sarà disegnata l'immagine
		/// </summary>
		[XmlElement("PanelSize")]
		public Size PanelSize { get; set; }
		/// <summary>
		/// Dimensione della figurazione
		/// </summary>
		[XmlElement("PictureSize")]
		public Size PictureSize { get; set; }
		/// <summary>
		/// Modalità di visualizzazione della figuazione
		/// </summary>
		[XmlElement("PictureSizeMode")]
		public PictureBoxSizeMode PictureSizeMode { get; set; }
		/// <summary>
		/// Nome della figurazione
		/// </summary>
		[XmlElement("PictureName")]
		public String PictureName { get; set; }
		/// <summary>
		/// Dimensione del bordo
		/// </summary>
		[XmlElement("PictureBorderSize")]
		public Int32 PictureBorderSize { get; set; }
		/// <summary>
		/// Colore del bordo
		/// </summary>
		[XmlIgnore]
		public Color PictureBorderColor { get; set; }
		/// <summary>
		/// Colore del bordo serializzabile
		/// </summary>
		[XmlElement("PictureBorderColorSerializable")]
		public String PictureBorderColorSerializable
		{
			get
			{
				_ = PictureBorderColor;
				return LayoutHelper.ConvertColorToHtmlColor(PictureBorderColor);
			}
			set
			{
				PictureBorderColor = LayoutHelper.ConvertColorFromHtmlColor(value);
			}
		}
		/// <summary>
		/// Pattern di raffigurazione
		/// </summary>
		[XmlElement("ImagePattern")]
		public String ImagePattern { get; set; }
		/// <summary>
		/// Descrizione del pattern
		/// </summary>
		[XmlElement("Pattern")]
		public String Pattern { get; set; }

		#endregion IPictureDataSerializable

		#region IMultiStateDataSerializable

		/// <summary>
		/// Collezione multistate
		/// </summary>
		[XmlIgnore]
		public ListMultiStateData MultiState { get; set; }
		/// <summary>
		/// Stringa di serializzazione xml per la collezione multistate
		/// </summary>
		[XmlElement("MultiStateSerializable")]
		public String MultiStateSerializable
		{
			get
			{
				if (MultiState == null || MultiState.listOfMultiStateData == null || MultiState.listOfMultiStateData.Count == 0)
					return null;
				BinaryFormatter formatter = new BinaryFormatter();
				MemoryStream stream = new MemoryStream();
				formatter.Serialize(stream, MultiState.listOfMultiStateData);
				return Convert.ToBase64String(stream.ToArray());
			}
			set
			{
				if (value == null)
				{
					MultiState = null;
					return;
				}
				byte[] bytes = Convert.FromBase64String(value);
				BinaryFormatter formatter = new BinaryFormatter();
				formatter.Binder = new MultiStateBinder();
				MemoryStream stream = new MemoryStream(bytes);
				MultiState = new ListMultiStateData();
				MultiState.listOfMultiStateData = (System.Collections.Generic.List<MultiStateData>)formatter.Deserialize(stream);
			}
		}

		/// <summary>
		/// Limita i tipi ammessi nella deserializzazione della collezione multistate
		/// </summary>
		private sealed class MultiStateBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				Type type = Type.GetType(typeName + ", " + assemblyName, false);
				if (type == null || typeof(Delegate).IsAssignableFrom(type))
					throw new SerializationException("Tipo non ammesso: " + typeName);
				string name = type.Assembly.GetName().Name;
				bool allowed = name.StartsWith("Dalvato.", StringComparison.Ordinal) || name == "System.Drawing"
					|| (type.Assembly == typeof(object).Assembly
						&& (type.Namespace == "System" || type.Namespace == "System.Collections" || type.Namespace == "System.Collections.Generic")
						&& type.FullName != "System.DelegateSerializationHolder");
				if (!allowed)
					throw new SerializationException("Tipo non ammesso: " + typeName);
				return type;
			}
		}
		#endregion IMultiStateDataSerializable

		#region Default Image

		/// <summary>
		/// Immagine di default
		/// </summary>
		[XmlIgnore]
		public Image DefaultImage { get; set; }

		/// <summary>
		/// Immagine di default serializzabile
		/// </summary>
		[XmlElement("DefaultImageSerializable")]
		public string DefaultImageSerializable
		{
			get
			{
				if (DefaultImage == null) return null;
				return LayoutHelper.SerializeImageToBase64(DefaultImage);
			}
			set
			{
				if (value == null)
				{
					DefaultImage = null;
				}
				DefaultImage = LayoutHelper.DeserializeImageFromBase64(value);
			}
		}

		/// <summary>
		/// Nome dell'immagine di default
		/// </summary>
		[XmlElement("DefaultImageName")]
		public String DefaultImageName { get; set; }

		#endregion Default Image

		#endregion Proprietà varie Xml
	}
}
