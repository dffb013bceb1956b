/*
 * The element tree of one build file. Every element of the tree is made by CreateNewBuildElement,
 * which binds it to this definition and listens to its property changes, so that a change anywhere
 * in the tree, imported parts included, raises Changed once.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

using AntEater.ComponentModel.BuildElements;

#endregion

namespace AntEater.ComponentModel
{
	/// <summary>
	/// The definition of a build file: its path and its tree of build elements.
	/// </summary>
	[Serializable]
	public class BuildFileDefinition
	{
		#region Events

		/// <summary>
		/// Occurs when a property of any element of the tree changes.
		/// </summary>
		[field: NonSerialized]
		public event EventHandler<EventArgs> Changed;

		#endregion

		#region Fields

		string _buildFilePath;
		RootBuildElement _rootBuildElement;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="BuildFileDefinition"/> class with an empty tree.
		/// </summary>
		/// <param name="buildFilePath">The path of the build file.</param>
		public BuildFileDefinition(string buildFilePath)
		{
			_buildFilePath = buildFilePath;
			_rootBuildElement = (RootBuildElement)CreateNewBuildElement(typeof(RootBuildElement));
			_rootBuildElement.BuildFilePath = buildFilePath;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the path of the build file.
		/// </summary>
		public string BuildFilePath
		{
			get { return _buildFilePath; }
		}

		/// <summary>
		/// Gets the root of the element tree.
		/// </summary>
		public IRootBuildElement RootBuildElement
		{
			get { return _rootBuildElement; }
		}

		/// <summary>
		/// Gets every target of the tree, those of imported build files included.
		/// </summary>
		public ReadOnlyCollection<TargetBuildElement> Targets
		{
			get
			{
				List<TargetBuildElement> targets = new List<TargetBuildElement>();
				CollectTargets(_rootBuildElement, targets);
				return new ReadOnlyCollection<TargetBuildElement>(targets);
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Creates a build element of the given type that belongs to this definition.
		/// </summary>
		/// <param name="buildElementType">A build element type with a constructor that takes a <see cref="BuildFileDefinition"/>.</param>
		/// <returns>The new build element.</returns>
		public IBuildElement CreateNewBuildElement(Type buildElementType)
		{
			BuildElementBase buildElement = (BuildElementBase)Activator.CreateInstance(buildElementType, this);
			buildElement.PropertyChanged += BuildElementPropertyChanged;
			return buildElement;
		}

		#endregion

		#region Protected Methods

		/// <summary>
		/// Raises the <see cref="Changed"/> event.
		/// </summary>
		protected void OnChanged()
		{
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}

		#endregion

		#region Private Methods

		static void CollectTargets(IContainerBuildElement container, List<TargetBuildElement> targets)
		{
			foreach (IBuildElement buildElement in container.ChildElements)
			{
				TargetBuildElement target = buildElement as TargetBuildElement;
				ImportBuildElement import = buildElement as ImportBuildElement;
				IContainerBuildElement childContainer = buildElement as IContainerBuildElement;

				if (target != null)
					targets.Add(target);
				else if (import != null)
					CollectTargets(import.ImportedRootBuildElement, targets);
				else if (childContainer != null)
					CollectTargets(childContainer, targets);
			}
		}

		void BuildElementPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			OnChanged();
		}

		#endregion
	}
}
