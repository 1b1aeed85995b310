/*
 * The device's push registration. The id, once given, is kept in PlayerPrefs; a registration asks
 * the Android plugin for one, which answers through OnRegistered on the "GCMReceiver" object.
 * Elsewhere no push service exists, and the registration ends at once with an empty id.
 */
using System;
using UnityEngine;

namespace Evtedor.Utils.GCM
{
	public class AndroidRemoteNotificationService
	{
		private const string RegIdKey = "gcmRegistrationId";
		private static AndroidRemoteNotificationService _instance;

		public static AndroidRemoteNotificationService Instance
		{
			get { return _instance ?? (_instance = new AndroidRemoteNotificationService()); }
		}

		public event EventHandler<RegistrationEventArgs> RegistrationFinished;

		public string GetRegistrationId()
		{
			return PlayerPrefs.GetString(RegIdKey, string.Empty);
		}

		public void RegisterForRemoteNotifications()
		{
			if (Application.platform != RuntimePlatform.Android)
			{
				OnRegistered(string.Empty);
				return;
			}
			var receiver = GameObject.Find("GCMReceiver") ?? new GameObject("GCMReceiver");
			GameObject.DontDestroyOnLoad(receiver);
			var registrar = receiver.GetComponent<Receiver>() ?? receiver.AddComponent<Receiver>();
			registrar.Service = this;
			using (var plugin = new AndroidJavaClass("com.elravan.gcm.Registrar"))
			{
				plugin.CallStatic("register", receiver.name);
			}
		}

		private void OnRegistered(string regId)
		{
			if (!string.IsNullOrEmpty(regId))
			{
				PlayerPrefs.SetString(RegIdKey, regId);
				PlayerPrefs.Save();
			}
			if (RegistrationFinished != null)
			{
				RegistrationFinished(this, new RegistrationEventArgs(regId));
			}
		}

		private class Receiver : MonoBehaviour
		{
			public AndroidRemoteNotificationService Service;

			void OnRegistered(string regId)
			{
				Service.OnRegistered(regId);
			}
		}
	}
}
