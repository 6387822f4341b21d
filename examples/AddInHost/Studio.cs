// Plays Visual Studio's automation model (EnvDTE's DTE): its commands, command bars, selection and undo context.
using System;
using System.Collections.Generic;
using EnvDTE;
using Microsoft.Office.Core;

namespace AddInHost
{
	/// <summary>
	/// The in-memory Visual Studio: what the add-in reaches through the DTE object.
	/// </summary>
	public class Studio : ComObject
	{
		public readonly Bars Bars = new Bars();
		public readonly List<StudioCommand> CommandList = new List<StudioCommand>();
		public readonly List<ComObject> Selection = new List<ComObject>();
		public readonly List<SourceDocument> Documents = new List<SourceDocument>();
		public readonly Undo Undo;
		private readonly StudioCommands commands;

		public Studio() : base(typeof(_DTE))
		{
			Bars.List.Add(new Bar("Tools", vsCommandBarType.vsCommandBarTypeMenu));
			commands = new StudioCommands(this);
			Undo = new Undo(this);
		}

		public object Commands { get { return commands.Com; } }

		public object CommandBars { get { return Bars; } }

		public object SelectedItems { get { return new ComList(typeof(SelectedItems), Selection).Com; } }

		public object UndoContext { get { return Undo.Com; } }

		/// <summary>
		/// Selects a file or a project in the Solution Explorer.
		/// </summary>
		public void Select(ProjectFile item, HostProject project)
		{
			Selection.Clear();
			Selection.Add(new Selected(item, project));
		}
	}

	/// <summary>
	/// An entry selected in the Solution Explorer.
	/// </summary>
	public class Selected : ComObject
	{
		private readonly ProjectFile item;
		private readonly HostProject project;

		public Selected(ProjectFile item, HostProject project) : base(typeof(SelectedItem))
		{
			this.item = item;
			this.project = project;
		}

		public object ProjectItem { get { return item == null ? null : item.Com; } }

		public object Project { get { return item == null ? project.Com : null; } }
	}

	/// <summary>
	/// The add-in as Visual Studio registered it.
	/// </summary>
	public class AddInEntry : ComObject
	{
		public AddInEntry(string progID) : base(typeof(AddIn))
		{
			ProgID = progID;
		}

		public string ProgID { get; private set; }
	}

	/// <summary>
	/// The named commands.
	/// </summary>
	public class StudioCommands : ComObject
	{
		private readonly Studio studio;

		public StudioCommands(Studio studio) : base(typeof(Commands))
		{
			this.studio = studio;
		}

		public object AddCommandBar(string name, vsCommandBarType type, object parent, int position)
		{
			Bar bar = new Bar(name, type);
			studio.Bars.List.Add(bar);
			if (parent != null) ((Bar)parent).Insert(position, bar);
			return bar;
		}

		public object AddNamedCommand(object addIn, string name, string buttonText, string tooltip, bool msoButton, int bitmap, ref object[] contextUIGUIDs, int disabledFlags)
		{
			StudioCommand command = new StudioCommand(From<AddInEntry>(addIn).ProgID + "." + name, buttonText, tooltip);
			studio.CommandList.Add(command);
			return command.Com;
		}
	}

	/// <summary>
	/// A named command.
	/// </summary>
	public class StudioCommand : ComObject
	{
		public StudioCommand(string name, string buttonText, string tooltip) : base(typeof(Command))
		{
			Name = name;
			ButtonText = buttonText;
			Tooltip = tooltip;
		}

		public string Name { get; private set; }

		public string ButtonText { get; private set; }

		public string Tooltip { get; private set; }

		public object AddControl(object owner, int position)
		{
			BarButton button = new BarButton(this);
			((Bar)owner).Insert(position, button);
			return button;
		}
	}

	/// <summary>
	/// The command bars, by name.
	/// </summary>
	public class Bars : _CommandBars
	{
		public readonly List<Bar> List = new List<Bar>();

		public CommandBar this[object index]
		{
			get
			{
				Bar bar = List.Find(b => b.Name == (string)index);
				if (bar == null) throw new ArgumentException("Invalid index: " + index);
				return bar;
			}
		}
	}

	/// <summary>
	/// A toolbar or menu; a submenu is also a control on its parent.
	/// </summary>
	public class Bar : CommandBar, CommandBarControl
	{
		public readonly List<CommandBarControl> Controls = new List<CommandBarControl>();

		public Bar(string name, vsCommandBarType type)
		{
			Name = name;
			Type = type;
		}

		public string Name { get; private set; }

		public vsCommandBarType Type { get; private set; }

		public void Insert(int position, CommandBarControl control)
		{
			Controls.Insert(Math.Min(position - 1, Controls.Count), control);
		}

		public override string ToString()
		{
			return Name;
		}
	}

	/// <summary>
	/// A command's button on a bar.
	/// </summary>
	public class BarButton : CommandBarControl
	{
		public readonly StudioCommand Command;

		public BarButton(StudioCommand command)
		{
			Command = command;
		}

		public MsoButtonStyle Style { get; set; }

		public override string ToString()
		{
			return Command.ButtonText + " (" + Style + ")";
		}
	}

	/// <summary>
	/// The undo context: an aborted context restores the documents' text from when it opened.
	/// </summary>
	public class Undo : ComObject
	{
		public readonly List<string> Log = new List<string>();
		private readonly Studio studio;
		private readonly Dictionary<SourceDocument, string> saved = new Dictionary<SourceDocument, string>();

		public Undo(Studio studio) : base(typeof(UndoContext))
		{
			this.studio = studio;
		}

		public bool IsOpen { get; private set; }

		public void Open(string name, bool strict)
		{
			saved.Clear();
			foreach (SourceDocument doc in studio.Documents) saved[doc] = doc.Text;
			IsOpen = true;
			Log.Add("opened " + name);
		}

		public void SetAborted()
		{
			foreach (KeyValuePair<SourceDocument, string> entry in saved) entry.Key.Text = entry.Value;
			IsOpen = false;
			Log.Add("aborted");
		}

		public void Close()
		{
			IsOpen = false;
			Log.Add("closed");
		}
	}
}
