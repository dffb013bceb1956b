#define CODE_ANALYSIS

#region Using

using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;

using AntEater.ComponentModel.BuildElements.Design;
using Utilities=AntEater.ComponentModel.Utilities;

#endregion

namespace AntEater.ComponentModel.BuildElements
{
	/// <summary>
	/// Target Build element
	/// </summary>
	[ChildBuildElementType(typeof(TaskBuildElement))]
	[ChildBuildElementType(typeof(ErrorBuildElement))]
	[ChildBuildElementType(typeof(WarningBuildElement))]
	[ChildBuildElementType(typeof(MessageBuildElement))]
	[ChildBuildElementType(typeof(OnErrorBuildElement))]
	[BuildElement("Target")]
	[Icon(typeof(TargetBuildElement), "AntEater.ComponentModel.Resources.Target.ico")]
	[Serializable()]
	public partial class TargetBuildElement : ContainerBuildElementBase
	{

		#region Fields

		private string _condition;

		private TargetCollection _dependsOnTargets;

		private string _inputs;

		private string _name;

		private string _outputs;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="TargetBuildElement"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		public TargetBuildElement(BuildFileDefinition context) : base(context)
		{
			_name = "undefined";  // it's a required attribute so we have to initialize to something
			_dependsOnTargets = new TargetCollection(context);
			_dependsOnTargets.CollectionChanged +=
				new EventHandler<CollectionChangeEventArgs>(DependsOnTargetsCollectionChanged);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Optional attribute 
		/// Condition to be evaluated.
		/// </summary>
		[BuildElementProperty("Condition", false, BuildElementPropertyType.Condition)]
		[Description("Optional attribute.\nCondition to be evaluated.")]
		[Category("MsBuild")]
		public string Condition {
			get {
				return _condition;
			}
			set {
				if (_condition != value) {
					_condition = value;
					OnPropertyChanged("Condition");
				}
			}
		}
		
		/// <summary>
		/// Optional attribute 
		/// The targets that must be executed before this target can execute or top level dependency analysis can occur. Multiple targets are separated by semicolons.
		/// </summary>
		[BuildElementProperty("DependsOnTargets", false, BuildElementPropertyType.ListOfTargets)]
		[Description("Optional attribute.\nThe targets that must be executed before this target can execute or top level dependency analysis can occur. Multiple targets are separated by semicolons.")]
		[Editor(typeof(TargetCollectionTypeEditor), typeof(UITypeEditor))]
		[SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
		[Category("MsBuild")]
		public TargetCollection DependsOnTargets {
			get {
				return _dependsOnTargets;
			}
			set {
				if (_dependsOnTargets != value) {
					_dependsOnTargets.CollectionChanged -= new EventHandler<CollectionChangeEventArgs>(DependsOnTargetsCollectionChanged);
					_dependsOnTargets = value;
					_dependsOnTargets.CollectionChanged += new EventHandler<CollectionChangeEventArgs>(DependsOnTargetsCollectionChanged);
					OnPropertyChanged("DependsOnTargets");
				}
			}
		}

		/// <summary>
		/// Optional attribute
		/// The item inputs for this target. Items inside this attribute are used as the inputs in the top level dependency analysis.
		/// </summary>
		[BuildElementProperty("Inputs", false, BuildElementPropertyType.String)]
		[Description("Optional attribute.\nThe item inputs for this target. Items inside this attribute are used as the inputs in the top level dependency analysis.")]
		[Category("MsBuild")]
		public string Inputs {
			get {
				return _inputs;
			}
			set {
				if (_inputs != value) {
					_inputs = value;
					OnPropertyChanged("Inputs");
				}
			}
		}

		/// <summary>
		/// Required attribute 
		/// The name of the target.
		/// </summary>
		[BuildElementProperty("Name", true, BuildElementPropertyType.String)]
		[Description("Required attribute.\nThe name of the target.")]
		[Category("MsBuild")]
		public string Name {
			get {
				return _name;
			}
			set {
				if (_name != value) {
					_name = value;
					OnPropertyChanged("Name");
				}
			}
		}
		
		/// <summary>
		/// Optional attribute
		/// The expected outputs of this target. You can apply transforms to the input items to generate the output items.
		/// </summary>
		[BuildElementProperty("Outputs", false, BuildElementPropertyType.String)]
		[Description("Optional attribute.\nThe expected outputs of this target. You can apply transforms to the input items to generate the output items.")]
		[Category("MsBuild")]
		public string Outputs {
			get {
				return _outputs;
			}
			set {
				if (_outputs != value) {
					_outputs = value;
					OnPropertyChanged("Outputs");
				}
			}
		}

		#endregion

		#region Methods

		#region ICloneable Members
		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>A new object that is a copy of this instance.</returns>
		public override object Clone()
		{
			TargetBuildElement clone = base.Clone() as TargetBuildElement;
			if (_condition != null) {
				clone._condition = _condition.Clone() as string;
			}

			clone._dependsOnTargets.AddRange(_dependsOnTargets.Clone() as TargetCollection);

			if (_inputs != null) {
				clone._inputs = _inputs.Clone() as string;
			}

			if (_name != null) {
				clone._name = _name.Clone() as string;
			}

			if (_outputs != null) {
				clone._outputs = _outputs.Clone() as string;
			}

			return clone;
		}
		#endregion
		
		#endregion
		#region Event handlers

		private void DependsOnTargetsCollectionChanged(object sender, CollectionChangeEventArgs e)
		{
			OnPropertyChanged("DependsOnTargets");
		}
		
		#endregion
	}
}
