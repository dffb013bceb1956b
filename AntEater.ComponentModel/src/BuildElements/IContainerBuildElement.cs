#region Using Directives

using System;

#endregion

namespace AntEater.ComponentModel.BuildElements
{
	/// <summary>
	/// A build element that holds other build elements.
	/// </summary>
	public interface IContainerBuildElement : IBuildElement
	{
		/// <summary>
		/// Gets the elements held.
		/// </summary>
		BuildElementCollection ChildElements { get; }

		/// <summary>
		/// Tells whether one more element of the given type may be held.
		/// </summary>
		/// <param name="buildElementType">The type of build element.</param>
		bool CanInsert(Type buildElementType);
	}
}
