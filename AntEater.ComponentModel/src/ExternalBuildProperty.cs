/*
 * Holds an editable name/value pair. Each setter stores a new value only when it differs from the
 * current one, then raises PropertyChanged with the property's name, followed by Changed.
 * Constructors write the fields directly, so building an instance raises no events. Parts that are
 * left out default to empty strings.
 */
using System;
using System.ComponentModel;

namespace AntEater.ComponentModel
{
    [Serializable]
    public class ExternalBuildProperty : INotifyPropertyChanged
    {
        private string _name;
        private string _value;

        /// <summary>
        /// Uses empty strings rather than null, so the comparisons and ToString start from a
        /// defined value.
        /// </summary>
        public ExternalBuildProperty() : this(string.Empty, string.Empty) { }

        public ExternalBuildProperty(string name) : this(name, string.Empty) { }

        public ExternalBuildProperty(string name, string value)
        {
            _name = name;
            _value = value;
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                // String != compares content, so assigning an equal string raises nothing;
                // changing null to empty still counts as a change.
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        public string Value
        {
            get
            {
                return _value;
            }
            set
            {
                if (_value != value)
                {
                    _value = value;
                    OnPropertyChanged("Value");
                }
            }
        }

        #region INotifyPropertyChanged Members

        public event EventHandler<EventArgs> Changed;
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        protected void OnChanged()
        {
            if (Changed != null)
            {
                Changed(this, new EventArgs());
            }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
            // Runs after PropertyChanged, so Changed listeners see the new value already stored.
            OnChanged();
        }

        /// <summary>
        /// For example, Config and Debug give "Config = Debug"; Config with an empty value gives
        /// "Config = "; an empty name with Debug gives "Debug"; when both are empty, it returns the
        /// type name.
        /// </summary>
        public override string ToString()
        {
            string str = string.Empty;

            if (!string.IsNullOrEmpty(_name))
            {
                str += _name + " = ";
            }

            if (!string.IsNullOrEmpty(_value))
            {
                str += _value;
            }

            if (string.IsNullOrEmpty(str))
            {
                str = base.ToString();
            }

            return str;
        }
    }
}
