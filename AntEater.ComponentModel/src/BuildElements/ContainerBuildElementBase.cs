#region Using

using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

using AntEater.ComponentModel.Validation;

#endregion

namespace AntEater.ComponentModel.BuildElements
{
	/// <summary>
	/// The base implementation of a build element for containers.
	/// </summary>
	[ChildBuildElementType(typeof(CommentBuildElement))]
	[Serializable()]
	public abstract class ContainerBuildElementBase : BuildElementBase, IContainerBuildElement
	{
		#region Fields
		
		private BuildElementCollection _childElements;
		
		#endregion

		#region Properties

		/// <summary>
		/// Gets a value indicating whether this build element is valid.
		/// </summary>
		/// <value><c>true</c> if this build element is valid; otherwise, <c>false</c>.</value>
		public abstract override bool IsValid { get; }

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ContainerBuildElementBase"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		protected ContainerBuildElementBase(BuildFileDefinition context) : base(context) {
			_childElements = new BuildElementCollection(this);
			_childElements.CollectionChanged += 
				new EventHandler<CollectionChangeEventArgs>(ChildElementsCollectionChanged);
		}

		#endregion

		#region Methods

		/// <summary>
		/// Tests whether a specified type of build element can be inserted within this instance.
		/// </summary>
		/// <param name="buildElementType">Type of the build element.</param>
		/// <returns><c>true</c> if the type of build element can be inserted; otherwise, <c>false</c>.</returns>
		public bool CanInsert(Type buildElementType)
		{
			bool insert = false;

			ChildBuildElementTypeAttribute[] attributes = 
				Utilities.GetTypeAttributesFromObject<ChildBuildElementTypeAttribute>(this);
			if (attributes != null && attributes.Length > 0) {
				foreach (ChildBuildElementTypeAttribute attr in attributes) {
					if (attr.BuildElementType == buildElementType) {
						if (attr.MaxCount != -1) {
							int count = 0;
							foreach (IBuildElement element in this.ChildElements) {
								if (element.GetType() == buildElementType) {
									count++;
								}
							}
							if (count >= attr.MaxCount) {
								continue;
							}
							else {
								insert = true;
								break;
							}
						}
						else {
							insert = true;
							break;
						}
					}
				}
			}

			return insert;
		}
		
		#endregion

		#region Multi-inheritance emulation
		
		/// <summary>
		/// Gets the child elements of this build element.
		/// </summary>
		/// <value>The child elements.</value>
		[Browsable(false)]
		public BuildElementCollection ChildElements {
			get {
				return _childElements;
			}
		}
		
		#region IValidatable Members

		/// <summary>
		/// Validates the IValidatable object.
		/// </summary>
		/// <param name="recursive">Specifies whether the validation should be recursive.</param>
		/// <returns>Returns a collection of validation results.</returns>
		public abstract override ReadOnlyCollection<ValidationResult> Validate(bool recursive);
		
		#endregion

		#region ICloneable Members
		
		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>A new object that is a copy of this instance.</returns>
		public override object Clone()
		{
			ContainerBuildElementBase clone = base.Clone() as ContainerBuildElementBase;
			clone._childElements.AddRange(_childElements.Clone() as BuildElementCollection);

			return clone;
		}

		#endregion
		#endregion

		#region Helper methods

		/// <summary>
		/// Used within the IsValid method to determine if are child ellements that are invalid .
		/// </summary>
		/// <returns><c>true</c> if child elements are valid; otherwise, <c>false</c>.</returns>
		protected bool AreChildElementsValid() {
			bool elementsVallid = true;
			foreach (IBuildElement element in _childElements) {
				elementsVallid &= element.IsValid;
			}
			return elementsVallid;
		}
		
		#endregion

		#region Event handlers

		private void ChildElementsCollectionChanged(object sender, CollectionChangeEventArgs e) {
			OnPropertyChanged("ChildElements");
		}
		
		#endregion
	}
}
