/*
 * Checks at run time that serialized Unity references are set, logging an error for each one that
 * is not. AutoCheck reads fields by reflection, level by level from the object's own type up its
 * base types, while the IsAssigned overloads check a single reference.
 */
using System;
using System.Reflection;
using JetBrains.Annotations;
using UnityEngine;

namespace SolvoTix
{
	/// <summary>
	/// Early checks that serialized references are assigned; each failure is logged as an error.
	/// </summary>
	public static class CAssert
	{
		/// <summary>
		/// Logs every unassigned UnityEngine.Object field that is public or [SerializeField].
		/// Fields marked [CanBeNull] are skipped.
		/// </summary>
		public static void AutoCheck<T>(T pObject, EObjectsToCheck pObjects = EObjectsToCheck.All, EPublicFieldsSettings pFields = EPublicFieldsSettings.All)
		{
			if (pObject == null)
			{
				return;
			}

			UnityEngine.Object context = pObject as UnityEngine.Object;
			// DeclaredOnly makes each level return only its own fields, so inherited public fields
			// are not reported again as the loop climbs BaseType.
			BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			// The walk stops before MonoBehaviour, so Unity's own fields are never checked.
			for (Type type = pObject.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(flags))
				{
					if (!typeof(UnityEngine.Object).IsAssignableFrom(field.FieldType) || IsSkipped(field))
					{
						continue;
					}
					if (!field.IsPublic && !field.IsDefined(typeof(SerializeField), false))
					{
						continue;
					}
					// The cast makes == use Unity's overload, which also treats destroyed objects
					// as null.
					if ((UnityEngine.Object)field.GetValue(pObject) == null)
					{
						CDebug.LogError(type.Name + "." + field.Name + " is not assigned", context);
					}
				}

				// NotFromParent checks only the object's own type, not its base types.
				if (pObjects == EObjectsToCheck.NotFromParent)
				{
					break;
				}
			}
		}

		public static void IsAssigned(UnityEngine.Object pObject)
		{
			if (pObject == null)
			{
				CDebug.LogError("Reference is not assigned");
			}
		}

		public static void IsAssigned(UnityEngine.Object pObject, UnityEngine.Object pContext)
		{
			if (pObject == null)
			{
				CDebug.LogError("Reference is not assigned", pContext);
			}
		}

		private static bool IsSkipped(FieldInfo pField)
		{
			return pField.IsDefined(typeof(NonSerializedAttribute), false) || pField.IsDefined(typeof(CanBeNullAttribute), false);
		}
	}
}
