#region Using Directives

using System;

#endregion

namespace AntEater.ComponentModel.BuildElements
{
	/// <summary>
	/// Names a type of build element that a container may hold, and how many of it.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class ChildBuildElementTypeAttribute : Attribute
	{
		#region Fields

		Type _buildElementType;
		int _maxCount;

		#endregion

		#region Constructors

		/// <summary>
		/// Allows any number of elements of a type.
		/// </summary>
		/// <param name="buildElementType">The type of build element.</param>
		public ChildBuildElementTypeAttribute(Type buildElementType) : this(buildElementType, -1)
		{
		}

		/// <summary>
		/// Allows at most a number of elements of a type.
		/// </summary>
		/// <param name="buildElementType">The type of build element.</param>
		/// <param name="maxCount">The greatest number, or -1 for no limit.</param>
		public ChildBuildElementTypeAttribute(Type buildElementType, int maxCount)
		{
			_buildElementType = buildElementType;
			_maxCount = maxCount;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the type of build element.
		/// </summary>
		public Type BuildElementType
		{
			get { return _buildElementType; }
		}

		/// <summary>
		/// Gets the greatest number of elements of the type, or -1 for no limit.
		/// </summary>
		public int MaxCount
		{
			get { return _maxCount; }
		}

		#endregion
	}
}
