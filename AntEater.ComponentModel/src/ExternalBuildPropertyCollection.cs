#region Using Directives

using System;
using System.Collections.ObjectModel;

#endregion

namespace AntEater.ComponentModel
{
	/// <summary>
	/// External build properties that tell through <see cref="Changed"/> when one is added, removed or edited.
	/// </summary>
	[Serializable]
	public class ExternalBuildPropertyCollection : Collection<ExternalBuildProperty>
	{
		#region Events

		/// <summary>
		/// Occurs when a property is added, replaced, removed or edited.
		/// </summary>
		[field: NonSerialized]
		public event EventHandler<EventArgs> Changed;

		#endregion

		#region Collection Overrides

		/// <summary>
		/// Inserts a property, listens to its edits and raises <see cref="Changed"/>.
		/// </summary>
		protected override void InsertItem(int index, ExternalBuildProperty item)
		{
			base.InsertItem(index, item);
			item.Changed += ItemChanged;
			OnChanged();
		}

		/// <summary>
		/// Replaces a property and raises <see cref="Changed"/>.
		/// </summary>
		protected override void SetItem(int index, ExternalBuildProperty item)
		{
			this[index].Changed -= ItemChanged;
			base.SetItem(index, item);
			item.Changed += ItemChanged;
			OnChanged();
		}

		/// <summary>
		/// Removes a property and raises <see cref="Changed"/>.
		/// </summary>
		protected override void RemoveItem(int index)
		{
			this[index].Changed -= ItemChanged;
			base.RemoveItem(index);
			OnChanged();
		}

		/// <summary>
		/// Removes every property and raises <see cref="Changed"/>.
		/// </summary>
		protected override void ClearItems()
		{
			foreach (ExternalBuildProperty item in this)
				item.Changed -= ItemChanged;
			base.ClearItems();
			OnChanged();
		}

		#endregion

		#region Protected Methods

		/// <summary>
		/// Raises the <see cref="Changed"/> event.
		/// </summary>
		protected void OnChanged()
		{
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}

		#endregion

		#region Private Methods

		void ItemChanged(object sender, EventArgs e)
		{
			OnChanged();
		}

		#endregion
	}
}
