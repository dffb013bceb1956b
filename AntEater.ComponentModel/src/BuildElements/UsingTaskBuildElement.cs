#region Using

using System;
using System.Globalization;
using System.ComponentModel;

#endregion

namespace AntEater.ComponentModel.BuildElements
{
	/// <summary>
	/// UsingTask Build element
	/// </summary>
	[BuildElement("UsingTask")]
	[Icon(typeof(UsingTaskBuildElement), "AntEater.ComponentModel.Resources.UsingTask.ico")]
	[Serializable()]
	public partial class UsingTaskBuildElement : BuildElementBase
	{
		#region Fields

		private string _assemblyFile;

		private string _assemblyName;

		private string _condition;

		private string _taskName;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="UsingTaskBuildElement"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		public UsingTaskBuildElement(BuildFileDefinition context) : base(context)
		{
			_taskName = "undefined"; // it's a required attribute so we have to initialize to something
		}

		#endregion

		#region Properties

		/// <summary>
		/// Optional attribute
		/// The file path to the assembly. This attribute accepts both full and relative paths. Relative paths are relative to the current project directory. Using this attribute is equivalent to loading an assembly via the LoadFrom method in the .NET Framework.
		/// You cannot use this attribute if the AssemblyName attribute is used.
		/// </summary>
		[BuildElementProperty("AssemblyFile", false, BuildElementPropertyType.String)]
		[Description("Either the AssemblyName or the AssemblyFile attribute is required.\nThe file path to the assembly. This attribute accepts both full and relative paths. Relative paths are relative to the current project directory. Using this attribute is equivalent to loading an assembly via the LoadFrom method in the .NET Framework.\nYou cannot use this attribute if the AssemblyName attribute is used.")]
		[Category("MsBuild")]
		public string AssemblyFile {
			get {
				return _assemblyFile;
			}
			set {
				if (_assemblyFile != value) {
					_assemblyFile = value;
					OnPropertyChanged("AssemblyFile");
				}
			}
		}

		/// <summary>
		/// Optional attribute 
		/// The name of the assembly to load. The AssemblyName attribute accepts strong named assemblies although it is not required. Using this attribute is equivalent to loading an assembly via the Load method in the .NET Framework.
		/// You cannot use this attribute if the AssemblyFile attribute is used.
		/// </summary>
		[BuildElementProperty("AssemblyName", false, BuildElementPropertyType.String)]
		[Description("Either the AssemblyName or the AssemblyFile attribute is required.\nThe name of the assembly to load. The AssemblyName attribute accepts strong named assemblies although it is not required. Using this attribute is equivalent to loading an assembly via the Load method in the .NET Framework.\nYou cannot use this attribute if the AssemblyFile attribute is used.")]
		[Category("MsBuild")]
		public string AssemblyName {
			get {
				return _assemblyName;
			}
			set {
				if (_assemblyName != value) {
					_assemblyName = value;
					OnPropertyChanged("AssemblyName");
				}
			}
		}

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
		/// The name of the task to reference from an assembly. If ambiguities are possible, this attribute should always specify full namespaces. If there are ambiguities, MSBuild will choose an arbitrary match, which could produce unexpected results.
		/// </summary>
		[BuildElementProperty("TaskName", true, BuildElementPropertyType.String)]
		[Description("Required attribute.\nThe name of the task to reference from an assembly. If ambiguities are possible, this attribute should always specify full namespaces. If there are ambiguities, MSBuild will choose an arbitrary match, which could produce unexpected results.")]
		[Category("MsBuild")]
		public string TaskName {
			get {
				return _taskName;
			}
			set {
				if (_taskName != value) {
					_taskName = value;
					OnPropertyChanged("TaskName");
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
			UsingTaskBuildElement clone = base.Clone() as UsingTaskBuildElement;

			if (_assemblyFile != null) {
				clone._assemblyFile = _assemblyFile.Clone() as string;
			}

			if (_assemblyName != null) {
				clone._assemblyName = _assemblyName.Clone() as string;
			}

			if (_condition != null) {
				clone._condition = _condition.Clone() as string;
			}

			if (_taskName != null) {
				clone._taskName = _taskName.Clone() as string;
			}

			return clone;
		}
		
		#endregion

		#region ToString
		
		/// <summary>
		/// Returns a <see cref="string">String</see> that represents the current <see cref="Object">Object</see>.
		/// </summary>
		public override string ToString()
		{
			return String.Format(CultureInfo.CurrentCulture, "{0} ({1})", base.ToString(), this.TaskName);
		}
		
		#endregion

		#endregion
	}
}
