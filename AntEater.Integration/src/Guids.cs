/*
 * Holds the identifier strings for the package, its commands, option pages, tool window, editor
 * factory and output window, plus several project-type and designer ids. The string constants can
 * be used as attribute arguments, as the tool window's Guid attribute does. The static readonly
 * fields turn three of them into Guid values for code that needs System.Guid.
 */
using System;

namespace AntEater.Integration
{
	internal static class Guids
	{
		public const string PackageId = "75d2270f-9444-44d0-8d36-5a15be25dc05";
		public const string PackageCommandsId = "7165153b-331c-4569-bb68-5438aefba78d";

		public const string GeneralOptionPageId = "e6717d0b-111e-4a5b-9834-076ca319ed59";
		public const string ExternalBuildPropertiesOptionPageId = "f73d51c2-6c80-48dd-b9c2-75c3a6ee1e19";

		public const string TargetExecutionToolWindowId = "3e253e32-3015-4b97-8962-e4f86d790823";

		public const string BuildFileEditorFactoryId = "93fa4dc3-61ec-47af-b0ba-50cad3caf049";

		public const string OutputWindowId = "31cfac59-eefc-4a61-ac01-5783c34b9db9";

		public const string ProjectCSharpId = "FAE04EC0-301F-11D3-BF4B-00C04F79EFBC";
		public const string ProjectVisualBasicId = "F184B08F-C81C-45F6-A57F-5ABD9991F28F";
		public const string ProjectJSharpId = "E6FDF86B-F3D1-11D4-8576-0002A516ECE8";
		public const string ProjectMiscellaneousFilesId = "A2FE74E1-B743-11d0-AE1A-00A0C90FFFC3";
		public const string ProjectSolutionFolderId = "2150E333-8FDC-42a3-9474-1A3956D46DE8";

		public const string XmlDesignerId = "FA3CD31E-987B-443A-9B81-186104E8DAC1";

		/// <summary>
		/// These are parsed once, when the type is initialized; a malformed string would throw
		/// there on first use of the class.
		/// </summary>
		public static readonly Guid PackageCommandsIdGuid = new Guid(PackageCommandsId);
		public static readonly Guid BuildFileEditorFactoryIdGuid = new Guid(BuildFileEditorFactoryId);
		public static readonly Guid OutputWindowIdGuid = new Guid(OutputWindowId);
	}
}
