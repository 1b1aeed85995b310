/*
 * A request to the analytics API. Serialize gives the bytes posted: the request's name, from
 * MellanoRequestClassAttribute on its class, and its body, the request's own JSON fields, as
 * {"request": name, "data": body}.
 */
using System.Text;
using JsonFx.Json;

namespace Evtedor.Mellano
{
	public abstract class BaseMellanoRequest
	{
		public byte[] Serialize()
		{
			string name = MellanoRequestClassAttribute.GetRequestName(GetType());
			string json = "{\"request\":" + JsonWriter.Serialize(name) + ",\"data\":" + GetBody() + "}";
			return Encoding.UTF8.GetBytes(json);
		}

		protected virtual string GetBody()
		{
			return JsonWriter.Serialize(this);
		}
	}
}
