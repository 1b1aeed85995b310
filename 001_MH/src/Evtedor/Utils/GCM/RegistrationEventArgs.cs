/*
 * The end of a push registration: the registration id, empty when none was given.
 */
using System;

namespace Evtedor.Utils.GCM
{
	public class RegistrationEventArgs : EventArgs
	{
		public RegistrationEventArgs(string regId)
		{
			RegId = regId;
		}

		public string RegId { get; private set; }
	}
}
