namespace Dalvato.Go.Presentation.Web.NetworkFilter {
    #region USING DIRECTIVES

    using System.Globalization;

    using Dictionary;

    using Dalvato.Go.Constants;

    #endregion USING DIRECTIVES

    /// <summary>
    /// Represents the base class for all the NetworkFilter Sections.
    /// </summary>
    public abstract class NetworkFilterSection {
        #region CONSTANTS

        /// <summary>
        /// The checked attribute
        /// </summary>
        protected const string CheckedAttribute = "checked=\"checked\"";

        #endregion CONSTANTS

        #region CONSTRUCTORS AND DESTRUCTORS

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkFilterSection"/> class.
        /// </summary>
        public NetworkFilterSection() {
            // Sections start hidden; callers must set Visible for them to be shown.
            Visible = false;
        }

        #endregion CONSTRUCTORS AND DESTRUCTORS

        #region PROPERTIES

        /// <summary>
        /// Gets or sets the type of the culture info.
        /// </summary>
        /// <value>
        /// The type of the culture info.
        /// </value>
        public CultureInfo CultureInfo { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="NetworkFilterSection" /> is visible.
        /// </summary>
        /// <value>
        ///   <c>true</c> if visible; otherwise, <c>false</c>.
        /// </value>
        public bool Visible { get; set; }

        #endregion PROPERTIES

        #region PUBLIC METHODS

        /// <summary>
        /// Renders this instance.
        /// </summary>
        /// <returns></returns>
        public abstract string Render();

        #endregion PUBLIC METHODS

        #region METHODS

        /// <summary>
        /// Translates from the specified entry.
        /// </summary>
        /// <param name="entry">The entry.</param>
        /// <returns>the translated value</returns>
        protected string Translate(TranslationEntry entry) => entry.Translate(CultureInfo);

        /// <summary>
        /// Translates the specified label identifier.
        /// </summary>
        /// <param name="labelId">The label identifier.</param>
        /// <returns>the translated value</returns>
        protected string Translate(short labelId) => DictionaryFacade.GetDictionaryItem(CultureInfo.Name, (int)DictionaryModuleEnum.Web, labelId);

        /// <summary>
        /// Translates the specified module identifier.
        /// </summary>
        /// <param name="labelId">The label identifier.</param>
        /// <param name="moduleId">The module identifier.</param>
        /// <returns>the translated value</returns>
        protected string Translate(short labelId, short moduleId) => DictionaryFacade.GetDictionaryItem(CultureInfo.Name, moduleId, labelId);

        #endregion METHODS
    }
}
