#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

#endregion

namespace AntEater.ComponentModel.BuildElements
{
	/// <summary>
	/// Target names, such as those a target depends on, each held once.
	/// </summary>
	[Serializable]
	public class TargetCollection : Collection<string>, ICloneable
	{
		#region Events

		/// <summary>
		/// Occurs when a name is added, replaced or removed.
		/// </summary>
		[field: NonSerialized]
		public event EventHandler<CollectionChangeEventArgs> CollectionChanged;

		#endregion

		#region Fields

		BuildFileDefinition _buildFileDefinition;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes an empty instance of the <see cref="TargetCollection"/> class.
		/// </summary>
		/// <param name="buildFileDefinition">The definition whose targets are named.</param>
		public TargetCollection(BuildFileDefinition buildFileDefinition)
		{
			_buildFileDefinition = buildFileDefinition;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TargetCollection"/> class with target names.
		/// </summary>
		/// <param name="buildFileDefinition">The definition whose targets are named.</param>
		/// <param name="targetNames">The names.</param>
		public TargetCollection(BuildFileDefinition buildFileDefinition, IEnumerable<string> targetNames) : this(buildFileDefinition)
		{
			AddRange(targetNames);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the definition whose targets are named.
		/// </summary>
		public BuildFileDefinition BuildFileDefinition
		{
			get { return _buildFileDefinition; }
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Adds names.
		/// </summary>
		/// <param name="targetNames">The names to add.</param>
		public void AddRange(IEnumerable<string> targetNames)
		{
			foreach (string targetName in targetNames)
				Add(targetName);
		}

		/// <summary>
		/// Copies the names into an array.
		/// </summary>
		public string[] ToArray()
		{
			return new List<string>(this).ToArray();
		}

		/// <summary>
		/// Creates a copy with the same definition and names.
		/// </summary>
		public object Clone()
		{
			return new TargetCollection(_buildFileDefinition, this);
		}

		#endregion

		#region Collection Overrides

		/// <summary>
		/// Inserts a name that is not held yet.
		/// </summary>
		protected override void InsertItem(int index, string item)
		{
			if (Contains(item))
				return;
			base.InsertItem(index, item);
			OnCollectionChanged(CollectionChangeAction.Add, item);
		}

		/// <summary>
		/// Replaces a name.
		/// </summary>
		protected override void SetItem(int index, string item)
		{
			base.SetItem(index, item);
			OnCollectionChanged(CollectionChangeAction.Refresh, item);
		}

		/// <summary>
		/// Removes a name.
		/// </summary>
		protected override void RemoveItem(int index)
		{
			string item = this[index];
			base.RemoveItem(index);
			OnCollectionChanged(CollectionChangeAction.Remove, item);
		}

		/// <summary>
		/// Removes every name.
		/// </summary>
		protected override void ClearItems()
		{
			base.ClearItems();
			OnCollectionChanged(CollectionChangeAction.Refresh, null);
		}

		#endregion

		#region Protected Methods

		/// <summary>
		/// Raises the <see cref="CollectionChanged"/> event.
		/// </summary>
		protected void OnCollectionChanged(CollectionChangeAction action, string targetName)
		{
			if (CollectionChanged != null)
				CollectionChanged(this, new CollectionChangeEventArgs(action, targetName));
		}

		#endregion

		#region Object Overrides

		/// <summary>
		/// Gets the names separated by semicolons, as MSBuild writes them.
		/// </summary>
		public override string ToString()
		{
			return String.Join(";", ToArray());
		}

		#endregion
	}
}
