/*
 * Registers an editor factory as an XML designer for one logical view by writing values under an
 * XmlDesigners registry key during package registration. The constructor fixes the factory GUID
 * and logical view, and optional properties set by the attribute syntax decide which extra values
 * Register writes. RegistryPath is built from the factory GUID, so Register and Unregister always
 * address the same key.
 */
namespace AntEater.Integration.Attributes
{
	#region System directives

	using System;
	using System.Globalization;
	using System.Runtime.InteropServices;

	#endregion // System directives

	#region Visual Studio directives

	using Microsoft.VisualStudio.Shell;

	#endregion // Visual Studio directives

	/// <summary>
	/// Registers an editor factory as XML designer for a logical view.
	/// </summary>
	[AttributeUsage( AttributeTargets.Class, AllowMultiple = true, Inherited = false )]
	[ComVisible( false )]
	public sealed class ProvideEditorXmlDesignerViewAttribute : RegistrationAttribute
	{
		/// <summary>
		/// Taken from factoryType.GUID, the GUID the runtime associates with the type; it names the
		/// registry key and fills the Editor value.
		/// </summary>
		private Guid _factory;
		private Type _factoryType;
		private Guid _logicalView;
		private string _name;
		private string _fileExtension;
		private string _xmlNamespace;
		private bool _matchBoth;

		/// <summary>
		/// Creates the attribute for the given editor factory and logical view.
		/// </summary>
		public ProvideEditorXmlDesignerViewAttribute( Type factoryType, string logicalViewGuid )
		{
			if( factoryType == null )
			{
				throw new ArgumentNullException( "factoryType" );
			}

			_factory = factoryType.GUID;
			_factoryType = factoryType;
			// new Guid throws on a null or malformed string, so a bad logicalViewGuid fails when
			// the attribute is constructed.
			_logicalView = new Guid( logicalViewGuid );
		}

		public Type FactoryType
		{
			get { return _factoryType; }
		}

		public string LogicalViewGuid
		{
			// The default Guid format is hyphenated with no braces, the same form Register writes
			// for LogicalView.
			get { return _logicalView.ToString(); }
		}

		public Guid LogicalView
		{
			get { return _logicalView; }
		}

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public string XmlNamespace
		{
			get { return _xmlNamespace; }
			set { _xmlNamespace = value; }
		}

		public string FileExtension
		{
			get { return _fileExtension; }
			set { _fileExtension = value; }
		}

		public bool MatchBoth
		{
			get { return _matchBoth; }
			set { _matchBoth = value; }
		}

		private string RegistryPath
		{
			get
			{
				// Format "B" puts braces around the GUID, giving a key such as XmlDesigners\{...},
				// while the values below use format "D" without braces.
				return String.Format( CultureInfo.InvariantCulture, "XmlDesigners\\{0}", _factory.ToString( "B" ) );
			}
		}

		public override void Register( RegistrationAttribute.RegistrationContext context )
		{
			if( context == null )
			{
				throw new ArgumentNullException( "context" );
			}

			using( RegistrationAttribute.Key designerKey = context.CreateKey( this.RegistryPath ) )
			{
				designerKey.SetValue( "Editor", _factory.ToString( "D" ) );
				designerKey.SetValue( "LogicalView", _logicalView.ToString( "D" ) );

				// A null name becomes empty so the default value is always written; this changes
				// the field, so Name reads "" after Register.
				if( _name == null )
				{
					_name = String.Empty;
				}
				// A null value name writes the key's default value.
				designerKey.SetValue( null, _name );

				// Namespace, Extension and Match are written only when set, so a MatchBoth of
				// false adds no value at all.
				if( _xmlNamespace != null )
				{
					designerKey.SetValue( "Namespace", _xmlNamespace );
				}
				if( _fileExtension != null )
				{
					designerKey.SetValue( "Extension", _fileExtension );
				}
				if( _matchBoth )
				{
					designerKey.SetValue( "Match", "both" );
				}
			}
		}

		public override void Unregister( RegistrationAttribute.RegistrationContext context )
		{
			if( context == null )
			{
				throw new ArgumentNullException( "context" );
			}

			// Removing the key at the same path drops every value Register wrote.
			context.RemoveKey( this.RegistryPath );
		}
	}
}
