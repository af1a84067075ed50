// The stand-in engine's serializer defaults (not part of Unity's API): when a component is created,
// each public or [SerializeField] field that is null gets what Unity's serializer gives it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	internal static class Serializer {
		internal static void SetDefaults(object target, int depth = 0) {
			if (depth > 4) return;
			for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly || f.IsNotSerialized || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)) continue;
					if (f.GetValue(target) != null) continue;
					object value = Default(f.FieldType, depth);
					if (value != null) f.SetValue(target, value);
				}
		}

		static object Default(Type type, int depth) {
			if (type == typeof(string)) return "";
			if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
			if (type.IsClass && !typeof(Object).IsAssignableFrom(type) && type.IsSerializable && !typeof(Delegate).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null) {
				object value = Activator.CreateInstance(type);
				SetDefaults(value, depth + 1);
				return value;
			}
			return null;
		}
	}
}
