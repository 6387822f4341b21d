// Plays Visual Studio's open documents and code model (EnvDTE's Document, TextSelection, EditPoint, FileCodeModel,
// CodeClass, CodeFunction): text points follow the edits made before them, as the editor's do.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using EnvDTE;

namespace AddInHost
{
	/// <summary>
	/// An open document, its text and its selection (the caret).
	/// </summary>
	public class SourceDocument : ComObject
	{
		/// <summary>
		/// Every TextPlace made on this document adds itself here, so that Insert can shift each
		/// one.
		/// </summary>
		internal readonly List<TextPlace> Places = new List<TextPlace>();

		public SourceDocument(string fullName, string text) : base(typeof(Document), typeof(TextSelection))
		{
			FullName = fullName;
			Text = text;
		}

		public string FullName { get; private set; }

		public string Text { get; set; }

		/// <summary>
		/// The caret's offset in the text.
		/// </summary>
		public int Caret { get; set; }

		public object Selection { get { return Com; } }

		/// <summary>
		/// A new point at the caret each time it is read; text inserted exactly at it leaves it in
		/// place.
		/// </summary>
		public object AnchorPoint { get { return new TextPlace(this, Caret, false).Com; } }

		/// <summary>
		/// Points after the offset shift by the inserted length; a point exactly at it shifts only
		/// if it moves on insert. Inserting "ab" at 10: a point at 15 goes to 17, one at 10 stays
		/// or goes to 12.
		/// </summary>
		internal void Insert(int offset, string text)
		{
			foreach (TextPlace place in Places)
			{
				if (place.Offset > offset || place.Offset == offset && place.MovesOnInsert) place.Offset += text.Length;
			}
			Text = Text.Insert(offset, text);
		}

		/// <summary>
		/// Scans back from the character before offset for '\n'; with none, -1 + 1 gives 0. In
		/// "ab\r\ncd", offset 5 finds '\n' at 3 and returns 4.
		/// </summary>
		internal int LineStart(int offset)
		{
			return offset == 0 ? 0 : Text.LastIndexOf('\n', offset - 1) + 1;
		}

		/// <summary>
		/// The end excludes the line break: in "ab\r\ncd", offset 0 gives 2; the last line ends at
		/// the text's length.
		/// </summary>
		internal int LineEnd(int offset)
		{
			int end = Text.IndexOfAny(new char[] { '\r', '\n' }, offset);
			return end < 0 ? Text.Length : end;
		}

		internal string Indent(int offset)
		{
			int start = LineStart(offset);
			return Regex.Match(Text.Substring(start), @"^[ \t]*").Value;
		}
	}

	/// <summary>
	/// A point in a document (TextPoint, VirtualPoint, EditPoint): it keeps its place while text is inserted before it.
	/// </summary>
	public class TextPlace : ComObject
	{
		public readonly SourceDocument Doc;
		public readonly bool MovesOnInsert;
		public int Offset;

		public TextPlace(SourceDocument doc, int offset, bool movesOnInsert) : base(typeof(EditPoint), typeof(VirtualPoint))
		{
			Doc = doc;
			Offset = offset;
			MovesOnInsert = movesOnInsert;
			doc.Places.Add(this);
		}

		public object CreateEditPoint()
		{
			return new TextPlace(Doc, Offset, false).Com;
		}

		/// <summary>
		/// Doc.Insert leaves this point where it is when it doesn't move on insert, so it steps
		/// past the new text itself and ends after it.
		/// </summary>
		public void Insert(string text)
		{
			Doc.Insert(Offset, text);
			Offset += text.Length;
		}

		public void MoveToPoint(object point)
		{
			Offset = From<TextPlace>(point).Offset;
		}

		public void CharLeft(int count)
		{
			for (; count > 0 && Offset > 0; count--)
			{
				// A "\r\n" pair counts as one character, and the point stops at 0.
				Offset -= Offset > 1 && Doc.Text.Substring(Offset - 2, 2) == "\r\n" ? 2 : 1;
			}
		}

		public void LineDown(int count)
		{
			MoveLines(count);
		}

		public void LineUp(int count)
		{
			MoveLines(-count);
		}

		public void EndOfLine()
		{
			Offset = Doc.LineEnd(Offset);
		}

		/// <summary>
		/// Keeps the column, clamped to the target line's length, and stops at the first or last
		/// line. In "ab\r\ncdef" at 7 (column 3), one line up gives start 0 and offset min(3, 2) =
		/// 2.
		/// </summary>
		private void MoveLines(int count)
		{
			int start = Doc.LineStart(Offset);
			int column = Offset - start;
			for (; count > 0; count--)
			{
				int end = Doc.LineEnd(start);
				if (end == Doc.Text.Length) break;
				start = end + (Doc.Text.Substring(end).StartsWith("\r\n") ? 2 : 1);
			}
			for (; count < 0 && start > 0; count++)
			{
				start = Doc.LineStart(start - 1);
			}
			Offset = Math.Min(start + column, Doc.LineEnd(start));
		}
	}

	/// <summary>
	/// A C# or VB file's code model: its classes, read from the text each time they are asked for.
	/// </summary>
	public class CodeModel : ComObject
	{
		public readonly ProjectFile File;

		public CodeModel(ProjectFile file) : base(typeof(FileCodeModel))
		{
			File = file;
		}

		internal SourceDocument Doc { get { return File.Source; } }

		internal bool Vb { get { return File.FileName.EndsWith(".vb"); } }

		public object CodeElementFromPoint(object point, vsCMElement scope)
		{
			int at = From<TextPlace>(point).Offset;
			HostClass found = null;
			foreach (HostClass cls in Classes())
			{
				int start = cls.Start;
				// Among the classes whose span holds the point, the one starting last wins, so a
				// nested class is chosen over its outer class.
				if (start <= at && at <= cls.End.Offset && (found == null || start > found.Start)) found = cls;
			}
			if (found == null) throw new COMException("There is no class at this point.", unchecked((int)0x80004005));
			return found.Com;
		}

		/// <summary>
		/// The text with comments, strings and directives blanked, so that only code is read.
		/// </summary>
		internal string Mask()
		{
			string pattern = Vb ? "\"[^\"\\r\\n]*\"|'[^\\r\\n]*|^[ \\t]*#[^\\r\\n]*" : "\"(\\\\.|[^\"\\\\\\r\\n])*\"|//[^\\r\\n]*|/\\*.*?\\*/|^[ \\t]*#[^\\r\\n]*";
			// Each match's characters other than line breaks become spaces, so the mask keeps the
			// text's length and lines and every offset found in it holds in Doc.Text.
			return Regex.Replace(Doc.Text, pattern, m => Regex.Replace(m.Value, "[^\r\n]", " "), RegexOptions.Multiline | RegexOptions.Singleline);
		}

		/// <summary>
		/// Counts braces from open, which must hold '{', and returns where depth falls back to
		/// zero: in "{a{b}c}" from 0 that is 6. Unbalanced text gives the last index.
		/// </summary>
		internal static int MatchBrace(string code, int open)
		{
			int depth = 0;
			for (int i = open; i < code.Length; i++)
			{
				if (code[i] == '{') depth++;
				else if (code[i] == '}' && --depth == 0) return i;
			}
			return code.Length - 1;
		}

		private List<HostClass> Classes()
		{
			string code = Mask();
			List<HostClass> classes = new List<HostClass>();
			if (!Vb)
			{
				foreach (Match m in Regex.Matches(code, @"\bclass\s+(\w+)"))
				{
					// A C# body starts after the first '{' following the keyword and ends after
					// its matching '}'; with no '{' after it, the match is dropped.
					int open = code.IndexOf('{', m.Index);
					if (open >= 0) classes.Add(new HostClass(this, m.Groups[1].Value, m.Index, open + 1, MatchBrace(code, open) + 1));
				}
				return classes;
			}
			// VB Class lines are pushed and each End Class pops the latest, pairing nested classes
			// innermost first; a stray End Class is ignored and an unclosed Class yields nothing.
			Stack<Match> opened = new Stack<Match>();
			foreach (Match m in Regex.Matches(code, @"^[ \t]*(?:(End)[ \t]+Class\b|(?:\w+[ \t]+)*?Class[ \t]+(\w+))", RegexOptions.Multiline | RegexOptions.IgnoreCase))
			{
				if (!m.Groups[1].Success)
				{
					opened.Push(m);
				}
				else if (opened.Count > 0)
				{
					Match start = opened.Pop();
					// Members start after the class line and its Inherits and Implements lines.
					int body = Doc.LineEnd(start.Index);
					// Each match takes one line break plus an Inherits or Implements line, so body
					// ends at the end of the last header line.
					Match header;
					while ((header = Regex.Match(code.Substring(body), @"^\r?\n[ \t]*(Inherits|Implements)\b[^\r\n]*", RegexOptions.IgnoreCase)).Success) body += header.Length;
					classes.Add(new HostClass(this, start.Groups[2].Value, start.Index, body, m.Index + m.Length));
				}
			}
			return classes;
		}
	}

	/// <summary>
	/// A class (CodeClass); its start includes the attribute lines above its declaration.
	/// </summary>
	public class HostClass : ComObject
	{
		private readonly CodeModel model;
		private readonly TextPlace declaration;
		private readonly TextPlace body;
		public readonly TextPlace End;

		public HostClass(CodeModel model, string name, int declaration, int body, int end) : base(typeof(CodeClass), typeof(CodeElement))
		{
			this.model = model;
			Name = name;
			// At the declaration's first non-blank character and moving on insert, so text
			// inserted exactly there lands before the declaration; the body and end points stay
			// put instead.
			this.declaration = new TextPlace(model.Doc, model.Doc.LineStart(declaration) + model.Doc.Indent(declaration).Length, true);
			this.body = new TextPlace(model.Doc, body, false);
			End = new TextPlace(model.Doc, end, false);
		}

		public string Name { get; private set; }

		public vsCMElement Kind { get { return vsCMElement.vsCMElementClass; } }

		/// <summary>
		/// The start of the declaration, above any attribute lines.
		/// </summary>
		internal int Start
		{
			get
			{
				SourceDocument doc = model.Doc;
				int start = declaration.Offset;
				// Climbs over each preceding line starting with '[' (C#) or '<' (VB), returning
				// the first non-blank character of the topmost.
				while (doc.LineStart(start) > 0)
				{
					int previous = doc.LineStart(doc.LineStart(start) - 1);
					string line = doc.Text.Substring(previous, doc.LineEnd(previous) - previous).Trim();
					if (!line.StartsWith(model.Vb ? "<" : "[")) break;
					start = previous + doc.Indent(previous).Length;
				}
				return start;
			}
		}

		public object StartPoint { get { return new TextPlace(model.Doc, Start, false).Com; } }

		public object EndPoint { get { return End.Com; } }

		public object ProjectItem { get { return model.File.Com; } }

		public object Members { get { return new ComList(typeof(CodeElements), MemberList()).Com; } }

		/// <summary>
		/// Adds a field as the class's first member; a name the class already has is refused.
		/// </summary>
		public object AddVariable(string name, object type, object position, vsCMAccess access, object location)
		{
			if (MemberList().Exists(m => m.Name == name)) throw new COMException("The class already has a member named '" + name + "'.", unchecked((int)0x80004005));
			string modifier = access == vsCMAccess.vsCMAccessPrivate ? "private" : "public";
			// Access other than private becomes public. C# private, int, count gives "private int
			// count;"; VB capitalises the modifier: "Private count As int".
			string field = model.Vb ? char.ToUpper(modifier[0]) + modifier.Substring(1) + " " + name + " As " + type : modifier + " " + type + " " + name + ";";
			// Goes after the end of the body's first line (the brace line in C#, the last header
			// line in VB), one tab deeper than the declaration, so it precedes the existing
			// members.
			new TextPlace(model.Doc, model.Doc.LineEnd(body.Offset), false).Insert("\r\n" + model.Doc.Indent(declaration.Offset) + "\t" + field);
			return null;
		}

		private List<HostMember> MemberList()
		{
			string code = model.Mask();
			List<HostMember> members = new List<HostMember>();
			if (model.Vb)
			{
				Regex head = new Regex(@"^[ \t]*(?:\w+[ \t]+)*?(?:(?:Sub|Function)[ \t]+(\w+)|(\w+)[ \t]+As\b)", RegexOptions.Multiline | RegexOptions.IgnoreCase);
				Regex end = new Regex(@"^[ \t]*End[ \t]+(Sub|Function)\b", RegexOptions.Multiline | RegexOptions.IgnoreCase);
				int position = body.Offset;
				for (Match m = head.Match(code, position); m.Success && m.Index < End.Offset; m = head.Match(code, position))
				{
					Match last = end.Match(code, m.Index + m.Length);
					// A function ends after its End Sub or End Function, or at the class end if
					// none follows; a field ends right after "As", and the next head is searched
					// from there.
					position = !m.Groups[1].Success ? m.Index + m.Length : last.Success ? last.Index + last.Length : End.Offset;
					members.Add(new HostMember(model.Doc, m.Groups[1].Success, m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value, Math.Min(position, End.Offset)));
				}
				return members;
			}
			// The C# body is cut at each '{' or ';' outside skipped braces. "public int Size;" has
			// no '(' or '=' and ends with ';', so it is field Size; "public Widget()" before '{'
			// is function Widget, ending after its '}'.
			int segment = body.Offset;
			for (int i = segment; i < End.Offset - 1; i++)
			{
				if (code[i] != '{' && code[i] != ';') continue;
				string header = code.Substring(segment, i - segment);
				int paren = header.IndexOf('(');
				int assign = header.IndexOf('=');
				// A '(' before any '=' marks a function; a '{' that is not a function is skipped
				// with its braces and adds nothing.
				bool function = paren >= 0 && (assign < 0 || paren < assign);
				int close = code[i] == '{' ? CodeModel.MatchBrace(code, i) : i;
				Match name = Regex.Match(header.Substring(0, function ? paren : assign >= 0 ? assign : header.Length), @"(\w+)\s*$");
				if (name.Success && (function || code[i] == ';')) members.Add(new HostMember(model.Doc, function, name.Groups[1].Value, close + 1));
				i = close;
				segment = close + 1;
			}
			return members;
		}
	}

	/// <summary>
	/// A function (CodeFunction) or field (CodeVariable) of a class.
	/// </summary>
	public class HostMember : ComObject
	{
		private readonly TextPlace end;

		public HostMember(SourceDocument doc, bool function, string name, int end) : base(function ? typeof(CodeFunction) : typeof(CodeVariable), typeof(CodeElement))
		{
			Kind = function ? vsCMElement.vsCMElementFunction : vsCMElement.vsCMElementVariable;
			Name = name;
			// The end point stays put when text is inserted exactly at it.
			this.end = new TextPlace(doc, end, false);
		}

		public string Name { get; private set; }

		public vsCMElement Kind { get; private set; }

		public object EndPoint { get { return end.Com; } }
	}
}
