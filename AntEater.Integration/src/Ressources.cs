/*
 * Numeric IDs for the package's resources, grouped by hundreds: string IDs from 100, the editor
 * name at 130, an icon at 200 and bitmaps from 300. Package, ApplicationIcon and ApplicationBitmap
 * are declared as short or uint while the other IDs are int, so the declared types differ across
 * the groups.
 */
namespace AntEater.Integration
{
	internal static class Ressources
	{
		// AntEater 1.0: Register ID

		public const short Package = 1000;
		public const short PackageLoadKey = 100;
		public const short ApplicationName = 101;
		public const short GeneralOptionName = 110;
		public const short GeneralOptionDescription = 111;
		public const short ExternalBuildPropertiesOptionName = 112;
		public const short ExternalBuildPropertiesOptionDescription = 113;

		public const int BuildFileEditorName = 130;

		// AntEater 1.0: Icon ID

		public const uint ApplicationIcon = 200;

		// AntEater 1.0: Bitmap ID

		public const uint ApplicationBitmap = 300;
		public const int BuildFileBitmap = 301;
		public const int ExternalBuildPropertiesBitmap = 302;
		public const int RefreshBitmap = 303;

		/// <summary>
		/// Bitmap IDs fall into two runs, 301 to 303 and 320 to 325; a new bitmap needs an ID clear
		/// of both.
		/// </summary>
		public const int TargetExecutionBitmap = 320;
		public const int BuildFileExecuteBitmap = 321;
		public const int BuildFileAddBitmap = 322;
		public const int BuildFileRemoveBitmap = 323;
		public const int BuildFileCodeViewBitmap = 324;
		public const int BuildFileDesignerViewBitmap = 325;
	}
}
