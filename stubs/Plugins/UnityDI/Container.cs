/*
 * Stands in for UnityDI, the small DI container. Registrations are keyed by type and an optional
 * name: an instance, a type built anew on each Resolve, or a type built once on first Resolve (a
 * built object has its [Dependency] members filled). Resolve gives null for what is not
 * registered, and BuildUp leaves such members as they are, so a caller may BuildUp again later.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityDI
{
    public class Container
    {
        private sealed class Registration
        {
            public Type ConcreteType;
            public bool Singleton;
            public object Instance;
            public bool HasInstance;
        }

        private readonly Dictionary<KeyValuePair<Type, string>, Registration> _registrations =
            new Dictionary<KeyValuePair<Type, string>, Registration>();

        public Container RegisterInstance<T>(T instance)
        {
            return RegisterInstance(typeof(T), instance, null);
        }

        public Container RegisterInstance<T>(T instance, string name)
        {
            return RegisterInstance(typeof(T), instance, name);
        }

        public Container RegisterInstance(Type type, object instance, string name = null)
        {
            _registrations[Key(type, name)] = new Registration { ConcreteType = type, Instance = instance, HasInstance = true };
            return this;
        }

        public Container RegisterType<T>(string name = null) where T : class
        {
            return Register(typeof(T), typeof(T), name, false);
        }

        public Container RegisterType<TBase, T>(string name = null) where T : class, TBase
        {
            return Register(typeof(TBase), typeof(T), name, false);
        }

        public Container RegisterSingleton<T>(string name = null) where T : class
        {
            return Register(typeof(T), typeof(T), name, true);
        }

        public Container RegisterSingleton<TBase, T>(string name = null) where T : class, TBase
        {
            return Register(typeof(TBase), typeof(T), name, true);
        }

        public T Resolve<T>()
        {
            return (T)Resolve(typeof(T), null);
        }

        public T Resolve<T>(string name)
        {
            return (T)Resolve(typeof(T), name);
        }

        /// <summary>
        /// The object registered for the type and name, or null when there is none.
        /// </summary>
        public object Resolve(Type type, string name = null)
        {
            Registration registration;
            if (!_registrations.TryGetValue(Key(type, name), out registration))
            {
                return null;
            }
            if (registration.HasInstance)
            {
                return registration.Instance;
            }

            var instance = Activator.CreateInstance(registration.ConcreteType, true);
            if (registration.Singleton)
            {
                registration.Instance = instance;
                registration.HasInstance = true;
            }
            BuildUp(instance);
            return instance;
        }

        public T BuildUp<T>(T obj)
        {
            BuildUp((object)obj);
            return obj;
        }

        /// <summary>
        /// Fills every [Dependency] field and property of the object, its base classes' private
        /// ones included, with what is registered for the member's type and name.
        /// </summary>
        public void BuildUp(object obj)
        {
            if (obj == null)
            {
                return;
            }
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var type = obj.GetType(); type != null && type != typeof(object); type = type.BaseType)
            {
                foreach (var field in type.GetFields(flags))
                {
                    var attribute = field.GetCustomAttribute<DependencyAttribute>();
                    if (attribute == null)
                    {
                        continue;
                    }
                    var value = Resolve(field.FieldType, attribute.Name);
                    if (value != null)
                    {
                        field.SetValue(obj, value);
                    }
                }
                foreach (var property in type.GetProperties(flags))
                {
                    var attribute = property.GetCustomAttribute<DependencyAttribute>();
                    var setter = property.GetSetMethod(true);
                    if (attribute == null || setter == null)
                    {
                        continue;
                    }
                    var value = Resolve(property.PropertyType, attribute.Name);
                    if (value != null)
                    {
                        setter.Invoke(obj, new[] { value });
                    }
                }
            }
        }

        /// <summary>
        /// Forgets every registration.
        /// </summary>
        public void ClearAll()
        {
            _registrations.Clear();
        }

        private Container Register(Type type, Type concreteType, string name, bool singleton)
        {
            _registrations[Key(type, name)] = new Registration { ConcreteType = concreteType, Singleton = singleton };
            return this;
        }

        private static KeyValuePair<Type, string> Key(Type type, string name)
        {
            return new KeyValuePair<Type, string>(type, name ?? string.Empty);
        }
    }
}
