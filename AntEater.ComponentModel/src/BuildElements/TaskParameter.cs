/*
 * A name and value pair for a task, with change notification on both. The setters raise
 * PropertyChanged only when the new string differs. Clone builds a separate parameter with the
 * same name and value, and ToString shows the pair for display. Either part may be null, which the
 * parameterless and one-argument constructors rely on.
 */
#region Using Directives

using System;
using System.ComponentModel;

#endregion

namespace AntEater.ComponentModel.BuildElements
{
	/// <summary>
	/// Parameter in build process
	/// </summary>
	[Serializable]
	public class TaskParameter : INotifyPropertyChanged, ICloneable
	{
		#region Events
		
		/// <summary>
		/// Occurs when property changes
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		
		#endregion
		
		#region Constructors

		/// <summary>
		/// Instantiates a new instance of TaskParameter
		/// </summary>
		public TaskParameter() : this(null, null) { }
      
		/// <summary>
		/// Instantiates a new instance of TaskParameter with the specified name
		/// </summary>
      /// <param name="name">The name assigned to the new TaskParameter</param>
		public TaskParameter(string name) : this(name, null) { }
      
		/// <summary>
		/// Instantiates a new instance of TaskParameter with the specified name and value.
		/// </summary>
		/// <param name="name">The name assigned to the new TaskParameter</param>
		/// <param name="value">The value assigned to the new TaskParameter</param>
		public TaskParameter(string name, string value)
		{
			// Fields are set directly, so construction raises no PropertyChanged.
			_name = name;
			_value = value;
		}

		#endregion
		
		#region Methods

		#region Protected Methods

		/// <summary>
		/// When implemented in derrived classes, raises the <see cref="PropertyChanged"/> event
		/// </summary>
		/// <param name="propertyName">The propertyname that was changed</param>
		protected void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
		
		#endregion

		#endregion
		
		#region Fields
      
      string _name;
      string _value;
      
      #endregion
      
      #region ICloneable Members
      
      /// <summary>
      /// Creates a copy of the current build parameter
      /// </summary>
      /// <returns>The copy of the current build parameter</returns>
      public object Clone()
      {
         // Both parts stay null when the source's are null, because calling Clone on a null string
         // would throw.
         string name = null;
         string value = null;

         // Clone if there is something there
         if (_name != null)
            name = _name.Clone() as string;

         if (_value != null)
            value = _value.Clone() as string;

         // The new parameter starts with no PropertyChanged subscribers, since handlers on this
         // instance are not carried over.
         return new TaskParameter(name, value);
      }
      
      #endregion

      #region Object Overrides

      /// <summary>
      /// States the parameter in a name=value format
      /// </summary>
      public override string ToString()
      {
         // Null parts concatenate as empty text, so a parameter named "out" with a null value
         // gives "out = ".
         return this.Name + " = " + this.Value;
      }

      #endregion

      #region Properties
		
		/// <summary>
		/// The name of this element.
		/// </summary>
		public string Name
		{
			get { return _name; }
			set
			{
				// String inequality compares contents, so assigning an equal string raises no
				// event.
				if (_name != value)
				{
					_name = value;
					OnPropertyChanged("Name");
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of this parameter.
		/// </summary>
		public string Value
		{
			get { return _value; }
			set
			{
				if (_value != value)
				{
					// Stored before the event is raised, so handlers that read Value see the new
					// string.
					_value = value;
					OnPropertyChanged("Value");
				}
			}
		}

		#endregion
	}
}
