#region Using Directives

using System;
using System.Reflection;

#endregion

namespace AntEater.ComponentModel
{
	/// <summary>
	/// Reads the attributes that describe build elements, transformers and their properties.
	/// </summary>
	public static class Utilities
	{
		#region Public Methods

		/// <summary>
		/// Gets the first attribute of the given type on the runtime type of an object, inherited ones included.
		/// </summary>
		/// <typeparam name="T">The attribute type.</typeparam>
		/// <param name="value">The object whose type is read.</param>
		/// <returns>The attribute, or <c>null</c> when the type carries none.</returns>
		public static T GetTypeAttributeFromObject<T>(object value) where T : Attribute
		{
			if (value == null)
				throw new ArgumentNullException("value");

			return GetTypeAttributeFromType<T>(value.GetType());
		}

		/// <summary>
		/// Gets every attribute of the given type on the runtime type of an object, inherited ones included.
		/// </summary>
		/// <typeparam name="T">The attribute type.</typeparam>
		/// <param name="value">The object whose type is read.</param>
		/// <returns>The attributes; empty when the type carries none.</returns>
		public static T[] GetTypeAttributesFromObject<T>(object value) where T : Attribute
		{
			if (value == null)
				throw new ArgumentNullException("value");

			return GetTypeAttributesFromType<T>(value.GetType());
		}

		/// <summary>
		/// Gets the first attribute of the given type on a type, inherited ones included.
		/// </summary>
		/// <typeparam name="T">The attribute type.</typeparam>
		/// <param name="type">The type to read.</param>
		/// <returns>The attribute, or <c>null</c> when the type carries none.</returns>
		public static T GetTypeAttributeFromType<T>(Type type) where T : Attribute
		{
			T[] attributes = GetTypeAttributesFromType<T>(type);
			return attributes.Length > 0 ? attributes[0] : null;
		}

		/// <summary>
		/// Gets the attribute of the given type on a named public property of a type.
		/// </summary>
		/// <typeparam name="T">The attribute type.</typeparam>
		/// <param name="type">The type that declares or inherits the property.</param>
		/// <param name="propertyName">The name of the property.</param>
		/// <returns>The attribute, or <c>null</c> when the property or its attribute is missing.</returns>
		public static T GetPropertyAttributeFromType<T>(Type type, string propertyName) where T : Attribute
		{
			if (type == null)
				throw new ArgumentNullException("type");

			PropertyInfo property = type.GetProperty(propertyName);
			if (property == null)
				return null;

			return Attribute.GetCustomAttribute(property, typeof(T), true) as T;
		}

		#endregion

		#region Private Methods

		static T[] GetTypeAttributesFromType<T>(Type type) where T : Attribute
		{
			if (type == null)
				throw new ArgumentNullException("type");

			object[] attributes = type.GetCustomAttributes(typeof(T), true);
			T[] result = new T[attributes.Length];
			Array.Copy(attributes, result, attributes.Length);
			return result;
		}

		#endregion
	}
}
