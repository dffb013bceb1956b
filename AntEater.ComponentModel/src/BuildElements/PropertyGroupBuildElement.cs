#region Using

using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;

using Utilities=AntEater.ComponentModel.Utilities;

#endregion

namespace AntEater.ComponentModel.BuildElements
{
	/// <summary>
	/// PropertyGroup build type
	/// </summary>
	[ChildBuildElementType(typeof(PropertyBuildElement))]
	[BuildElement("PropertyGroup")]
	[Serializable()]
	[Icon(typeof(PropertyGroupBuildElement), "AntEater.ComponentModel.Resources.PropertyGroup.ico")]
	public partial class PropertyGroupBuildElement : ContainerBuildElementBase
	{
		#region Fields

		private string _condition;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyGroupBuildElement"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		public PropertyGroupBuildElement(BuildFileDefinition context) : base(context)
		{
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

		#endregion

		#region Methods

		#region ICloneable Members

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>A new object that is a copy of this instance.</returns>
		public override object Clone()
		{
			PropertyGroupBuildElement clone = base.Clone() as PropertyGroupBuildElement;

			if (_condition != null) {
				clone._condition = _condition.Clone() as string;
			}

			return clone;
		}

		#endregion
		#endregion

	}
}
