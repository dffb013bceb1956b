#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

#endregion

namespace AntEater.ComponentModel.BuildElements
{
	/// <summary>
	/// The child elements of a build element; each element taken in gets the owner as its parent.
	/// </summary>
	[Serializable]
	public class BuildElementCollection : Collection<IBuildElement>, ICloneable
	{
		#region Events

		/// <summary>
		/// Occurs when an element is added, replaced or removed.
		/// </summary>
		[field: NonSerialized]
		public event EventHandler<CollectionChangeEventArgs> CollectionChanged;

		#endregion

		#region Fields

		IBuildElement _owner;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="BuildElementCollection"/> class.
		/// </summary>
		/// <param name="owner">The element that holds the collection, or <c>null</c>.</param>
		public BuildElementCollection(IBuildElement owner)
		{
			_owner = owner;
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Adds elements.
		/// </summary>
		/// <param name="buildElements">The elements to add.</param>
		public void AddRange(IEnumerable<IBuildElement> buildElements)
		{
			foreach (IBuildElement buildElement in buildElements)
				Add(buildElement);
		}

		/// <summary>
		/// Creates an ownerless collection that holds a copy of each element.
		/// </summary>
		public object Clone()
		{
			BuildElementCollection clone = new BuildElementCollection(null);
			foreach (IBuildElement buildElement in this)
				clone.Add((IBuildElement)buildElement.Clone());
			return clone;
		}

		#endregion

		#region Collection Overrides

		/// <summary>
		/// Inserts an element and makes the owner its parent.
		/// </summary>
		protected override void InsertItem(int index, IBuildElement item)
		{
			base.InsertItem(index, item);
			item.Parent = _owner;
			OnCollectionChanged(CollectionChangeAction.Add, item);
		}

		/// <summary>
		/// Replaces an element and makes the owner the new one's parent.
		/// </summary>
		protected override void SetItem(int index, IBuildElement item)
		{
			this[index].Parent = null;
			base.SetItem(index, item);
			item.Parent = _owner;
			OnCollectionChanged(CollectionChangeAction.Refresh, item);
		}

		/// <summary>
		/// Removes an element and detaches it.
		/// </summary>
		protected override void RemoveItem(int index)
		{
			IBuildElement item = this[index];
			base.RemoveItem(index);
			item.Parent = null;
			OnCollectionChanged(CollectionChangeAction.Remove, item);
		}

		/// <summary>
		/// Removes every element and detaches them.
		/// </summary>
		protected override void ClearItems()
		{
			foreach (IBuildElement item in this)
				item.Parent = null;
			base.ClearItems();
			OnCollectionChanged(CollectionChangeAction.Refresh, null);
		}

		#endregion

		#region Protected Methods

		/// <summary>
		/// Raises the <see cref="CollectionChanged"/> event.
		/// </summary>
		protected void OnCollectionChanged(CollectionChangeAction action, IBuildElement element)
		{
			if (CollectionChanged != null)
				CollectionChanged(this, new CollectionChangeEventArgs(action, element));
		}

		#endregion
	}
}
