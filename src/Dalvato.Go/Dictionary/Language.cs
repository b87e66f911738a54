using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using Dalvato.Go.Common;
using CommonHelpers = Dalvato.Go.Common.Helpers;

namespace Dalvato.Go.Dictionary
{
  /// <summary>
  ///   Represents a language, characterized by a language id and a language name
  ///   (a string which you can use to display it in text boxes or grid cells).
  /// </summary>
  public sealed class Language : IXmlSerializable
  {
    #region Constructors and finalizer ................................................

    #region Constructors and finalizer ................................................

    /// <summary>
    /// Parameterless constructor for XML deserialization, which fills the properties through
    /// ReadXml.
    /// </summary>
    internal Language() { }

    /// <param name="languageId"></param>
    /// <param name="name"></param>
    internal Language(int languageId, string name)
    {
      if (languageId < 1)
      {
        throw new ArgumentException(string.Format("{0} is not valid", "languageId"));
      }

      if (name == null || name.Trim() == string.Empty)
      {
        throw new ArgumentNullException("name");
      }

      LanguageId = languageId;
      Name = name;
    }

    #endregion

    #region Properties ................................................................

    /// <summary>
    ///   Gets the unique id associated with the language.
    /// </summary>
    public int LanguageId { get; private set; }
    /// <summary>
    ///   Gets the name of the language.
    /// </summary>
    public string Name { get; private set; }

    #endregion

    #endregion

    public override string ToString()
    {
      return Name;
    }

    #region IXmlSerializable Members ..................................................

    public XmlSchema GetSchema()
    {
      return null;
    }

    /// <summary>
    /// Expects a wrapper element holding lgID then nm, in that order as WriteXml writes them; the
    /// last Read moves past the wrapper's end tag.
    /// </summary>
    public void ReadXml(XmlReader reader)
    {
      reader.Read();
      LanguageId = int.Parse(reader.ReadElementString());
      Name = reader.ReadElementString();
      reader.Read();
    }

    public void WriteXml(XmlWriter writer)
    {
      writer.WriteElementString("lgID", LanguageId.ToString());
      writer.WriteElementString("nm", Name);
    }

    #endregion
  }
}
