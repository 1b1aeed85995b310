/*
 * Forwards marketing events to AppsFlyer, Facebook app events and Chartboost through one lazily
 * created instance. The first access to Instance creates the GameObjects that host the Chartboost
 * component and the AppsFlyer callback receiver. Because AppStart is reached through Instance,
 * that receiver already exists when AppStart asks for conversion data. Amounts arrive in
 * hundredths and are divided by 100 before sending, except for Chartboost.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Evtedor.Configuration;

namespace Evtedor.Statistic
{
	public class TrackingSystem
	{
		private static TrackingSystem _instance;
		private TrackingSystem()
		{
		}

		public static TrackingSystem Instance
		{
			get
			{
				if ( _instance == null )
				{
					GameObject gameObject = new GameObject( "Chartboost" );
					gameObject.AddComponent<ChartboostSDK.Chartboost>();
					gameObject = new GameObject( "AppsFlyerTrackerCallbacks" );
					gameObject.AddComponent<AppsFlyerTrackerCallbacks>();

					_instance = new TrackingSystem();
				}
				return _instance;
			}
		}

		public void AppStart()
		{
			AppsFlyer.setAppsFlyerKey( "YOUR_APPSFLYER_DEV_KEY" );
			AppsFlyer.setAppID( "com.example.app" );
			// The first argument must match the GameObject name created in Instance, so that
			// AppsFlyer can deliver conversion data to its didReceiveConversionData method.
			AppsFlyer.loadConversionData( "AppsFlyerTrackerCallbacks", "didReceiveConversionData" );
			AppsFlyer.setCollectIMEI( false );
			AppsFlyer.setCollectAndroidID( false );
			AppsFlyer.trackAppLaunch();
		}

		public void TutorEnd()
		{
			AppsFlyer.trackEvent( "completeTutorial", "0.0" );
			FB.AppEvents.LogEvent( "complete tutorial" );
		}

		public void TutorEvent( string[] args )
		{
			// Only the first element is sent, so args must hold at least one.
			AppsFlyer.trackEvent( args[0], "0.0" );
		}

		public void LevelUp( int level )
		{
			// Only reaching level 15 is reported; every other level is ignored.
			if ( level == 15 )
			{
				Dictionary<string, string> additionalParam = new Dictionary<string, string>();
				additionalParam.Add( "level", level.ToString() );
				AppsFlyer.trackRichEvent( "completelevel", additionalParam );
				ChartboostSDK.Chartboost.trackLevelInfo( "levelUp", ChartboostSDK.CBLevelType.HIGHEST_LEVEL_REACHED, level, "level reached" );
			}
		}

		public void FirstPayment( string currency, int amount )
		{
			Dictionary<string, string> additionalParam = new Dictionary<string, string>();
			// The amount is in hundredths, so 499 becomes "4.99".
			additionalParam.Add( "af_price", ( amount / 100f ).ToString( System.Globalization.CultureInfo.InvariantCulture ) );
			additionalParam.Add( "af_currency", currency );
			AppsFlyer.trackRichEvent( "firstPurchase", additionalParam );
			FB.AppEvents.LogEvent( "first purchase", null, new Dictionary<string, object>()
			{
				{ "price" , ( amount / 100f ).ToString ( System.Globalization.CultureInfo.InvariantCulture )} ,
				{ "currency", currency }
			} );
		}

		public void Payment( string currency, int amount, string itemType, string itemId, string cartType, string receipt, string userId )
		{
			// Facebook errors are logged and swallowed, so AppsFlyer and Chartboost still get the
			// purchase.
			try {
				FB.AppEvents.LogPurchase( amount / 100f, currency );
				FB.AppEvents.LogEvent( "purchase " + itemId, amount );
			}catch ( Exception e ){
				Debug.LogException(e);
			}

			Dictionary<string, string> additionalParam = new Dictionary<string, string>();
			additionalParam.Add( "af_revenue", ( amount / 100f ).ToString( System.Globalization.CultureInfo.InvariantCulture ) );
			additionalParam.Add( "af_currency", currency );
			additionalParam.Add( "user_id", userId );
			AppsFlyer.trackRichEvent( "purchase", additionalParam );

			// Chartboost receives the unscaled amount, such as "499", and itemId in three of its
			// fields.
			ChartboostSDK.Chartboost.trackInAppGooglePlayPurchaseEvent( itemId, cartType, amount.ToString(), currency, itemId, itemId, receipt );

		}

	}
}
