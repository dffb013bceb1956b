using System;
using System.IO;

namespace AntEater.Tests
{
	/// <summary>
	/// Writes the build files the tests read into a folder of their own.
	/// </summary>
	internal static class BuildFiles
	{
		public const string Namespace = "http://schemas.microsoft.com/developer/msbuild/2003";

		/// <summary>
		/// A build file with every kind of element, and an import of common.targets.
		/// </summary>
		public const string Main =
@"<Project DefaultTargets=""Build"" xmlns=""http://schemas.microsoft.com/developer/msbuild/2003"">
  <!-- settings -->
  <PropertyGroup Condition=""'$(Configuration)' == ''"">
    <Configuration>Debug</Configuration>
  </PropertyGroup>
  <ItemGroup>
    <Compile Include=""a.cs"" Exclude=""b.cs"">
      <Link>c.cs</Link>
    </Compile>
  </ItemGroup>
  <Choose>
    <When Condition=""true"">
      <PropertyGroup>
        <Chosen>yes</Chosen>
      </PropertyGroup>
    </When>
    <Otherwise>
      <ItemGroup />
    </Otherwise>
  </Choose>
  <UsingTask AssemblyName=""Tasks"" TaskName=""Zip"" />
  <Import Project=""common.targets"" />
  <Target Name=""Build"" DependsOnTargets=""Clean"" Condition=""true"">
    <Message Importance=""high"" Text=""Building $(Configuration)"" />
    <Exec ContinueOnError=""true"" Command=""echo"">
      <Output TaskParameter=""ExitCode"" PropertyName=""Code"" />
    </Exec>
    <Warning Text=""careful"" />
    <Error Condition=""false"" Text=""broken"" />
    <OnError ExecuteTargets=""Clean"" />
  </Target>
  <ProjectExtensions>
    <Note>kept</Note>
  </ProjectExtensions>
</Project>";

		/// <summary>
		/// The imported build file.
		/// </summary>
		public const string Common =
@"<Project xmlns=""http://schemas.microsoft.com/developer/msbuild/2003"">
  <Target Name=""Clean"">
    <Message Text=""Cleaning"" />
  </Target>
</Project>";

		/// <summary>
		/// Creates a new folder with main.build and common.targets.
		/// </summary>
		public static string CreateFolder()
		{
			string folder = Path.Combine(Path.GetTempPath(), "AntEater.Tests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			File.WriteAllText(Path.Combine(folder, "main.build"), Main);
			File.WriteAllText(Path.Combine(folder, "common.targets"), Common);
			return folder;
		}

		/// <summary>
		/// A build file as a stream.
		/// </summary>
		public static Stream ToStream(string text)
		{
			return new MemoryStream(System.Text.Encoding.UTF8.GetBytes(text));
		}
	}
}
