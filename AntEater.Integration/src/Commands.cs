namespace AntEater.Integration
{
	internal static class Commands
	{
		// AntEater 1.0: Menu Guids

		// Tools main menu			= guidVSStd2K		ID_TOOLS			4096
		// Command group			= guidAntEater		ID_AntEaterMenuGroup	4096
		public const int ToolMenu = 0x1000;

		// Main toolbar				= guidVSStd2K		ID_Standard			8192
		public const int Toolbar = 0x2000;

		// Tool window (Target Execution Toolbar)		ID_TETOOLBAR: 0x3000	12288
		public const int TargetExecutionToolbar = 0x3000;

		public const int VSToolMenuGroup = 1;
		// Command group			= guidAntEater		ID_AntEaterMenuGroup	4096 + 1
		public const int MainToolMenuGroup = ToolMenu + VSToolMenuGroup;

		// Command group			= guidAntEater		ID_AntEaterToolbarGroup	8192 + 1
		public const int ToolbarGroup = Toolbar + VSToolMenuGroup;
		
		// Command group			= guidAntEater		ID_ExecuteTargetExecutionToolbarGroup	12288 + 1
		public const int ExecuteTargetExecutionToolbarGroup = TargetExecutionToolbar + VSToolMenuGroup;
		// Command group			= guidAntEater		ID_BuildFileTargetExecutionToolbarGroup 12288 + 257
		public const int BuildFileTargetExecutionToolbarGroup = TargetExecutionToolbar + 0x100 + VSToolMenuGroup;
		// Command group			= guidAntEater		ID_ExternalBuildPropertiesTargetExecutionToolbarGroup 12288 + 513
		public const int ExternalBuildPropertiesTargetExecutionToolbarGroup = TargetExecutionToolbar + 0x200 + VSToolMenuGroup;
		// Command group			= guidAntEater		ID_ViewTargetExecutionToolbarGroup	12288 + 769
		public const int ViewTargetExecutionToolbarGroup = TargetExecutionToolbar + 0x300 + VSToolMenuGroup;



		// AntEater 1.0: Command Range

		public const int ShowTargetExecutionWindowCommand = Toolbar + 2;
		
		public const int ExecuteBuildFileCommand = TargetExecutionToolbar + 2;
		public const int AddBuildFileCommand = TargetExecutionToolbar + 0x100 + 1 + VSToolMenuGroup;
		public const int RemoveBuildFileCommand = TargetExecutionToolbar + 0x100 + 2 + VSToolMenuGroup;
		public const int RefreshCommand = TargetExecutionToolbar + 0x100 + 3 + VSToolMenuGroup;

		public const int EditExternalBuildPropertiesCommand = TargetExecutionToolbar + 0x200 + 1 + VSToolMenuGroup;
		
		public const int DesignerViewBuildFileCommand = TargetExecutionToolbar + 0x300 + 1 + VSToolMenuGroup;
		public const int CodeViewBuildFileCommand = TargetExecutionToolbar + 0x300 + 2 + VSToolMenuGroup;
	}
}
