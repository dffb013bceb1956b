/*
 * Keeps a project's build files and external build properties together and turns any change in
 * either collection into one Changed event on the project. The constructor subscribes to both
 * collections, so listeners attach to the project rather than to each collection.
 * OnPropertyChanged raises PropertyChanged and then Changed, so Changed also covers property
 * changes. Open and Close only flip the IsOpen flag, and Close also empties both collections.
 */
#region Using Directives

using System;
using System.ComponentModel;

#endregion

namespace AntEater.ComponentModel
{
	/// <summary>
	/// Represent a project
	/// </summary>
	[Serializable]
	public class Project : INotifyPropertyChanged
	{
		#region Events
		
		/// <summary>
		/// Raised when a project is changed
		/// </summary>
		public event EventHandler<System.EventArgs> Changed;

		/// <summary>
		/// Fires when a property is changed.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		
		#endregion
		
		#region Constructors

		/// <summary>
		/// Create a new ant project
		/// </summary>
		public Project()
		{
			// Listen in on the collection events
			this._buildFiles = new BuildFileCollection();
			// Subscribed once here for the project's lifetime. BuildFiles has no setter and the
			// collection is never replaced, so this handler stays attached.
			this._buildFiles.Changed += new EventHandler<EventArgs>(BuildFilesChanged);
			
			this._externalBuildProperties = new ExternalBuildPropertyCollection();
			this._externalBuildProperties.Changed += new EventHandler<EventArgs>(ExternalBuildPropertiesChanged);
		}
		
		#endregion

		#region Fields

		BuildFileCollection _buildFiles;
		ExternalBuildPropertyCollection _externalBuildProperties;
      /// <summary>
      /// False until Open is called, and set back to false by Close; no other code changes it.
      /// </summary>
      bool _isOpen;
		
		#endregion
		
		#region Events
		
		#region Protected Methods

		/// <summary>
		/// Invokes the Changed event
		/// </summary>
		protected void OnChanged()
		{
			if (this.Changed != null)
				this.Changed(this, new System.EventArgs());
		}
		
		/// <summary>
		/// Invokes the PropertyChanged event
		/// </summary>
		protected void OnPropertyChanged(string propertyName)
		{
			if (this.PropertyChanged != null)
            this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

			// Raised after PropertyChanged, so a listener on both events sees the specific
			// property first and the general change second.
			this.OnChanged();
		}

		#endregion

		#region Private Methods
      
      /// <summary>
      /// Raises the Changed event when the build files change.
      /// </summary>
		void BuildFilesChanged(object sender, System.EventArgs e)
		{
			OnChanged();
		}

      /// <summary>
      /// Raises the Changed event when the external build properties change.
      /// </summary>
		void ExternalBuildPropertiesChanged(object sender, System.EventArgs e)
		{
			OnChanged();
		}
		
		#endregion
		
		#endregion
		
		#region Public Methods
		
		/// <summary>
		/// Mark the project as open
		/// </summary>
		public void Open()
		{
			this._isOpen = true;
		}
		
		/// <summary>
		/// Close the project
		/// </summary>
		public void Close()
		{
			// Close everything in the project
			this._buildFiles.Clear();
			// Both collections are cleared in place rather than replaced. Callers holding
			// BuildFiles or ExternalBuildProperties keep valid references, and the subscriptions
			// made in the constructor stay attached.
			this._externalBuildProperties.Clear();
			this._isOpen = false;
		}

		#endregion
		
		#region Properties

		/// <summary>
		/// The ant build files associated with this project
		/// </summary>
		public BuildFileCollection BuildFiles
		{
			get { return _buildFiles; }
		}

		/// <summary>
		/// The external build properties associated with this project
		/// </summary>
		public ExternalBuildPropertyCollection ExternalBuildProperties
		{
			get { return _externalBuildProperties; }
		}

		/// <summary>
		/// Determines whether the current project is open
		/// </summary>
		public bool IsOpen
		{
			get { return _isOpen; }
		}

		#endregion
	}
}
