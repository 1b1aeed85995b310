/*
 * Stands in for the core of the NData/EZData data-binding library that 001_MH/src/UiData ports: a view model, and
 * the path walk that every context uses. A path is dotted names; each name is looked up on the
 * current object as the EZData members NameEzVariableContext, NameEzProperty or NameEzCollection,
 * else as a plain public field or property; a number steps into a collection. A binding whose path
 * passes through a variable context is recorded there, so it re-binds when the value is replaced.
 * The last name is handed to a converter that makes it a command, a property or a collection.
 */
namespace UiData
{
	using System;
	using System.Globalization;
	using System.Linq;
	using System.Linq.Expressions;
	using System.Reflection;

	public class Context : IContext
	{
		public Delegate FindCommand(string path, IBinding binding)
		{
			return Find(this, path, binding, NodeToDelegate);
		}

		public Property<T> FindProperty<T>(string path, IBinding binding)
		{
			return FindProperty<T>(this, path, binding);
		}

		public Property<int> FindEnumProperty(string path, IBinding binding)
		{
			return Find(this, path, binding, NodeToEnumProperty);
		}

		public Collection FindCollection(string path, IBinding binding)
		{
			return Find(this, path, binding, NodeToCollection);
		}

		/// <summary>
		/// Walks the path from root and converts its last name on the object reached; null when a
		/// step finds nothing.
		/// </summary>
		public static T Find<T>(object root, string path, IBinding binding, Func<object, string, T> converter) where T : class
		{
			if (root == null || string.IsNullOrEmpty(path))
			{
				return null;
			}
			var names = path.Split('.');
			var node = root;
			for (int i = 0; i < names.Length - 1 && node != null; i++)
			{
				node = Step(node, names[i], binding);
			}
			return node == null ? null : converter(node, names[names.Length - 1]);
		}

		/// <summary>
		/// The property at the path; throws InvalidCastException when it holds another type.
		/// </summary>
		public static Property<T> FindProperty<T>(object root, string path, IBinding binding)
		{
			return Find(root, path, binding, NodeToProperty<T>);
		}

		/// <summary>
		/// The named method as a delegate of its own signature.
		/// </summary>
		public static Delegate NodeToDelegate(object node, string name)
		{
			var method = NDataReflectionUtils.GetMethod(node.GetType(), name);
			if (method == null)
			{
				return null;
			}
			var types = method.GetParameters().Select(p => p.ParameterType).Concat(new[] { method.ReturnType }).ToArray();
			return NDataReflectionUtils.CreateDelegate(Expression.GetDelegateType(types), node, method);
		}

		public static Property<T> NodeToProperty<T>(object node, string name)
		{
			var property = NodeToBaseProperty(node, name);
			if (property == null)
			{
				return null;
			}
			var typed = property as Property<T>;
			if (typed == null)
			{
				throw new InvalidCastException("Property '" + name + "' is " + property.GetType() + ", not " + typeof(Property<T>));
			}
			return typed;
		}

		public static Property NodeToBaseProperty(object node, string name)
		{
			return (Member(node, name + "EzProperty") ?? Member(node, name)) as Property;
		}

		/// <summary>
		/// An int property, or a property of an enum type seen as its int value.
		/// </summary>
		public static Property<int> NodeToEnumProperty(object node, string name)
		{
			var property = NodeToBaseProperty(node, name);
			if (property == null || property is Property<int>)
			{
				return (Property<int>)property;
			}
			return new EnumProperty(property);
		}

		public static Collection NodeToCollection(object node, string name)
		{
			return (Member(node, name + "EzCollection") ?? Member(node, name)) as Collection;
		}

		private static object Step(object node, string name, IBinding binding)
		{
			var collection = node as Collection;
			int index;
			if (collection != null && int.TryParse(name, NumberStyles.Integer, CultureInfo.InvariantCulture, out index))
			{
				return collection.GetBaseItem(index);
			}

			var value = Member(node, name + "EzVariableContext") ?? Member(node, name + "EzProperty")
				?? Member(node, name + "EzCollection") ?? Member(node, name);
			var variable = value as VariableContext;
			if (variable != null)
			{
				variable.AddBindingDependency(binding);
				return variable.BaseValue ?? ValueOf(variable);
			}
			var property = value as Property;
			return property != null ? ValueOf(property) : value;
		}

		private static object ValueOf(object holder)
		{
			var method = holder.GetType().GetMethod("GetValue", Type.EmptyTypes);
			if (method != null)
			{
				return method.Invoke(holder, null);
			}
			var property = NDataReflectionUtils.GetProperty(holder.GetType(), "Value");
			return property == null ? null : property.GetValue(holder, null);
		}

		private static object Member(object node, string name)
		{
			var type = node.GetType();
			var field = NDataReflectionUtils.GetField(type, name);
			if (field != null)
			{
				return field.GetValue(node);
			}
			var property = NDataReflectionUtils.GetProperty(type, name);
			if (property != null && property.GetIndexParameters().Length == 0 && property.CanRead)
			{
				return property.GetValue(node, null);
			}
			return null;
		}

		/// <summary>
		/// Shows a property of an enum type as an int property, both ways.
		/// </summary>
		private sealed class EnumProperty : Property<int>
		{
			private readonly Property _source;
			private readonly Type _enumType;
			private readonly MethodInfo _set;

			public EnumProperty(Property source)
			{
				_source = source;
				var type = source.GetType();
				while (!type.IsGenericType || type.GetGenericTypeDefinition() != typeof(Property<>))
				{
					type = type.BaseType;
				}
				_enumType = type.GetGenericArguments()[0];
				_set = type.GetMethod("SetValue");
				_source.OnChange += Sync;
				Sync();
			}

			public override void SetValue(int value)
			{
				_set.Invoke(_source, new[] { _enumType.IsEnum ? Enum.ToObject(_enumType, value) : Convert.ChangeType(value, _enumType) });
			}

			private void Sync()
			{
				base.SetValue(Convert.ToInt32(ValueOf(_source), CultureInfo.InvariantCulture));
			}
		}
	}
}
