/*
 * Holds a diagnostic message: its text, a severity type, a category and an optional build element
 * it relates to. All values are set once through the constructors and have no setters. Every
 * shorter constructor chains to the four-argument one. The protected helpers raise PropertyChanged
 * and then the coarser Changed event.
 */
using System;
using System.ComponentModel;
using AntEater.ComponentModel.BuildElements;

namespace AntEater.ComponentModel
{
    [Serializable]
    public class Message : INotifyPropertyChanged
    {
        private IBuildElement _buildElement;
        private MessageCategory _category;
        private string _text;
        private MessageType _type;

        /// <summary>
        /// Defaults to the Info type, the Miscellaneous category and no build element.
        /// </summary>
        public Message(string text) : this(text, MessageType.Info, MessageCategory.Miscellaneous, null) {}

        public Message(string text, MessageType type) : this(text, type, MessageCategory.Miscellaneous, null) {}

        public Message(string text, MessageCategory category) : this(text, MessageType.Info, category, null) {}

        public Message(string text, MessageType type, MessageCategory category) : this(
            text
            , type
            , category
            , null)
        {}

        /// <summary>
        /// Stores the arguments as given, with no checks, so null text or a null element is kept as
        /// is.
        /// </summary>
        public Message(string text, MessageType type, MessageCategory category, IBuildElement buildElement)
        {
            _text = text;
            _type = type;
            _category = category;
            _buildElement = buildElement;
        }

        /// <summary>
        /// Null when the message was built by a constructor that takes no element.
        /// </summary>
        public IBuildElement BuildElement
        {
            get
            {
                return _buildElement;
            }
        }

        public string Text
        {
            get
            {
                return _text;
            }
        }

        public MessageType Type
        {
            get
            {
                return _type;
            }
        }

        public MessageCategory Category
        {
            get
            {
                return _category;
            }
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Fired after every PropertyChanged raise, for listeners that only need to know that
        /// something changed.
        /// </summary>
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

        /// <summary>
        /// Changed fires even when PropertyChanged has no subscribers.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
            OnChanged();
        }

        /// <summary>
        /// Joins the category's string form and the text with no separator; for example, a category
        /// that prints as Warning with the text Done gives WarningDone.
        /// </summary>
        public override string ToString()
        {
            string str = string.Empty;

            str += _category.ToString();

            if (!String.IsNullOrEmpty(_text))
            {
                str += _text;
            }

            // Falls back to the type name only when both parts produce empty strings.
            if (string.IsNullOrEmpty(str))
            {
                str = base.ToString();
            }

            return str;
        }
    }
}
