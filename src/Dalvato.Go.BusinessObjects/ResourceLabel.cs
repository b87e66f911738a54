namespace Dalvato.Go.BusinessObjects
{
  using System;
  using System.Collections.Generic;
  using System.Drawing;
  using System.Linq;
  using System.Text.RegularExpressions;

  using Common.DataTypes;
  using Common.Helpers;
  using Constants;

  /// <summary>
  /// Defines a graph Tag.
  /// <para/>
  /// Tags are defined inside a <see cref="ReadOnlyList&lt;&gt;"/>. They are immutable
  /// and unique.
  /// </summary>
  public struct ResourceLabel : IEquatable<ResourceLabel>, IComparable<ResourceLabel>
  {
    private bool _isEnabled, _saveVariations;
    private Color _backgroundColor;
    private Color _foregroundColor;
    private string _userDefinedName;
    private TranslationEntry _translationEntry;

    /// <summary>
    /// Gets a regex matching allowed tag codes.
    /// </summary>
    public static readonly Regex Allowed = new Regex(@"^[\w\d ]*$");
    /// <summary>
    /// A tag code separator.
    /// </summary>
    public const char SEPARATOR = '|';

    /// <summary>
    /// Null Tag.
    /// </summary>
    public static readonly ResourceLabel None = new ResourceLabel("None") { FileSafeCode = string.Empty, SaveVariations = true };
    /// <summary>
    /// Energy Tag.
    /// </summary>
    public static readonly ResourceLabel Energy = new ResourceLabel("Energy") { BackGround = Color.Green, ForeGround = Color.White, TranslationEntry = DictionaryConstants.ENERGY };
    /// <summary>
    /// Quick Tag.
    /// </summary>
    public static readonly ResourceLabel Quick = new ResourceLabel("Quick") { BackGround = Color.Yellow, ForeGround = Color.Black, TranslationEntry = DictionaryConstants.QUICK };
    /// <summary>
    /// Void sentinel.
    /// </summary>
    public static readonly ResourceLabel Void = new ResourceLabel(true);

    /// <summary>
    /// Implicit string conversion.
    /// </summary>
    public static implicit operator string(ResourceLabel x)
    {
      return x.Code;
    }

    /// <summary>
    /// Serializes tags to generate a unique grouping code.
    /// </summary>
    public static string Serialize(IEnumerable<ResourceLabel> labels)
    {
      // Codes are joined with SEPARATOR, and the allowed-code pattern keeps '|' out of any code,
      // so Deserialize can split on it again.
      return StringHelper.Listing(labels.Select(l => l.Code), SEPARATOR.ToString());
    }

    /// <summary>
    /// Deserializes the specified text.
    /// </summary>
    public static ReadOnlyList<ResourceLabel> Deserialize(string text)
    {
      if (string.IsNullOrEmpty(text))
      {
        // Null or empty text becomes a list holding only None, not an empty list.
        return new ReadOnlyList<ResourceLabel>(None);
      }

      // A code that matches no item yields default(ResourceLabel) from FirstOrDefault, whose Code
      // is null and IsVoid is true.
      return new ReadOnlyList<ResourceLabel>(text.Split(SEPARATOR).Select(Get));
    }

    /// <summary>
    /// Gets the active <see cref="ResourceLabel"/> items.
    /// </summary>
    public static ReadOnlyList<ResourceLabel> Enabled
    {
      get
      {
        // The result is evaluated on each call, so later changes to IsEnabled on stored items are
        // taken into account.
        return Items.FindAll(l => l.IsEnabled);
      }
    }

    /// <summary>
    /// Gets all items.
    /// </summary>
    public static ReadOnlyList<ResourceLabel> Items
    {
      get
      {
        // The list is created lazily on first access and is not synchronized, so concurrent first
        // calls may each build a list.
        return _items ?? (_items = new ReadOnlyList<ResourceLabel>(None, Energy, Quick));
      }
    }

    /// <summary>
    /// Gets the label with the given code.
    /// </summary>
    /// <param name="labelName"> The label name. </param>
    public static ResourceLabel Get(string labelName)
    {
      // Matching is ordinal and case-sensitive; for example "energy" does not find Energy.
      return Items.FirstOrDefault(l => l.Code == labelName);
    }

    /// <summary>
    /// Items storage.
    /// </summary>
    private static ReadOnlyList<ResourceLabel> _items;
    /// <summary>
    /// <see cref="ResourceLabel.Code"/>
    /// </summary>
    private string _code, _fileSafeCode;
    private bool _isNotVoid;

    /// <summary>
    /// Initializes a new instance of the <see cref="ResourceLabel"/> struct.
    /// </summary>
    public ResourceLabel(string code) : this()
    {
      // The null check guards against static initialization order: Allowed is declared before
      // None, Energy and Quick, so it is already set when they are built.
      if (Allowed != null && !Allowed.IsMatch(code))
      {
        // A null code also throws here, because Regex.IsMatch rejects a null input.
        throw new ArgumentException("A ResourceLabel code must contain only letters, digits and whitespaces.", "code");
      }

      _code = code;
      _isNotVoid = true;
      // Not Void parameters
      BackGround = Color.White;
      ForeGround = Color.Black;
      TranslationEntry = TranslationEntry.Void;
      IsEnabled = true;
    }

    /// <summary>
    /// Get a value that indicates if the label is active or not.
    /// </summary>
    public bool IsEnabled
    {
      get
      {
        return this._isEnabled;
      }
      set
      {
        this._isEnabled = value;
      }
    }

    /// <summary>
    /// Gets or sets a value that indicates if variations must be saved.
    /// </summary>
    public bool SaveVariations
    {
      get
      {
        return this._saveVariations;
      }
      set
      {
        this._saveVariations = value;
      }
    }

    /// <summary>
    /// BG Color.
    /// </summary>
    public Color BackGround 
    {
      get
      {
        return this._backgroundColor;
      }
      set
      {
        this._backgroundColor = value;
      }
    }

    /// <summary>
    /// FG Color.
    /// </summary>
    public Color ForeGround
    {
      get
      {
        return this._foregroundColor;
      }
      set
      {
        this._foregroundColor = value;
      }
    }

    /// <summary>
    /// Gets the Tag unique code
    /// </summary>
    public string Code
    {
      get
      {
        return _code;
      }
    }

    /// <summary>
    /// Gets or sets a value that contains the tag file-safe code.
    /// <para/>
    /// File-safe means that it prevents whitespace-shrinking at
    /// serialization time.
    /// </summary>
    public string FileSafeCode
    {
      get
      {
        // The default derives from Code, for example "My Tag" gives "My_Tag". On Void, Code is
        // null, so this throws.
        return _fileSafeCode ?? Code.Replace(' ', '_');
      }
      set
      {
        _fileSafeCode = value;
      }
    }

    /// <summary>
    /// Gets or sets a user-defined name for the tag.
    /// </summary>
    public string UserDefinedName
    {
      get
      {
        return this._userDefinedName;
      }
      set
      {
        this._userDefinedName = value;
      }
    }

    /// <summary>
    /// Gets or sets a <see cref="TranslationEntry"/> for the tag.
    /// </summary>
    public TranslationEntry TranslationEntry
    {
      get
      {
        return this._translationEntry;
      }
      set
      {
        this._translationEntry = value;
      }
    }

    /// <summary>
    /// Gets a value that indicates if this tag is a 'null' tag.
    /// </summary>
    public bool IsVoid
    {
      get
      {
        return !_isNotVoid;
      }
    }

    /// <summary>
    /// List output.
    /// </summary>
    public override string ToString()
    {
      return Code;
    }

    #region Void Constructor
    /// <summary>
    /// Initializes a new instance of the <see cref="ResourceLabel"/> struct to Void.
    /// </summary>
    private ResourceLabel(bool isVoid)
      : this()
    {
      _isNotVoid = !isVoid;
    }
    #endregion

    #region >< Sorting
    /// <summary>
    /// Compares two tags by code.
    /// </summary>
    public int CompareTo(ResourceLabel other)
    {
      // Ordinal comparison sorts uppercase letters before lowercase, for example "Quick" comes
      // before "energy".
      return string.Compare(this.Code, other.Code, StringComparison.Ordinal);
    }

    /// <summary>
    /// Returns true if the objects are equals, false otherwise.
    /// </summary>
    public bool Equals(ResourceLabel other)
    {
      // Equality depends only on Code, so colors and flags are ignored; a null Code, as on Void,
      // equals only another null Code.
      return string.Equals(Code, other.Code);
    }
    #endregion
  }
}
