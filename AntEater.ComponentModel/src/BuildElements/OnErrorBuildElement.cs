#define CODE_ANALYSIS

#region Using

using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

using AntEater.ComponentModel.BuildElements.Design;

using Utilities=AntEater.ComponentModel.Utilities;

#endregion

namespace AntEater.ComponentModel.BuildElements
{
	/// <summary>
	/// OnError Build element
	/// </summary>
	[BuildElement("OnError")]
	[Icon(typeof(OnErrorBuildElement), "AntEater.ComponentModel.Resources.OnError.ico")]
	[Serializable()]
	public partial class OnErrorBuildElement : BuildElementBase
	{
		#region Fields

		private string _condition;

		private TargetCollection _executeTargets;

		#endregion

		#region Constructors
		
		/// <summary>
		/// Initializes a new instance of the <see cref="OnErrorBuildElement"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		public OnErrorBuildElement(BuildFileDefinition context) : base(context)
		{
			_executeTargets = new TargetCollection(context);
			_executeTargets.CollectionChanged +=
				new EventHandler<CollectionChangeEventArgs>(ExecuteTargetsCollectionChanged);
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
		/// Required attribute 
		/// The targets to execute if a task fails. Separate multiple targets with semicolons. Multiple targets are executed in the order specified.
		/// </summary>
		[BuildElementProperty("ExecuteTargets", true, BuildElementPropertyType.ListOfTargets)]
		[Description("Required attribute.\nThe targets to execute if a task fails. Separate multiple targets with semicolons. Multiple targets are executed in the order specified.")]
		[Editor(typeof(TargetCollectionTypeEditor), typeof(UITypeEditor))]
		[SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
		[Category("MsBuild")]
		public TargetCollection ExecuteTargets {
			get {
				return _executeTargets;
			}
			set {
				if (_executeTargets != value) {
					_executeTargets.CollectionChanged -= new EventHandler<CollectionChangeEventArgs>(ExecuteTargetsCollectionChanged);
					_executeTargets = value;
					_executeTargets.CollectionChanged += new EventHandler<CollectionChangeEventArgs>(ExecuteTargetsCollectionChanged);
					OnPropertyChanged("ExecuteTargets");
				}
			}
		}

		#endregion

		#region ICloneable Members

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>A new object that is a copy of this instance.</returns>
		public override object Clone()
		{
			OnErrorBuildElement clone = base.Clone() as OnErrorBuildElement;
			if (_condition != null) {
				clone._condition = _condition.Clone() as string;
			}

			clone._executeTargets.AddRange(_executeTargets.Clone() as TargetCollection);

			return clone;
		}

		#endregion

		#region Event handlers
		
		private void ExecuteTargetsCollectionChanged(object sender, CollectionChangeEventArgs e)
		{
			OnPropertyChanged("ExecuteTargets");
		}
		
		#endregion
	}
}
