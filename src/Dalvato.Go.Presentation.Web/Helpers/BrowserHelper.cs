using System.Text.RegularExpressions;

namespace Dalvato.Go.Presentation.Web.Helpers
{
	/// <summary>
	/// Class to help to find out the kind of browser the user is using
	/// </summary>
	public class BrowserHelper
	{
		#region Private Fields

		private readonly Regex ChromeRegularExpression = new Regex("Chrome");
		private readonly Regex FFRegularExpression = new Regex("Firefox");
		private readonly Regex IERegularExpression = new Regex("MSIE ([0-9]{1,})");
		private readonly Regex OperaRegularExpression = new Regex("Opera");
		private readonly Regex SafariRegularExpression = new Regex("Safari");
		private readonly Regex TridentRegularExpresion = new Regex(@"Trident\/([0-9]{1,}[\.0-9]{0,})");
		private BrowserType _currentBrowser;
		private IEVersion _currentIEVersion;
		private bool? _isIE8 = null;

		#endregion Private Fields


		#region Public Types

		/// <summary>
		/// Represents the types of browser that can be identified
		/// </summary>
		public enum BrowserType
		{
			/// <summary>
			/// Microsoft Internet Explorer
			/// </summary>
			MSInternetExplorer = 0,
			/// <summary>
			/// Mozzilla Firefox
			/// </summary>
			FireFox = 1,
			/// <summary>
			/// Google Chrome
			/// </summary>
			Chrome = 2,
			/// <summary>
			/// Apple Safari
			/// </summary>
			Safari = 3,
			/// <summary>
			/// Opera Software Opera
			/// </summary>
			Opera = 4,
			/// <summary>
			/// Any other kind of browser
			/// </summary>
			Other = 5,
			/// <summary>
			/// Identified kind of browser cannot be determined
			/// </summary>
			Undefined = 6
		}

		/// <summary>
		/// Represents the available versions of IE
		/// </summary>
		public enum IEVersion
		{
			/// <summary>
			/// Version 5.x or below (no longer identified by SP)
			/// </summary>
			IE5orBelow = 0,
			/// <summary>
			/// Version 6 (no longer identified by SP)
			/// </summary>
			IE6 = 1,
			/// <summary>
			/// Version 7
			/// </summary>
			IE7 = 2,
			/// <summary>
			/// Version 8
			/// </summary>
			IE8 = 3,
			/// <summary>
			/// Information not available
			/// </summary>
			InformationNotAvailable = 4,
			/// <summary>
			/// Version cannot be determined
			/// </summary>
			Undefined = 5
		}

		#endregion Public Types


		#region Public Properties

		/// <summary>
		/// Lazily computed and cached in the backing field. Undefined is the "not yet computed"
		/// marker set by the constructor. A result of IE5orBelow means the browser is IE but not 8,
		/// 7 or 6.
		/// </summary>
		public IEVersion CurrentIEVersion
		{
			get
			{
				if (_currentIEVersion == IEVersion.Undefined) // Patch to avoid failure when identifying IE8 on compatiblity mode
				{
					if (CurrentBrowser == BrowserType.MSInternetExplorer)
					{
						_currentIEVersion = IEVersion.IE5orBelow;
						// Checked before the MSIE token, because IE8 in compatibility view can
						// report an MSIE 7 token, while its Trident/4.0 token still identifies it.
						if (IsIE8) return _currentIEVersion = IEVersion.IE8;

						//get value of IE
						var iEValue = IERegularExpression.Match(CurrentUserAgent).ToString();

						//check if it is IE7 or IE6, else it stays IE5orBelow
						if (iEValue.ToUpper() == "MSIE 7")
							_currentIEVersion = IEVersion.IE7;
						// The regex captures the full major number, so "MSIE 10" or "MSIE 11"
						// matches neither check and stays IE5orBelow.
						if (iEValue.ToUpper() == "MSIE 6")
							_currentIEVersion = IEVersion.IE6;
					}
					else
					{
						_currentIEVersion = IEVersion.InformationNotAvailable;

					}
				}
				return _currentIEVersion;
			}
			set
			{
				_currentIEVersion = value;
			}
		}

		public BrowserType CurrentBrowser
		{
			get
			{
				// The order of checks matters. Chrome user agents also contain "Safari", so Chrome
				// must be tested before Safari. A user agent with no MSIE token, even one with
				// Trident, is never classified as IE.
				if (_currentBrowser == BrowserType.Undefined)
				{
					if (IERegularExpression.IsMatch(CurrentUserAgent)) _currentBrowser = BrowserType.MSInternetExplorer;
					else if (FFRegularExpression.IsMatch(CurrentUserAgent)) _currentBrowser = BrowserType.FireFox;
					else if (ChromeRegularExpression.IsMatch(CurrentUserAgent)) _currentBrowser = BrowserType.Chrome;
					else if (SafariRegularExpression.IsMatch(CurrentUserAgent)) _currentBrowser = BrowserType.Safari;
					else if (OperaRegularExpression.IsMatch(CurrentUserAgent)) _currentBrowser = BrowserType.Opera;
					else _currentBrowser = BrowserType.Other;
				}

				return _currentBrowser;
			}
			set
			{
				_currentBrowser = value;
			}
		}

		#endregion Public Properties


		#region Public Constructors

		/// <summary>
		/// The user agent must be non-null before any property is read, since Regex.IsMatch throws
		/// on null input.
		/// </summary>
		public BrowserHelper(string userAgent)
			: this()
		{
			CurrentUserAgent = userAgent;
		}

		/// <summary>
		/// Setting Undefined arms the lazy detection in both property getters.
		/// </summary>
		public BrowserHelper()
		{
			CurrentBrowser = BrowserType.Undefined;
			CurrentIEVersion = IEVersion.Undefined;
		}

		#endregion Public Constructors


		#region Private Properties

		private string CurrentUserAgent { get; set; }

		/// <summary>
		/// Computed once and cached. It is true only for IE with exactly "Trident/4.0"; other
		/// Trident versions give false.
		/// </summary>
		private bool IsIE8
		{
			get
			{
				//value != null means we already did it, so no need again
				if (_isIE8 == null)
				{
					//by default we consider the version to not be IE8
					_isIE8 = false;

					//TRIDENT 4 corresponds to the version of IE8 in compatibility mode
					if (TridentRegularExpresion.IsMatch(CurrentUserAgent) &&
						CurrentBrowser == BrowserType.MSInternetExplorer)
					{
						var trident = TridentRegularExpresion.Match(CurrentUserAgent).Value;

						_isIE8 = (trident == "Trident/4.0");
					}
				}

				return _isIE8.Value;
			}
		}

		#endregion Private Properties
	}
}
