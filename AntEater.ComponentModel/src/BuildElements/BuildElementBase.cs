/*
 * Supplies the shared behaviour of build elements in an editable tree: a parent link, the root
 * found by walking those links, an import flag, change notification, cloning and a display name.
 * Each element is bound at construction to the BuildFileDefinition it came from. IsImported
 * compares that definition's path with the path of the tree's root. Clone and ToString work from
 * the runtime type, so they reflect the derived element rather than this base.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

using AntEater.ComponentModel.Validation;

#endregion

namespace AntEater.ComponentModel.BuildElements
{
   /// <summary>
   /// Build Element base class responsible for tree property management
   /// </summary>
   [Serializable]
   [BuildElement("BaseBuildElement")]
   public abstract class BuildElementBase : IBuildElement, IValidatable, INotifyPropertyChanged, ICloneable
   {
		#region Fields

      /// <summary>
      /// Null for a detached element or one at the top of its tree; Root stops walking at a null
      /// parent.
      /// </summary>
      IBuildElement _parent = null;
      BuildFileDefinition _context;
      
      #endregion

		#region Events
      
      /// <summary>
      /// Occurs when property changes
      /// </summary>
      public event PropertyChangedEventHandler PropertyChanged;
		
		#endregion

		#region Constructors

      /// <summary>
      /// Instantiates a new instance of BuildElementBase with the specified context
      /// </summary>
      /// <param name="context">The context to assign to this instance of BuildElementBase</param>
      protected BuildElementBase(BuildFileDefinition context)
      {
         if (context == null)
            throw new ArgumentNullException("context");

         // Context is never null after this point, which IsImported and Clone rely on when they
         // dereference it.
         _context = context;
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

      /// <summary>
      /// Validates the element: each required build element property left empty is a fault, and
      /// when recursive, so is each fault of the child elements.
      /// </summary>
      /// <param name="recursive">Whether the child elements are validated too</param>
      /// <returns>A collection of <see cref="ValidationResult"/></returns>
      protected ReadOnlyCollection<ValidationResult> ValidateBuildElement(bool recursive)
      {
         List<ValidationResult> results = new List<ValidationResult>();
         foreach (PropertyInfo property in GetType().GetProperties())
         {
            BuildElementPropertyAttribute attribute = (BuildElementPropertyAttribute)Attribute.GetCustomAttribute(property, typeof(BuildElementPropertyAttribute), true);
            if (attribute != null && attribute.IsRequired && String.IsNullOrEmpty(Convert.ToString(property.GetValue(this, null), CultureInfo.InvariantCulture)))
               results.Add(new ValidationResult(this, null, String.Format(CultureInfo.CurrentCulture, "{0} attribute is missing!", attribute.Name)));
         }

         IContainerBuildElement container = this as IContainerBuildElement;
         if (recursive && container != null)
         {
            foreach (IBuildElement element in container.ChildElements)
               results.AddRange(element.Validate(true));
         }
         return new ReadOnlyCollection<ValidationResult>(results);
      }
		
		#endregion

      #endregion

      #region Properties

      /// <summary>
      /// Gets or sets the parent of this instance
      /// </summary>
      [Browsable(false)]
      public IBuildElement Parent
      {
         get { return _parent; }
         set { _parent = value; }
      }

      /// <summary>
      /// Gets the root element of this instance
      /// </summary>
      [Browsable(false)]
      public IRootBuildElement Root
      {
         get 
         { 
            // If our property is null, get the parent
            IBuildElement obj = this;
            // If this element is itself a root, the loop is skipped and the element returns
            // itself.
            IRootBuildElement root = obj as IRootBuildElement;

            // Loop until we get to the root of tree
            while (obj.Parent != null && root == null)
            {
               obj = obj.Parent;
               root = obj as IRootBuildElement;
            }

            return root; 
         }
      }

      /// <summary>
      /// States whether the element is imported
      /// </summary>
      [Browsable(false)]
      public bool IsImported
      {
         // True when the element has no root, or when the file it came from differs from the
         // root's file. For example, context path B under a root whose path is A yields true,
         // while A under A yields false.
         get { return Root == null || Root.BuildFilePath != Context.BuildFilePath; }
      }

      /// <summary>
      /// Gets the build context this element belongs to
      /// </summary>
      [Browsable(false)]
      public BuildFileDefinition Context
      {
         get { return _context; }
      }

      #endregion

      #region IValidatable Members
      
      /// <summary>
      /// Gets whether the element has been validated
      /// </summary>
      [Browsable(false)]
      public abstract bool IsValid { get; }

		/// <summary>
		/// When implemented in a derrived class, validate this element
		/// </summary>
		/// <param name="recursive">Whether the element and all its sub-elements should be validated</param>
      /// <returns>A collection of <see cref="ValidationResult"/></returns>
      public abstract ReadOnlyCollection<ValidationResult> Validate(bool recursive);
      
      #endregion

      #region ICloneable Members
      
      /// <summary>
      /// Creates a copy of the current <see cref="BuildElementBase"/>
      /// </summary>
      /// <returns>The copy of the current <see cref="BuildElementBase"/></returns>
      public virtual object Clone()
      {
         // Asks the element's own context to create a fresh element of the same runtime type. This
         // base copies no field values, so the result holds only what CreateNewBuildElement sets
         // up.
         return Context.CreateNewBuildElement(GetType());
      }

      #endregion

      #region Object Overrides

		/// <summary>
		/// The name of this element.
		/// </summary>
		public override string ToString()
		{     
         // Reads the BuildElementAttribute from the runtime type, so a derived element shows its
         // own attribute's name.
         return Utilities.GetTypeAttributeFromObject<BuildElementAttribute>(this).Name;
      }

      #endregion
   }
}
