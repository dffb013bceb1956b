/*
 * Holds the General settings shown in Visual Studio's options dialog and copies them to the
 * runtime's Options when the user applies the page. The extension list is kept in a collection,
 * but the dialog grid edits it as one semicolon-separated string through
 * BuildFileExtensionsString, whose setter rebuilds the collection. The constructor sets the
 * defaults: the five build file extensions, the running CLR's directory as the build engine path,
 * Normal verbosity, and imported targets not shown.
 */
namespace AntEater.Integration.OptionPages
{
	#region System directives

	using System;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Drawing.Design;
	using System.Runtime.InteropServices;
	using System.Windows.Forms.Design;

	#endregion // System directives

	#region AntEater directives

	using AntEater.Runtime;
	using AntEater.ComponentModel;
	using AntEater.ComponentModel.Building;

	#endregion // AntEater directives

	#region Visual Studio directives

	using Microsoft.VisualStudio.Shell;
	using Microsoft.VisualStudio.Shell.Interop;

	#endregion // Visual Studio directives

	/// <summary>
	/// Option page for general basic options.
	/// </summary>
	[Guid( Guids.GeneralOptionPageId )]
	[CLSCompliant( false )]
	public class GeneralOptionPage : DialogPage
	{
		/// <summary>
		/// Used both to join and to split, so the two steps round-trip only for entries that are
		/// non-empty and contain no semicolon.
		/// </summary>
		private const string Delemiter = ";";

		private string _buildEnginePath;
		private BuildFileExtensionCollection _buildFileExtensions;
		private BuildingLoggerVerbosity _buildLoggingVerbosity;
		private bool _showImportedTargets;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public GeneralOptionPage()
		{
			// Must exist before the next statement, whose setter clears and fills this collection.
			_buildFileExtensions = new BuildFileExtensionCollection();
			// Going through the string setter splits the defaults the same way user input is
			// split, so five joined extensions yield five entries.
			this.BuildFileExtensionsString = Strings.BuildFileEditorBuildExtension
				+ Delemiter + Strings.BuildFileEditorTargetsExtension
				+ Delemiter + Strings.BuildFileEditorCSharpExtension
				+ Delemiter + Strings.BuildFileEditorVisualBasicExtension
				+ Delemiter + Strings.BuildFileEditorJSharpExtension
			;
			// GetRuntimeDirectory returns the install folder of the common language runtime this
			// process runs on.
			_buildEnginePath = RuntimeEnvironment.GetRuntimeDirectory();
			_buildLoggingVerbosity = BuildingLoggerVerbosity.Normal;
		}

		[DisplayName( Strings.BuildEnginePathName )]
		[Category( Strings.BuildFileSettingsCategory )]
		[Description( Strings.BuildEnginePathDescription )]
		[Editor( typeof( FolderNameEditor ), typeof( UITypeEditor ) )]
		public string BuildEnginePath
		{
			get { return _buildEnginePath; }
			set { _buildEnginePath = value; }
		}

		/// <summary>
		/// Hidden from the grid and from designer serialization, which leaves the string property
		/// as the form the user sees and edits.
		/// </summary>
		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public BuildFileExtensionCollection BuildFileExtensions
		{
			get { return _buildFileExtensions; }
		}

		[DisplayName( Strings.BuildFileExtensionsName )]
		[Category( Strings.BuildFileSettingsCategory )]
		[Description( Strings.BuildFileExtensionsDescription )]
		public string BuildFileExtensionsString
		{
			get
			{
				// Copies the entries into an array so they can be joined: entries .a and .b give
				// ".a;.b", and an empty collection gives an empty string.
				string[] extensions = new string[_buildFileExtensions.Count];
				_buildFileExtensions.CopyTo( extensions, 0 );
				return String.Join( Delemiter, extensions );
			}
			set
			{
				if( value == null )
				{
					throw new ArgumentNullException( "value" );
				}
				
				// Replaces rather than merges: earlier entries are dropped before the new ones are
				// added.
				_buildFileExtensions.Clear();
				// RemoveEmptyEntries drops gaps, so ".a;;.b;" yields two entries. Entries are not
				// trimmed, so " .a" keeps its leading space.
				string[] splited = value.Split( new string[]{ Delemiter }, StringSplitOptions.RemoveEmptyEntries );
				foreach( string extension in splited ) 
				{
					this._buildFileExtensions.Add( extension );
				}
			}
		}

		[DisplayName( Strings.BuildingVerbosityName )]
		[Category( Strings.BuildFileSettingsCategory )]
		[Description( Strings.BuildingVerbosityDescription )]
		public BuildingLoggerVerbosity BuildLoggingVerbosity
		{
			get { return _buildLoggingVerbosity; }
			set { _buildLoggingVerbosity = value; }
		}

		[DisplayName( Strings.ShowImportedTargetsName )]
		[Category( Strings.TargetExecutionSettingsCategory )]
		[Description( Strings.ShowImportedTargetsDescription )]
		public bool ShowImportedTargets
		{
			get { return _showImportedTargets; }
			set { _showImportedTargets = value; }
		}

		protected override void OnApply( DialogPage.PageApplyEventArgs e )
		{
			// Only an Apply writes the values to the runtime; other apply kinds leave the
			// runtime's options as they were.
			if( e.ApplyBehavior == DialogPage.ApplyKind.Apply )
			{
				// Reached through the static Instance, so these writes land in the same Options
				// object that other callers of the runtime read.
				AntEater.ComponentModel.Options options = AntEaterRuntime.Instance.Options;
				options.BuildEnginePath = this._buildEnginePath;
				options.ShowImportedTargets = this._showImportedTargets;
				options.BuildLoggingVerbosity = this._buildLoggingVerbosity;
				
				// Clearing first makes the runtime's list an exact copy of the page's list rather
				// than an extension of it.
				options.BuildFileExtensions.Clear();
				options.BuildFileExtensions.AddRange( this._buildFileExtensions );
			}
			// Called for every apply kind, including those that skipped the copy above.
			base.OnApply( e );
		}
	}
}
