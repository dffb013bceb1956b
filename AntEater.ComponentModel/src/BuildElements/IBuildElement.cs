#region Using Directives

using System;

using AntEater.ComponentModel.Validation;

#endregion

namespace AntEater.ComponentModel.BuildElements
{
	/// <summary>
	/// An element of a build file's tree.
	/// </summary>
	public interface IBuildElement : IValidatable, ICloneable
	{
		/// <summary>
		/// Gets or sets the element that holds this one; set by the collection that takes it in.
		/// </summary>
		IBuildElement Parent { get; set; }

		/// <summary>
		/// Gets the nearest root above this element, or the element itself when it is a root.
		/// </summary>
		IRootBuildElement Root { get; }

		/// <summary>
		/// Gets whether the element comes from another build file than its root's.
		/// </summary>
		bool IsImported { get; }

		/// <summary>
		/// Gets the definition the element belongs to.
		/// </summary>
		BuildFileDefinition Context { get; }
	}
}
