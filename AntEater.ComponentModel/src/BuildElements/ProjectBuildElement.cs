#region Using

using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using AntEater.ComponentModel.BuildElements.Design;
using AntEater.ComponentModel.Validation;

#endregion

namespace AntEater.ComponentModel.BuildElements
{
	/// <summary>
	/// Project build element, the top element of a build file
	/// </summary>
	[ChildBuildElementType(typeof(PropertyGroupBuildElement))]
	[ChildBuildElementType(typeof(ItemGroupBuildElement))]
	[ChildBuildElementType(typeof(TargetBuildElement))]
	[ChildBuildElementType(typeof(UsingTaskBuildElement))]
	[ChildBuildElementType(typeof(ImportBuildElement))]
	[ChildBuildElementType(typeof(ChooseBuildElement))]
	[ChildBuildElementType(typeof(ProjectExtensionBuildElement), 1)]
	[BuildElement("Project")]
	[Serializable()]
	public class ProjectBuildElement : ContainerBuildElementBase
	{
		#region Fields

		private string _xmlNamespace;

		private TargetCollection _defaultTargets;

		private TargetCollection _initialTargets;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ProjectBuildElement"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		public ProjectBuildElement(BuildFileDefinition context) : base(context)
		{
			_defaultTargets = new TargetCollection(context);
			_defaultTargets.CollectionChanged +=
				new EventHandler<CollectionChangeEventArgs>(DefaultTargetsCollectionChanged);
			_initialTargets = new TargetCollection(context);
			_initialTargets.CollectionChanged +=
				new EventHandler<CollectionChangeEventArgs>(InitialTargetsCollectionChanged);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Optional attribute
		/// The XML namespace of the build file.
		/// </summary>
		[BuildElementProperty("xmlns", false, BuildElementPropertyType.String)]
		[Description("Optional attribute.\nThe XML namespace of the build file.")]
		[Category("MsBuild")]
		public string XmlNamespace {
			get {
				return _xmlNamespace;
			}
			set {
				if (_xmlNamespace != value) {
					_xmlNamespace = value;
					OnPropertyChanged("XmlNamespace");
				}
			}
		}

		/// <summary>
		/// Optional attribute
		/// The targets built when no target is named. Separate multiple targets with semicolons.
		/// </summary>
		[BuildElementProperty("DefaultTargets", false, BuildElementPropertyType.ListOfTargets)]
		[Description("Optional attribute.\nThe targets built when no target is named. Separate multiple targets with semicolons.")]
		[Editor(typeof(TargetCollectionTypeEditor), typeof(UITypeEditor))]
		[SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
		[Category("MsBuild")]
		public TargetCollection DefaultTargets {
			get {
				return _defaultTargets;
			}
		}

		/// <summary>
		/// Optional attribute
		/// The targets built before any other. Separate multiple targets with semicolons.
		/// </summary>
		[BuildElementProperty("InitialTargets", false, BuildElementPropertyType.ListOfTargets)]
		[Description("Optional attribute.\nThe targets built before any other. Separate multiple targets with semicolons.")]
		[Editor(typeof(TargetCollectionTypeEditor), typeof(UITypeEditor))]
		[SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
		[Category("MsBuild")]
		public TargetCollection InitialTargets {
			get {
				return _initialTargets;
			}
		}

		#endregion

		#region Methods

		#region IValidatable Members

		/// <summary>
		/// Gets a value indicating whether this build element is valid.
		/// </summary>
		public override bool IsValid {
			get {
				return ValidateBuildElement(false).Count == 0 && AreChildElementsValid();
			}
		}

		/// <summary>
		/// Validates the build element.
		/// </summary>
		/// <param name="recursive">Whether the child elements are validated too.</param>
		/// <returns>Returns a collection of validation results.</returns>
		public override ReadOnlyCollection<ValidationResult> Validate(bool recursive)
		{
			return ValidateBuildElement(recursive);
		}

		#endregion

		#region ICloneable Members

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>A new object that is a copy of this instance.</returns>
		public override object Clone()
		{
			ProjectBuildElement clone = base.Clone() as ProjectBuildElement;
			clone._xmlNamespace = _xmlNamespace;
			clone._defaultTargets.AddRange(_defaultTargets.Clone() as TargetCollection);
			clone._initialTargets.AddRange(_initialTargets.Clone() as TargetCollection);

			return clone;
		}

		#endregion

		#endregion

		#region Event handlers

		private void DefaultTargetsCollectionChanged(object sender, CollectionChangeEventArgs e)
		{
			OnPropertyChanged("DefaultTargets");
		}

		private void InitialTargetsCollectionChanged(object sender, CollectionChangeEventArgs e)
		{
			OnPropertyChanged("InitialTargets");
		}

		#endregion
	}
}
