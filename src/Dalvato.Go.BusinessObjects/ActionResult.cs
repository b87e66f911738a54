namespace Dalvato.Go.BusinessObjects
{
  using System.Globalization;
  using Constants;

  using Dalvato.Go.Common.Delegates;

  using Dalvato.Go.Dictionary;

  /// <summary>
  ///   Object that represents the result of a generic action.
  /// </summary>
  public struct ActionResult
  {
    #region Constructors

    /// <summary>
    ///   Initializes a new instance of the <see cref="ActionResult" /> struct
    ///   with a generic result, successfull or not.
    /// </summary>
    /// <param name="genericResult"> A success indicator. </param>
    public ActionResult( bool genericResult )
      : this()
    {
      // Constructing with false gives Error, never Warning; no entry is set, so the default entry
      // value is used and the message comes from the lazy translator.
      this.Type = genericResult ? ActionResultType.Success : ActionResultType.Error;
    }

    /// <summary>
    ///   Initializes a new instance of the <see cref="ActionResult" /> struct
    ///   with an entry and a result type.
    /// </summary>
    /// <param name="type"> The result type. </param>
    /// <param name="entry">
    ///   A <see cref="TranslationEntry"/> that stands
    ///   as an informative message about the result.
    /// </param>
    public ActionResult( ActionResultType type, TranslationEntry entry )
      : this()
    {
      // Type is assigned before Entry because the Entry setter clears any cached translator so
      // that the message is rebuilt from this entry.
      this.Type  = type;
      this.Entry = entry;
    }

    #endregion

    #region Static

    /// <summary>
    /// Returns an error <see cref="ActionResult"/> without a message.
    /// </summary>
    public static ActionResult Error()
    {
      return new ActionResult(ActionResultType.Error);
    }

    /// <summary>
    /// Returns a <see cref="ActionResult"/> with the provided entry.
    /// </summary>
    public static ActionResult Error(TranslationEntry translationEntry)
    {
      return new ActionResult(ActionResultType.Error, translationEntry);
    }

    /// <summary>
    /// Returns a <see cref="ActionResult"/> with the provided translator.
    /// </summary>
    public static ActionResult Error(Translator translator)
    {
      // The translator is kept as given and Entry stays at its default, so GetMessage calls this
      // delegate rather than the dictionary.
      return new ActionResult(ActionResultType.Error, translator);
    }

    /// <summary>
    /// Returns a successful <see cref="ActionResult"/> without a message.
    /// </summary>
    public static ActionResult Success()
    {
      return new ActionResult(ActionResultType.Success);
    }

    /// <summary>
    /// Returns a <see cref="ActionResult"/> with the provided translator.
    /// </summary>
    public static ActionResult Success(Translator translator)
    {
      return new ActionResult(ActionResultType.Success, translator);
    }

    /// <summary>
    /// Returns a <see cref="ActionResult"/> with the provided entry.
    /// </summary>
    public static ActionResult Success(TranslationEntry translationEntry)
    {
      return new ActionResult(ActionResultType.Success, translationEntry);
    }

    /// <summary>
    /// Returns a <see cref="ActionResult"/> with the provided entry.
    /// </summary>
    public static ActionResult Warning(TranslationEntry translationEntry)
    {
      return new ActionResult(ActionResultType.Warning, translationEntry);
    }

    /// <summary>
    /// Returns a <see cref="ActionResult"/> with the provided translator.
    /// </summary>
    public static ActionResult Warning(Translator translator)
    {
      return new ActionResult(ActionResultType.Warning, translator);
    }

    #endregion

    /// <summary>
    /// Translator Invoker.
    /// </summary>
    private Translator Translator
    {
      get
      {
        // The delegate is built on first use and cached. Since ActionResult is a struct, the cache
        // only reaches the copy this property was read on.
        if (_translator == null)
        {
          // The entry is copied into a local because an anonymous method inside a struct cannot
          // capture this; the delegate therefore keeps the entry as it was on the first call.
          TranslationEntry entryInsulation = Entry;
          _translator = delegate(CultureInfo c)
          {
            // A void entry gives an empty message rather than a dictionary lookup.
            return entryInsulation.IsVoid ?
                    string.Empty :
                    DictionaryFacade.WithEntry(c.Name, entryInsulation);
          };
        }

        return _translator;
      }
    }

    /// <summary>
    /// Gets the entry associated with the result.
    /// </summary>
    public TranslationEntry Entry
    {
      get
      {
        return _entry;
      }

      private set
      {
        _entry = value;
        // Setting Void leaves an existing translator in place, so the Void entry used in the
        // private constructor cannot drop a translator that was already set.
        if (_entry != TranslationEntry.Void)
        {
          _translator = null;
        }
      }
    }

    /// <summary>
    /// Gets a value that indicates whether whether the operation was successfull or not.
    /// </summary>
    public bool IsSuccessful
    {
      get
      {
        return Type == ActionResultType.Success;
      }
    }

    /// <summary>
    ///   Returns a <see cref="string" /> that represents the message for compatible cultures.
    /// </summary>
    /// <param name="cultureInfo">
    ///   A <see cref="CultureInfo" /> suitable for dictionary localization.
    /// </param>
    public string GetMessage( CultureInfo cultureInfo )
    {
      return this.Translator( cultureInfo );
    }

    /// <summary>
    /// Sets a translator.
    /// </summary>
    public void SetTranslator( Translator value )
    {
      // Setting null is allowed: the next GetMessage rebuilds the default translator from Entry.
      _translator = value;
    }

    /// <summary>
    /// Contains a <see cref="TranslationEntry"/> assoicated with the result.
    /// </summary>
    private TranslationEntry _entry;

    /// <summary>
    /// Contains a <see cref="Translator"/> delegate.
    /// </summary>
    private Translator _translator;

    /// <summary>
    /// Gets or sets a value that represents the type of the result.
    /// </summary>
    public ActionResultType Type { get; private set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="ActionResult" /> struct
    /// with a result type and no entry.
    /// </summary>
    /// <param name="type"> The result type. </param>
    private ActionResult( ActionResultType type )
      : this()
    {
      this.Type  = type;
      // Entry is set explicitly so that GetMessage returns an empty string for results that carry
      // no message.
      this.Entry = TranslationEntry.Void;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ActionResult" /> struct
    /// with a result type and a translator.
    /// </summary>
    /// <param name="type"> The result type. </param>
    /// <param name="translator"> A translator. </param>
    private ActionResult( ActionResultType type, Translator translator )
      : this()
    {
      this.Type = type;
      // Entry keeps its default here, so the supplied translator alone decides the message.
      SetTranslator( translator );
    }
  }
}
