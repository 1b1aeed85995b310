/*
 * Sends game events to GameAnalytics, passes payments on to TrackingSystem, and uploads error
 * reports to the crash server. ErrorEvent and ReportCrash both log to GameAnalytics first. Each
 * then takes a session log and the matching session info, stamps the info with a trimmed error id,
 * and hands both to SendErrorEvent. SendErrorEvent builds the query URL, zips the logs,
 * base64-encodes the zip and posts it. Failures while reading logs or zipping are swallowed, so
 * those steps never throw.
 */
namespace Evtedor.Statistic
{
	using Evtedor.Models;
	using Elravan.Common;
	using UnityEngine;
	using System;
	using Elravan.Log;
	using System.IO;
	using Ionic.Zip;
	using Elravan.Network;
	using Elravan.Network.WebRequestBridge;
	using System.Text;
	using Evtedor.Configuration;
	using Elravan.Native;
	using Logger = Elravan.Log.Logger;

	public class StatisticSystem : MonoBehaviour
	{
		/// <summary>
		/// When true, payments are logged as design events instead of store business events.
		/// </summary>
		public static bool IsAdmin { get; set; }

		public static string UserId { set; get; }

		public enum EconomyEventItemType
		{
			Purchase,
			Building,
			GeneratorCollect,
			MineCollect,
			BuildingUpgrade,
			SkillUpgrade,
			UnitUpgrade,
			SpeedUp
		}

		public enum ProgressEventStatus
		{
			Start,
			Complete,
			Fail
		}

		public static void PaymentEvent( string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature )
		{
			// Admin payments go to GameAnalytics as a design event named, for example,
			// "AdminPayment:USD:gems" with the amount as its value; TrackingSystem is told in both
			// cases.
			if ( !IsAdmin )
				GameAnalyticsSDK.GameAnalytics.NewBusinessEventGooglePlay( currency, amount, itemType, itemId, cartType, receipt, signature );
			else
				GameAnalyticsSDK.GameAnalytics.NewDesignEvent( "AdminPayment:" + currency + ":" + itemType, amount );
			TrackingSystem.Instance.Payment( currency, amount, itemType, itemId, cartType, receipt, UserId );
		}

		public static void GameEconomyEvent( bool spend, PlayerResources currency, float amount, EconomyEventItemType type, string itemId )
		{
			// Spending maps to a sink and earning to a source; the currency and item type are sent
			// as their enum names.
			GameAnalyticsSDK.GA_Resource.GAResourceFlowType flow = spend ? GameAnalyticsSDK.GA_Resource.GAResourceFlowType.Sink : GameAnalyticsSDK.GA_Resource.GAResourceFlowType.Source;
			GameAnalyticsSDK.GameAnalytics.NewResourceEvent( flow, currency.ToString(), amount, type.ToString(), itemId );
		}

		public static void ProgressEvent( ProgressEventStatus type, string prg1, string prg2, string prg3, int value )
		{
			// Starts at Fail, so any status not matched below is reported as a failure.
			GameAnalyticsSDK.GA_Progression.GAProgressionStatus prgType = GameAnalyticsSDK.GA_Progression.GAProgressionStatus.GAProgressionStatusFail;
			if ( type == ProgressEventStatus.Start )
				prgType = GameAnalyticsSDK.GA_Progression.GAProgressionStatus.GAProgressionStatusStart;
			else if ( type == ProgressEventStatus.Complete )
				prgType = GameAnalyticsSDK.GA_Progression.GAProgressionStatus.GAProgressionStatusComplete;
			else if ( type == ProgressEventStatus.Fail )
				prgType = GameAnalyticsSDK.GA_Progression.GAProgressionStatus.GAProgressionStatusFail;
			GameAnalyticsSDK.GameAnalytics.NewProgressionEvent( prgType, prg1, prg2, prg3, value );
		}

		public static void CusomEvent( string id, float value )
		{
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent( id, value );
		}

		public static void ErrorEvent( LogType type, string name, string log )
		{
			// Assert and any log type not matched below are sent as Info.
			GameAnalyticsSDK.GA_Error.GAErrorSeverity gaType = GameAnalyticsSDK.GA_Error.GAErrorSeverity.GAErrorSeverityInfo;
			if ( type == LogType.Assert )
				gaType = GameAnalyticsSDK.GA_Error.GAErrorSeverity.GAErrorSeverityInfo;
			else if ( type == LogType.Log )
				gaType = GameAnalyticsSDK.GA_Error.GAErrorSeverity.GAErrorSeverityDebug;
			else if ( type == LogType.Warning )
				gaType = GameAnalyticsSDK.GA_Error.GAErrorSeverity.GAErrorSeverityWarning;
			else if ( type == LogType.Error )
				gaType = GameAnalyticsSDK.GA_Error.GAErrorSeverity.GAErrorSeverityError;
			else if ( type == LogType.Exception )
				gaType = GameAnalyticsSDK.GA_Error.GAErrorSeverity.GAErrorSeverityCritical;
			GameAnalyticsSDK.GameAnalytics.NewErrorEvent( gaType, name + "\n" + log );

			// Stays empty if the logger is missing or throws, and the report is still sent.
			string logStr = string.Empty;
			try
			{
				if ( Logger.Instance != null )
					logStr = Logger.Instance.GetCurSessionLog();
			}
			catch ( Exception )
			{
				//ignore	
			}
			var sessionInfo = UncaughtExceptionManager.CurrentSessionInfo;
			// The first 100 characters of the name become the error id in the report.
			sessionInfo.ErrorId = TrimString( name );

			SendErrorEvent( sessionInfo, logStr );
		}

		public static void ReportCrash( string crashLog )
		{
			GameAnalyticsSDK.GameAnalytics.NewErrorEvent( GameAnalyticsSDK.GA_Error.GAErrorSeverity.GAErrorSeverityCritical, crashLog );

			// Null here, unlike ErrorEvent's empty string, so CompressLogs leaves it out and the
			// zip holds only the crash log, as log2.txt.
			string logStr = null;
			try
			{
				if ( Logger.Instance != null )
					logStr = Logger.Instance.GetPrevSessionLog();
			}
			catch ( Exception )
			{
				//ignore	
			}

			// The crash belongs to the previous session, so that session's info and log are used.
			var sessionInfo = UncaughtExceptionManager.LastSessionInfo;
			sessionInfo.ErrorId = TrimString( crashLog );

			SendErrorEvent( sessionInfo, logStr, crashLog );
		}

		private static void SendErrorEvent( UncaughtExceptionManager.SessionInfo sessionInfo, string log, string additionalLog = null )
		{
			var urlBuilder = new CrashLogUrlBuilder( Config.Instance.CrashReportUrl );
			// Missing fields are sent as "undefined"; all values are URL-encoded when appended.
			urlBuilder.AppendParam( "client_version", sessionInfo.ClientVersion ?? _undefinedStr );
			urlBuilder.AppendParam( "client_type", sessionInfo.ClientType ?? _undefinedStr );
			urlBuilder.AppendParam( "client_social", sessionInfo.ClientSocial ?? _undefinedStr );
			urlBuilder.AppendParam( "server_version", sessionInfo.ServerVersion ?? _undefinedStr );
			urlBuilder.AppendParam( "error_source", "client" );
			urlBuilder.AppendParam( "error_id", sessionInfo.ErrorId ?? _undefinedStr );
			urlBuilder.AppendParam( "user_id", sessionInfo.UserId ?? _undefinedStr );
			urlBuilder.AppendParam( "session_id", sessionInfo.SessionId ?? _undefinedStr );
			urlBuilder.AppendParam( "ext", "zip" );

			var zipData = CompressLogs( log, additionalLog );
			// The request body is the zip as base64 text encoded in UTF-8; an empty zip array
			// gives an empty body.
			var base64 = Convert.ToBase64String( zipData );
			var webRequest = WebRequestFactory.Instance.CreateWebRequest( urlBuilder.ToString(), Encoding.UTF8.GetBytes( base64 ) );
			var loader = new RawLoader();
			loader.Load( webRequest );
		}

		private static string TrimString( string source )
		{
			// Keeps at most the first 100 characters; source must not be null.
			return source.Substring( 0, Mathf.Min( 100, source.Length ) );
		}

		private static byte[] CompressLogs( params string[] logs )
		{
			try
			{
				using ( var zipFile = new ZipFile( Encoding.UTF8 ) )
				using ( var stream = new MemoryStream() )
				{
					for ( var i = 0; i < logs.Length; i++ )
					{
						if ( logs[i] == null )
							continue;
						// Entry names follow the argument position, so log1.txt is the session log
						// and log2.txt the additional log.
						zipFile.AddEntry( string.Format( "log{0}.txt", i + 1 ), logs[i] );
					}
					zipFile.Save( stream );

					return stream.ToArray();
				}
			}
			catch ( Exception )
			{
				// Any failure while zipping yields an empty array instead of an exception.
				return new byte[0];
			}
		}

		/// <summary>
		/// Builds the crash URL by adding "?" before the first parameter and "&amp;" before each
		/// later one, as in base?a=1&amp;b=2; the base URL should carry no query of its own.
		/// </summary>
		private class CrashLogUrlBuilder
		{
			private readonly StringBuilder _sb;
			private bool _paramsAdded;

			public CrashLogUrlBuilder( string url )
			{
				_sb = new StringBuilder( url );
			}

			public void AppendParam( string name, string value )
			{
				if ( !_paramsAdded )
				{
					_sb.Append( "?" );
					_paramsAdded = true;
				}
				else
				{
					_sb.Append( "&" );
				}

				_sb.Append( name ).Append( "=" ).Append( Uri.EscapeDataString( value ) );
			}

			public override string ToString()
			{
				return _sb.ToString();
			}
		}

		private const string _undefinedStr = "undefined";
	}
}
