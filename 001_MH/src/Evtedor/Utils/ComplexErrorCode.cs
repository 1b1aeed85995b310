/*
 * Builds the code string shown in reload dialogs and picks the locale key for its message. Most
 * constructors add a table offset for the loader or server error to the game error's number. The
 * string-only form instead divides that number by 10000 and appends the extra code after a colon.
 * Message then looks for a locale key built from the result.
 */
namespace Evtedor.Utils
{
	using System.Collections.Generic;
	using Elravan.Network;
	using Elravan.Server;
	using Elravan.Locale;

	public class ComplexErrorCode
	{
		 
		public ComplexErrorCode( GameErrorCode error )
		{
			_error = error;
			CalculateErrorCode();
		}

		public ComplexErrorCode( GameErrorCode error, string additionalErrorCode )
		{
			_error = error;
			_additionalErrorCode = additionalErrorCode;
			// Integer division drops the lower digits, so an error of 20345 with "x" gives "2:x",
			// and without an extra code gives "2".
			if ( !string.IsNullOrEmpty( _additionalErrorCode ) )
				_realCode = string.Format( "{0}:{1}", (int)_error / 10000, _additionalErrorCode );
			else
				_realCode = ( (int)_error / 10000 ).ToString();
		}

		public ComplexErrorCode( GameErrorCode error, LoaderErrorCode loaderErrorCode )
		{
			_error = error;
			_loaderErrorCode = loaderErrorCode;
			CalculateErrorCode();
		}

		public ComplexErrorCode( GameErrorCode error, ServerError serverErrorCode )
		{
			_error = error;
			_serverErrorCode = serverErrorCode;
			CalculateErrorCode();
		}

		/// <summary>
		/// Runs the numeric calculation first, then appends a colon and the extra code if one is
		/// given, giving for example "20003:abc".
		/// </summary>
		public ComplexErrorCode( GameErrorCode error, ServerError serverErrorCode, string additionalErrorCode ) : this( error, serverErrorCode )
		{
			_additionalErrorCode = additionalErrorCode;
			if ( !string.IsNullOrEmpty( _additionalErrorCode ) )
				_realCode = string.Format( "{0}:{1}", _realCode, _additionalErrorCode );
		}

		 
		public string ErrorCode
		{
			get { return _realCode; }
		}

		 
		public GameErrorCode GameErrorCode
		{
			get { return _error; }
		}

		/// <summary>
		/// Returns a locale key, not text. It tries "reloadErrorMessage" plus the code, then an
		/// alias from _localeStrings, then "reloadErrorMessage" plus the plain game error number,
		/// and otherwise the default key.
		/// </summary>
		public string Message
		{
			get
			{
				var code = _commonErrorLocale + _realCode;
				if ( Locale.ContainsKey( code ) ) return code;
				if ( _localeStrings.ContainsKey( _realCode ) && Locale.ContainsKey( _localeStrings[_realCode] ) )
					return _localeStrings[_realCode];
				code = _commonErrorLocale + (int)_error;
				if ( Locale.ContainsKey( code ) ) return code;
				if ( _localeStrings.ContainsKey( _realCode ) && Locale.ContainsKey( _localeStrings[_realCode] ) )
					return _localeStrings[_realCode];
				return _defaultErrorLocale;
			}
		}

		private void CalculateErrorCode()
		{
			// Fields the constructor did not set keep their enum default, and that value's offset
			// is still added if it is in a table. For example, an error of 20000 with
			// ConnectionError gives 20000 + 100 = "20100".
			var code = (int)_error;

			if ( _loaderCodes.ContainsKey( _loaderErrorCode ) )
				code += _loaderCodes[_loaderErrorCode];

			if ( _serverCodes.ContainsKey( _serverErrorCode ) )
				code += _serverCodes[_serverErrorCode];

			_realCode = code.ToString();
		}

		private static readonly string _commonErrorLocale = "reloadErrorMessage";
		private static readonly string _defaultErrorLocale = "reloadErrorMessageDefault";

		/// <summary>
		/// Maps codes that have no locale entry of their own to a shared key; both 10000 and 20000
		/// use reloadErrorMessage10000.
		/// </summary>
		private static readonly Dictionary<string, string> _localeStrings = new Dictionary<string, string>
		{
			{ "10000", _commonErrorLocale + "10000" },
			{ "20000", _commonErrorLocale + "10000" }
		};

		private static readonly Dictionary<LoaderErrorCode, int> _loaderCodes = new Dictionary<LoaderErrorCode, int>
		{
			{ LoaderErrorCode.InternalError, 0 },
			{ LoaderErrorCode.ConnectionError, 100 },
			{ LoaderErrorCode.RequestTimeout, 200 },
			{ LoaderErrorCode.ServiceUnavailable, 300 },
			{ LoaderErrorCode.NullResponse, 400 },
			{ LoaderErrorCode.ParseResponsesError, 500 },
			{ LoaderErrorCode.PromoError, 600 }
		};

		private static readonly Dictionary<ServerError, int> _serverCodes = new Dictionary<ServerError, int>
		{
			{ ServerError.UnknownError, 0 },
			{ ServerError.ReloadApp, 1 },
			{ ServerError.OldClient, 2 },
			{ ServerError.PlayerNotFound, 3 },
			{ ServerError.ServerStateError, 4 },
			{ ServerError.OutdatedDefData, 5 },
			{ ServerError.IncompatibleDefData, 6 },
			{ ServerError.ClientGameDataNeedSync, 7 },
			{ ServerError.ServerGameDataNeedSync, 8 },
			{ ServerError.UserAuthError, 9 },
			{ ServerError.WrongHashValue, 10 },
			{ ServerError.FrameHashError, 11 }
		};

		private GameErrorCode _error;
		private ServerError _serverErrorCode;
		private LoaderErrorCode _loaderErrorCode;

		private string _realCode;
		private string _additionalErrorCode = string.Empty;
	}
}
