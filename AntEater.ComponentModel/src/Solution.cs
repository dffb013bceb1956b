/*
 * Holds one project and one build file collection, both created in the constructor and never
 * replaced, and relays a Changed notification from either of them as its own Changed event. Open
 * opens only the project and then marks the solution open. Close closes the project, empties the
 * build file collection and marks the solution closed. OnPropertyChanged raises PropertyChanged
 * and then Changed, so listeners on Changed also hear property changes.
 */
using System;
using System.ComponentModel;

namespace AntEater.ComponentModel
{
    /// <summary>
    /// Represents an AntEater build solution, comprised of build files and a project file used to
    /// collect the set of build files and related resources.
    /// </summary>
    [Serializable]
    public class Solution : INotifyPropertyChanged
    {
        /// <summary>
        /// Occurs when the solution is changed, or when any of the build files or project change.
        /// </summary>
        public event EventHandler<EventArgs> Changed;

        /// <summary>
        /// Occurs when a property is changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="Solution"/> class.
        /// </summary>
        public Solution()
        {
            // Handlers are attached once here, and because the fields are never reassigned they
            // stay attached for the life of the solution.
            _project = new Project();
            _project.Changed += ProjectChanged;

            _buildFiles = new BuildFileCollection();
            _buildFiles.Changed += BuildFilesChanged;
        }

        #region Properties

        /// <summary>
        /// Gets the <see cref="Project"/> for the solution.
        /// </summary>
        /// <value>The project.</value>
        public Project Project { get { return _project; } }
        private Project _project;

        /// <summary>
        /// Gets the <see cref="BuildFiles"/> collection
        /// </summary>
        /// <value>The build files.</value>
        public BuildFileCollection BuildFiles { get { return _buildFiles; } }
        private BuildFileCollection _buildFiles;

        /// <summary>
        /// Gets a value indicating whether the solution is open.
        /// </summary>
        /// <value><c>true</c> if open; otherwise, <c>false</c>.</value>
        public bool IsOpen { get { return _isOpen; } }
        private bool _isOpen;

        #endregion

        /// <summary>
        /// Opens the solution.
        /// </summary>
        public void Open()
        {
            _project.Open();
            // The flag is set after the project opens, so if Project.Open throws, IsOpen stays
            // false.
            _isOpen = true;
        }

        /// <summary>
        /// Closes the solution.
        /// </summary>
        public void Close()
        {
            _project.Close();
            // Open does not reload build files, so after Close the collection stays empty until
            // files are added again.
            _buildFiles.Clear();
            _isOpen = false;
        }

        private void ProjectChanged(object sender, EventArgs e)
        {
            OnChanged();
        }

        private void BuildFilesChanged(object sender, EventArgs e)
        {
            OnChanged();
        }

        protected void OnChanged()
        {
            if (Changed != null)
                Changed(this, new EventArgs());
        }

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            // Changed is raised after PropertyChanged, so each property change also counts as a
            // change to the solution.
            OnChanged();
        }
    }
}
