/*
 * Fixed text for the extension: the name and description shown in Visual Studio, registry and
 * settings names, option page labels and descriptions, and the build file editor's extensions,
 * caption and XML namespace. Several values repeat on purpose under different names, such as
 * "AntEater" for ApplicationName, SettingsSection and OutputWindowName, so each use can change on
 * its own.
 */
namespace AntEater.Integration
{
	internal static class Strings
	{
		/* AntEater 1.0 */
		public const string ApplicationName = "AntEater";
		public const string ApplicationDescription = "Visual Studio Extension for visual build file editing and build file target execution.";
		
		public const string CompanyName = "Home";
		
		public const string MinimumEdition = "Standard";
		public const string VersionNumber = "1.0";
		public const string RegistryRoot = @"Software\Microsoft\VisualStudio\8.0";

		/// <summary>
		/// Section and key names used when storing settings; the section text equals
		/// ApplicationName but is a separate constant.
		/// </summary>
		public const string SettingsSection = "AntEater";
		public const string SettingsBuildFileKey = "BuildFile";
		public const string SettingsExternalBuildPropertyKey = "ExternalBuildProperty";
		
		public const string GeneralOptionName = "General";
		
		public const string BuildFileSettingsCategory = "General Build File Settings";
		public const string BuildEnginePathName = "Build Engine Path";
		public const string BuildEnginePathDescription = "Absolute path to the MSBuild build engine (MSBuild.exe).";
		
		public const string BuildFileExtensionsName = "Build File Extensions";
		public const string BuildFileExtensionsDescription = "Extensions of file names, which should be regognized as a build file. Enter multiple extensions seperated by semicolons.";
		/// <summary>
		/// A semicolon-separated list, the format BuildFileExtensionsDescription asks users for; it
		/// holds the same five dotted extensions declared one by one further down.
		/// </summary>
		public const string BuildFileExtensionsDefault = ".build;.targets;.csproj;.vbproj;.jsproj";
		
		public const string BuildingVerbosityName = "Build Logging Verbosity";
		public const string BuildingVerbosityDescription = "Logging verbosity of the build process.";
		
		public const string TargetExecutionSettingsCategory = "Target Execution Window Settings";
		public const string ShowImportedTargetsName = "Show imported Target";
		public const string ShowImportedTargetsDescription = "Controls whatever the targets of imported build files should be displayed in the Target Execution Window.";

		public const string ExternalBuildPropertiesOptionName = "External Build Properties";
		public const string ExternalBuildPropertiesCategory = "External Build Properties";
		public const string ExternalBuildPropertiesName = "External Build Properties";
		public const string ExternalBuildPropertiesDescription = "Define external build properties. This properties are globaly available.";

		public const string TargetExecutionWindowName = "Target Execution Window";
		
		public const string BuildFileEditorName = "Build File Editor";
		/// <summary>
		/// Each extension is kept twice, with and without the dot, for example ".build" and
		/// "build", so neither form has to be derived at run time.
		/// </summary>
		public const string BuildFileEditorBuildExtension = ".build";
		public const string BuildFileEditorBuildExtensionWithoutDot = "build";
		public const string BuildFileEditorTargetsExtension = ".targets";
		public const string BuildFileEditorTargetsExtensionWithoutDot = "targets";
		public const string BuildFileEditorCSharpExtension = ".csproj";
		public const string BuildFileEditorCSharpExtensionWithoutDot = "csproj";
		public const string BuildFileEditorVisualBasicExtension = ".vbproj";
		public const string BuildFileEditorVisualBasicExtensionWithoutDot = "vbproj";
		public const string BuildFileEditorJSharpExtension = ".jsproj";
		public const string BuildFileEditorJSharpExtensionWithoutDot = "jsproj";
		public const string BuildFileEditorTemplateDirectory = "Templates";

		/// <summary>
		/// The leading space lets the caption be appended straight to a file name, giving
		/// "file.build [Design]".
		/// </summary>
		public const string BuildFileEditorCaption = " [Design]";
		/// <summary>
		/// The namespace of MSBuild project files, so the editor can be matched to XML documents
		/// whose root uses it.
		/// </summary>
		public const string BuildFileEditorXmlNamespace = "http://schemas.microsoft.com/developer/msbuild/2003";

        public const string OutputWindowName = "AntEater";
	}
}
