using Dalvato.Go.Common.Interfaces;
using System;
using System.Runtime.Serialization;

namespace Dalvato.Go.Business.Lean
{
  /// <summary>
  /// The Lean Device Template authoring information.
  /// </summary>
  [DataContract]
  public sealed class AuthoringNotes : IDeepCloneable<AuthoringNotes>, ICloneable, IEquatable<AuthoringNotes>
  {
    /// <summary>
    /// IsDalvatoTemplate compares Author against this exact text.
    /// </summary>
    public const string DalvatoAuthor = "Dalvato Controls";

    #region Properties

    /// <summary>
    /// The Template author.
    /// </summary>
    [DataMember(Name = "author")]
    public string Author { get; set; }

    /// <summary>
    /// Whether these notes are invalid.
    /// </summary>
    [DataMember(Name = "isInvalid")]
    public bool IsInvalid { get; set; }

    /// <summary>
    /// The Lean Device Template name.
    /// </summary>
    [DataMember(Name = "name")]
    public string Name { get; set; }

    /// <summary>
    /// The Lean Device Template release date.
    /// </summary>
    [DataMember(Name = "creationDate")]
    public DateTime ReleaseDate { get; set; }

    /// <summary>
    /// The Lean Device Template source driver information.
    /// </summary>
    [DataMember(Name = "sourceDriver")]
    public SourceDriverInfo SourceDriver { get; set; }

    #endregion

    #region Methods

    public static bool operator !=(AuthoringNotes x, AuthoringNotes y) => !(x == y);

    public static bool operator ==(AuthoringNotes x, AuthoringNotes y) => x?.Equals(y) ?? y is null;

    public object Clone() => DeepClone();

    public AuthoringNotes DeepClone()
    {
      if (!(MemberwiseClone() is AuthoringNotes result)) return null;

      // Strings and the date need no copy; only SourceDriver is cloned separately.
      result.SourceDriver = SourceDriver?.DeepClone();

      return result;
    }

    public override bool Equals(object obj) => Equals(obj as AuthoringNotes);

    public bool Equals(AuthoringNotes other)
    {
      if (other is null) return false;

      if (ReferenceEquals(this, other)) return true;

      if (Author != other.Author) return false;

      if (Name != other.Name) return false;

      // DateTime equality compares ticks and ignores Kind. Built-in templates created at different
      // moments therefore differ here.
      if (ReleaseDate != other.ReleaseDate) return false;

      // The static Equals accepts null on either side, and two nulls compare equal.
      if (!Equals(SourceDriver, other.SourceDriver)) return false;

      return true;
    }

    #endregion
  }
}
