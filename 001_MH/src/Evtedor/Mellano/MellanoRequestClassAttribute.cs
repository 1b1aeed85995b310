/*
 * Maps a request class to its analytics request name. The name comes from the attribute on the
 * class or on its nearest base class that has one.
 */
using System;

namespace Evtedor.Mellano
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public class MellanoRequestClassAttribute : System.Attribute
	{
		string _requestName;
		public MellanoRequestClassAttribute(string requestName)
		{
			_requestName = requestName;
		}

		public string Name
		{
			get { return _requestName; }
			set { _requestName = value; }
		}

		public static string GetRequestName(Type value)
		{
			if (value == null)
				return null;

			// Inherited attributes are excluded here, so base classes are searched by recursion
			// instead. A class without the attribute yields its closest ancestor's name, or null
			// at the root.
			object[] attributes = value.GetCustomAttributes(typeof(MellanoRequestClassAttribute), false);
			Type baseType = value.BaseType;

			if (attributes.Length == 0)
				return baseType != null ? GetRequestName(baseType) : null;

			MellanoRequestClassAttribute mellanoRequestClassAttribute = attributes[0] as MellanoRequestClassAttribute;

			return mellanoRequestClassAttribute == null ? (baseType != null ? GetRequestName(baseType) : null) : mellanoRequestClassAttribute.Name;
		}
	}
}
