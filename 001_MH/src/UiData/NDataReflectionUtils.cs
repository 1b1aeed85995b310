/*
 * Thin wrappers over System.Type and Delegate reflection calls.
 */
namespace UiData {
  using System;
  using System.Reflection;

  public static class NDataReflectionUtils {
    public static bool IsValueType(Type type) {
      return type.IsValueType;
    }

    public static PropertyInfo GetProperty(Type type, string name) {
      // Finds public members only and returns null when no member has that name.
      return type.GetProperty(name);

    }

    public static MethodInfo GetMethod(Type type, string name) {
      // Throws AmbiguousMatchException when public overloads share the name.
      return type.GetMethod(name);
    }

    public static bool IsEnum(Type type) {
      return type.IsEnum;
    }

    public static FieldInfo GetField(Type type, string name) {
      return type.GetField(name);
    }

    public static Delegate CreateDelegate(Type type, object target, MethodInfo method) {
      // Throws ArgumentException when the method's signature does not match the delegate type.
      return Delegate.CreateDelegate(type, target, method);
    }
  }
}
