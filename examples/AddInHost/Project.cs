// Plays a Visual Studio project (EnvDTE's Project, ProjectItem, and VSLangProj's VSProject and References) kept in
// memory and saved as a project file on disk.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using EnvDTE;
using VSLangProj;

namespace AddInHost
{
	/// <summary>
	/// A project: it also plays its VSProject, its item list and its reference list.
	/// </summary>
	public class HostProject : ComObject
	{
		public readonly List<ProjectFile> Items = new List<ProjectFile>();
		public readonly List<ReferenceEntry> ReferenceList = new List<ReferenceEntry>();

		public HostProject(string fileName) : base(typeof(EnvDTE.Project), typeof(VSProject), typeof(ProjectItems), typeof(References))
		{
			FileName = fileName;
		}

		public string FileName { get; private set; }

		public bool IsDirty { get; set; }

		/// <summary>
		/// How many times the project was saved.
		/// </summary>
		public int SaveCount { get; private set; }

		public object Object { get { return Com; } }

		public object Project { get { return Com; } }

		public object ProjectItems { get { return Com; } }

		public object References { get { return Com; } }

		/// <summary>
		/// Writes the project file.
		/// </summary>
		public void Save(string fileName)
		{
			StringBuilder xml = new StringBuilder("<Project>\r\n  <ItemGroup>\r\n");
			foreach (ProjectFile item in Items)
			{
				string kind = item.Name.EndsWith(".cs") || item.Name.EndsWith(".vb") ? "Compile" : "None";
				xml.AppendFormat("    <{0} Include=\"{1}\" />\r\n", kind, item.Name);
			}
			foreach (ReferenceEntry reference in ReferenceList)
			{
				xml.AppendFormat("    <Reference Include=\"{0}\"><HintPath>{1}</HintPath></Reference>\r\n", reference.Name, reference.Path);
			}
			File.WriteAllText(fileName, xml.Append("  </ItemGroup>\r\n</Project>\r\n").ToString());
			IsDirty = false;
			SaveCount++;
		}

		/// <summary>
		/// Adds a file to the project; a file already in it is refused.
		/// </summary>
		public object AddFromFile(string fileName)
		{
			if (Items.Exists(i => i.FileName == fileName)) throw new ArgumentException("The file is already in the project: " + fileName);
			ProjectFile item = new ProjectFile(this, fileName, null);
			Items.Add(item);
			IsDirty = true;
			return item.Com;
		}

		public object Find(string name)
		{
			ReferenceEntry reference = ReferenceList.Find(r => r.Name == name);
			return reference == null ? null : reference.Com;
		}

		public object Add(string path)
		{
			ReferenceEntry reference = new ReferenceEntry(path);
			ReferenceList.Add(reference);
			IsDirty = true;
			return reference.Com;
		}
	}

	/// <summary>
	/// A file of the project; a source file has an open document and, for C# and VB, a code model.
	/// </summary>
	public class ProjectFile : ComObject
	{
		private readonly HostProject project;
		private readonly CodeModel codeModel;

		public ProjectFile(HostProject project, string fileName, SourceDocument document) : base(typeof(ProjectItem))
		{
			this.project = project;
			FileName = fileName;
			Source = document;
			if (document != null && (fileName.EndsWith(".cs") || fileName.EndsWith(".vb"))) codeModel = new CodeModel(this);
		}

		public string FileName { get; private set; }

		public string Name { get { return System.IO.Path.GetFileName(FileName); } }

		public SourceDocument Source { get; private set; }

		public object Document { get { return Source == null ? null : Source.Com; } }

		public object ContainingProject { get { return project.Com; } }

		public object FileCodeModel { get { return codeModel == null ? null : codeModel.Com; } }

		public object Open(string viewKind)
		{
			return null;
		}
	}

	/// <summary>
	/// An assembly reference.
	/// </summary>
	public class ReferenceEntry : ComObject
	{
		public ReferenceEntry(string path) : base(typeof(Reference))
		{
			Path = path;
			string file = path.Replace('\\', '/');
			Name = System.IO.Path.GetFileNameWithoutExtension(file);
		}

		public string Name { get; private set; }

		public string Path { get; private set; }
	}
}
