/*
 * Tests validation done by the build elements themselves. An element with a required property left
 * empty is invalid until that property is set. A container that holds an invalid child is itself
 * invalid, but its own errors are reported only when Validate is passed true, with the child as
 * the error's target.
 */
using System.Linq;
using AntEater.ComponentModel;
using AntEater.ComponentModel.BuildElements;
using Xunit;

namespace AntEater.Tests
{
	/// <summary>
	/// Validation by the elements themselves: required properties and children.
	/// </summary>
	public class ValidationTests
	{
		[Fact]
		public void RequiredPropertyLeftEmptyIsInvalid()
		{
			BuildFileDefinition definition = new BuildFileDefinition("/work/a.build");
			OnErrorBuildElement onError = new OnErrorBuildElement(definition);
			ImportBuildElement import = new ImportBuildElement(definition);
			import.Condition = "true";

			Assert.False(onError.IsValid);
			Assert.Equal("ExecuteTargets attribute is missing!", onError.Validate(false).Single().Message);
			Assert.False(import.IsValid);

			onError.ExecuteTargets.Add("Clean");
			import.Project = "common.targets";

			Assert.True(onError.IsValid);
			Assert.True(import.IsValid);
			Assert.Empty(onError.Validate(true));
		}

		[Fact]
		public void ContainerIsValidOnlyWhenItsChildrenAre()
		{
			BuildFileDefinition definition = new BuildFileDefinition("/work/a.build");
			TargetBuildElement target = new TargetBuildElement(definition);
			MessageBuildElement message = new MessageBuildElement(definition);
			target.ChildElements.Add(message);

			Assert.False(target.IsValid);
			// The target has no errors of its own, so without descending into children Validate
			// returns nothing even though IsValid is false.
			Assert.Empty(target.Validate(false));
			Assert.Same(message, target.Validate(true).Single().Target);

			message.Text = "Hello";

			Assert.True(target.IsValid);
			Assert.True(definition.RootBuildElement.IsValid);
		}
	}
}
