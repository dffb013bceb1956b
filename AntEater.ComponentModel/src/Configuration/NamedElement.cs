/*
 * Base for configuration entries whose required name attribute also serves as their key.
 */
using System.Configuration;

namespace AntEater.ComponentModel.Configuration
{
    public abstract class NamedElement : ConfigurationElement
    {
        protected NamedElement()
        {
        }

        [ConfigurationProperty("name", IsRequired = true, IsKey = true)]
        public string Name
        {
            get
            {
                // Read-only here; the value comes from the name attribute when configuration
                // loads.
                return (string) this["name"];
            }
        }
    }
}
