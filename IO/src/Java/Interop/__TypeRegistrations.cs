using System;

namespace Java.Interop
{
	/// <summary>
	/// Provides the Java-to-.NET type mappings.
	/// </summary>
	internal class __TypeRegistrations
	{
		/// <summary>
		/// Registers the type mappings with the runtime.
		/// </summary>
		public static void RegisterPackages ()
		{
			// Both arrays are empty, so no package prefixes or lookup converters are registered
			// here and type resolution falls back to the runtime's own mappings.
			TypeManager.RegisterPackages (
					new string[0],
					new Converter<string, Type>[0]);
		}
		/// <summary>
		/// Resolves a Java type name through the given mapping table and returns null when no
		/// mapping exists, so Type.GetType is never called with null.
		/// </summary>
		private static Type Lookup (string[] mappings, string javaType)
		{
			var type = TypeManager.LookupTypeMapping (mappings, javaType);
			if (type == null) return null;
			return Type.GetType (type);
		}
	}
}
