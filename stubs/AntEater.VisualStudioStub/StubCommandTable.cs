/*
 * Part of the stand-in for Visual Studio: it plays the host's part so that AntEater's integration
 * runs without Visual Studio. It holds no AntEater logic.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace AntEater.VisualStudioStub
{
	/// <summary>
	/// Reads a package's command table (.vsct) and lays out a tool bar from it, as Visual Studio does from the compiled table.
	/// </summary>
	public class StubCommandTable
	{
		private static readonly XNamespace CommandTable = "http://schemas.microsoft.com/VisualStudio/2005-10-18/CommandTable";

		private XDocument _table;

		/// <summary>
		/// Reads a command table.
		/// </summary>
		/// <param name="path">The path of the .vsct file.</param>
		public StubCommandTable(string path)
		{
			_table = XDocument.Load(path);
		}

		/// <summary>
		/// Gets the buttons of a tool bar: those of the groups placed on it, groups and buttons in their priority order.
		/// </summary>
		/// <param name="toolbar">The tool bar.</param>
		/// <returns>The id and the text of each button.</returns>
		public IList<KeyValuePair<int, string>> GetToolbarButtons(CommandID toolbar)
		{
			List<KeyValuePair<int, string>> buttons = new List<KeyValuePair<int, string>>();
			foreach (XElement group in GetChildren("Group", toolbar))
			{
				foreach (XElement button in GetChildren("Button", GetCommandId(group)))
				{
					string text = button.Element(CommandTable + "Strings").Element(CommandTable + "ButtonText").Value;
					buttons.Add(new KeyValuePair<int, string>(GetCommandId(button).ID, text));
				}
			}

			return buttons;
		}

		private IEnumerable<XElement> GetChildren(string elementName, CommandID parent)
		{
			return _table.Descendants(CommandTable + elementName)
				.Where(element => parent.Equals(GetCommandId(element.Element(CommandTable + "Parent"))))
				.OrderBy(element => element.Attribute("priority") == null ? 0 : ParseNumber(element.Attribute("priority").Value));
		}

		/// <summary>
		/// Resolves the guid and id symbols of an element, or gives null for a parent that is missing or that the table does not define.
		/// </summary>
		private CommandID GetCommandId(XElement element)
		{
			XElement guidSymbol = element == null ? null : _table.Descendants(CommandTable + "GuidSymbol")
				.FirstOrDefault(symbol => symbol.Attribute("name").Value == element.Attribute("guid").Value);
			XElement idSymbol = guidSymbol == null ? null : guidSymbol.Elements(CommandTable + "IDSymbol")
				.FirstOrDefault(symbol => symbol.Attribute("name").Value == element.Attribute("id").Value);
			if (idSymbol == null)
			{
				return null;
			}

			return new CommandID(new Guid(guidSymbol.Attribute("value").Value), ParseNumber(idSymbol.Attribute("value").Value));
		}

		private static int ParseNumber(string value)
		{
			if (value.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
			{
				return int.Parse(value.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
			}

			return int.Parse(value, CultureInfo.InvariantCulture);
		}
	}
}
