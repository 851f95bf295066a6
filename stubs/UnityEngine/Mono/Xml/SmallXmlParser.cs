// Stand-in for the Unity engine: Mono.Xml.SmallXmlParser (from the Mono runtime Unity ships; not in .NET), a small event-based
// XML reader. Elements, attributes (quoted values), text, CDATA, comments and processing instructions; entity
// references (&lt; &gt; &amp; &quot; &apos; &#n; &#xn;) are decoded; a DOCTYPE is refused; <x/> reports a start and an end.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Mono.Xml
{
	public class SmallXmlParser
	{
		public interface IContentHandler
		{
			void OnStartParsing(SmallXmlParser parser);
			void OnEndParsing(SmallXmlParser parser);
			void OnStartElement(string name, IAttrList attrs);
			void OnEndElement(string name);
			void OnProcessingInstruction(string name, string text);
			void OnChars(string text);
			void OnIgnorableWhitespace(string text);
		}

		public interface IAttrList
		{
			int Length { get; }
			bool IsEmpty { get; }
			string GetName(int i);
			string GetValue(int i);
			string GetValue(string name);
			string[] Names { get; }
			string[] Values { get; }
		}

		private sealed class AttrListImpl : IAttrList
		{
			internal readonly List<string> attrNames = new List<string>();
			internal readonly List<string> attrValues = new List<string>();

			public int Length { get { return attrNames.Count; } }
			public bool IsEmpty { get { return attrNames.Count == 0; } }
			public string GetName(int i) { return attrNames[i]; }
			public string GetValue(int i) { return attrValues[i]; }
			public string GetValue(string name)
			{
				for (int i = 0; i < attrNames.Count; i++) if (attrNames[i] == name) return attrValues[i];
				return null;
			}
			public string[] Names { get { return attrNames.ToArray(); } }
			public string[] Values { get { return attrValues.ToArray(); } }
		}

		private TextReader reader;
		private IContentHandler handler;
		private readonly Stack<string> elementNames = new Stack<string>();
		private readonly StringBuilder buffer = new StringBuilder();
		private int line = 1, column;

		public int LineNumber { get { return line; } }
		public int ColumnNumber { get { return column; } }

		public void Parse(TextReader input, IContentHandler handler)
		{
			reader = input;
			this.handler = handler;
			elementNames.Clear();
			line = 1; column = 0;
			handler.OnStartParsing(this);
			while (Peek() >= 0) ReadContent();
			if (elementNames.Count > 0) throw Error("Insufficient close tag: " + elementNames.Peek());
			handler.OnEndParsing(this);
		}

		private Exception Error(string msg) { return new SmallXmlParserException(msg, line, column); }

		private int Peek() { return reader.Peek(); }

		private int Read()
		{
			int c = reader.Read();
			if (c == '\n') { line++; column = 0; } else column++;
			return c;
		}

		private void Expect(int c)
		{
			int p = Read();
			if (p < 0) throw Error("Unexpected end of stream.");
			if (p != c) throw Error(string.Format("Expected '{0}' but got {1}", (char)c, (char)p));
		}

		private static bool IsWhitespace(int c) { return c == ' ' || c == '\r' || c == '\t' || c == '\n'; }

		private void SkipWhitespaces() { while (IsWhitespace(Peek())) Read(); }

		private static bool IsNameChar(int c, bool start)
		{
			if (c < 0) return false;
			char ch = (char)c;
			if (char.IsLetter(ch) || ch == '_' || ch == ':' || ch > 0x7F) return true;
			return !start && (char.IsDigit(ch) || ch == '-' || ch == '.');
		}

		private string ReadName()
		{
			var sb = new StringBuilder();
			if (!IsNameChar(Peek(), true)) throw Error("XML name start character is expected, got " + (Peek() < 0 ? "end of stream" : ((char)Peek()).ToString()));
			while (IsNameChar(Peek(), false)) sb.Append((char)Read());
			return sb.ToString();
		}

		private void ReadContent()
		{
			if (Peek() != '<') { ReadCharacters(); return; }
			Read();
			switch (Peek())
			{
				case '/':
				{
					Read();
					string name = ReadName();
					SkipWhitespaces();
					Expect('>');
					if (elementNames.Count == 0) throw Error("End tag '" + name + "' has no start tag.");
					string expected = elementNames.Pop();
					if (expected != name) throw Error(string.Format("End tag mismatch: expected {0} but found {1}", expected, name));
					handler.OnEndElement(name);
					return;
				}
				case '?':
				{
					Read();
					string name = ReadName();
					SkipWhitespaces();
					var sb = new StringBuilder();
					while (true)
					{
						int c = Read();
						if (c < 0) throw Error("Unexpected end of stream in processing instruction.");
						if (c == '?' && Peek() == '>') { Read(); break; }
						sb.Append((char)c);
					}
					handler.OnProcessingInstruction(name, sb.ToString());
					return;
				}
				case '!':
					Read();
					if (Peek() == '-') { ReadComment(); return; }
					if (Peek() == '[') { ReadCData(); return; }
					throw Error("DOCTYPE and other declarations are not supported.");
				default:
					ReadStartElement();
					return;
			}
		}

		private void ReadComment()
		{
			Expect('-'); Expect('-');
			while (true)
			{
				int c = Read();
				if (c < 0) throw Error("Unexpected end of stream in comment.");
				if (c == '-' && Peek() == '-')
				{
					Read();
					Expect('>');
					return;
				}
			}
		}

		private void ReadCData()
		{
			foreach (char c in "[CDATA[") Expect(c);
			var sb = new StringBuilder();
			while (true)
			{
				int c = Read();
				if (c < 0) throw Error("Unexpected end of stream in CDATA section.");
				sb.Append((char)c);
				if (sb.Length >= 3 && sb[sb.Length - 1] == '>' && sb[sb.Length - 2] == ']' && sb[sb.Length - 3] == ']')
				{
					sb.Length -= 3;
					break;
				}
			}
			handler.OnChars(sb.ToString());
		}

		private void ReadStartElement()
		{
			string name = ReadName();
			var attrs = new AttrListImpl();
			while (true)
			{
				bool ws = IsWhitespace(Peek());
				SkipWhitespaces();
				int p = Peek();
				if (p == '/' || p == '>') break;
				if (p < 0) throw Error("Unexpected end of stream in start tag.");
				if (!ws) throw Error("Whitespace is required between attributes.");
				string an = ReadName();
				SkipWhitespaces();
				Expect('=');
				SkipWhitespaces();
				attrs.attrNames.Add(an);
				attrs.attrValues.Add(ReadAttributeValue());
			}
			if (Peek() == '/')
			{
				Read();
				Expect('>');
				handler.OnStartElement(name, attrs);
				handler.OnEndElement(name);
				return;
			}
			Expect('>');
			elementNames.Push(name);
			handler.OnStartElement(name, attrs);
		}

		private string ReadAttributeValue()
		{
			int quote = Read();
			if (quote != '"' && quote != '\'') throw Error("Attribute value must be quoted.");
			var sb = new StringBuilder();
			while (true)
			{
				int c = Read();
				if (c < 0) throw Error("Unexpected end of stream in attribute value.");
				if (c == quote) break;
				if (c == '<') throw Error("'<' is not allowed in attribute value.");
				if (c == '&') sb.Append(ReadReference());
				else sb.Append((char)c);
			}
			return sb.ToString();
		}

		private string ReadReference()
		{
			var sb = new StringBuilder();
			while (true)
			{
				int c = Read();
				if (c < 0) throw Error("Unexpected end of stream in entity reference.");
				if (c == ';') break;
				sb.Append((char)c);
			}
			string r = sb.ToString();
			switch (r)
			{
				case "lt": return "<";
				case "gt": return ">";
				case "amp": return "&";
				case "quot": return "\"";
				case "apos": return "'";
			}
			if (r.StartsWith("#x")) return char.ConvertFromUtf32(Convert.ToInt32(r.Substring(2), 16));
			if (r.StartsWith("#")) return char.ConvertFromUtf32(int.Parse(r.Substring(1), System.Globalization.CultureInfo.InvariantCulture));
			throw Error("General non-predefined entity reference is not supported: " + r);
		}

		private void ReadCharacters()
		{
			buffer.Length = 0;
			bool whitespaceOnly = true;
			while (true)
			{
				int c = Peek();
				if (c < 0 || c == '<') break;
				Read();
				if (c == '&') { buffer.Append(ReadReference()); whitespaceOnly = false; continue; }
				if (!IsWhitespace(c)) whitespaceOnly = false;
				buffer.Append((char)c);
			}
			if (buffer.Length == 0) return;
			if (whitespaceOnly) handler.OnIgnorableWhitespace(buffer.ToString());
			else handler.OnChars(buffer.ToString());
		}
	}

	public class SmallXmlParserException : SystemException
	{
		private readonly int line;
		private readonly int column;

		public SmallXmlParserException(string msg, int line, int column)
			: base(string.Format("{0}. At ({1},{2})", msg, line, column))
		{
			this.line = line;
			this.column = column;
		}

		public int Line { get { return line; } }
		public int Column { get { return column; } }
	}
}
