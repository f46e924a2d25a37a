/*
 * Holds a tree of typed record values under one root container, plus a format version, and
 * converts that tree to and from XML. Every lookup and add method forwards to the root, so the
 * container kind that was built or loaded decides what those calls do. Load reads XML nodes in
 * order with a stack of open containers and a pending key, and adds each value to the container on
 * top of the stack. Writing goes from WriteTo or ToString through WriteDocument and WriteRoot,
 * then recurses through WriteValue, emitting each key before its value, the order Load expects.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;

/// <summary>
/// The class is itself an IRecordIndexer, so code that takes an indexer can use a document
/// directly; each indexer member delegates to the root.
/// </summary>
[DefaultMember("Item")]
internal sealed class ConfigDocument : IRecordIndexer
{
	/// <summary>
	/// Set only through SetRoot from the two constructors, and both pass a non-null value, so it is
	/// never null after construction.
	/// </summary>
	private IRecordValue root;

	/// <summary>
	/// Load fills this from the root element's version attribute and the private constructor
	/// rejects null; WriteRoot does not read it.
	/// </summary>
	private Version formatVersion;

	public ConfigDocument()
	{
		// A new document starts with an empty dictionary root and format version 1.0.
		this.SetRoot(new ValueGroup(null));
		this.SetFormatVersion(new Version(1, 0));
	}

	/// <summary>
	/// Used only by Load. Rejecting a null root or version with ArgumentNullException means a
	/// parsed document always carries both.
	/// </summary>
	private ConfigDocument(IRecordValue rootValue, Version version)
	{
		if (rootValue == null)
		{
			throw new ArgumentNullException(StringTable2.GetString(-582798880));
		}
		if (version == null)
		{
			throw new ArgumentNullException(StringTable2.GetString(-582798442));
		}
		this.SetRoot(rootValue);
		this.SetFormatVersion(version);
	}

	public IRecordValue GetRoot()
	{
		return this.root;
	}

	private void SetRoot(IRecordValue value)
	{
		this.root = value;
	}

	public Version GetFormatVersion()
	{
		return this.formatVersion;
	}

	private void SetFormatVersion(Version value)
	{
		this.formatVersion = value;
	}

	/// <summary>
	/// GetChild, AddArray, AddDictionary and GetElementAt call the root through IRecordValue, while
	/// the other forwarders first cast it to IRecordIndexer.
	/// </summary>
	public IRecordValue GetChild(int index)
	{
		return this.GetRoot().GetChild(index);
	}

	public int GetCount()
	{
		// Load can produce an array root as well as a dictionary root, so these forwarders act on
		// whichever container kind was read.
		return ((IRecordIndexer)this.GetRoot()).GetCount();
	}

	public IRecordValue GetNamedChild(string key)
	{
		return ((IRecordIndexer)this.GetRoot()).GetNamedChild(key);
	}

	/// <summary>
	/// The six overloads differ only in the value type passed through; the root's implementation
	/// decides how the lookup matches.
	/// </summary>
	public IRecordValue GetIndexedChild(string key, int value)
	{
		return ((IRecordIndexer)this.GetRoot()).GetIndexedChild(key, value);
	}

	public IRecordValue GetIndexedChild(string key, string value)
	{
		return ((IRecordIndexer)this.GetRoot()).GetIndexedChild(key, value);
	}

	public IRecordValue GetIndexedChild(string key, double value)
	{
		return ((IRecordIndexer)this.GetRoot()).GetIndexedChild(key, value);
	}

	public IRecordValue GetIndexedChild(string key, byte[] value)
	{
		return ((IRecordIndexer)this.GetRoot()).GetIndexedChild(key, value);
	}

	public IRecordValue GetIndexedChild(string key, DateTime value)
	{
		return ((IRecordIndexer)this.GetRoot()).GetIndexedChild(key, value);
	}

	public IRecordValue GetIndexedChild(string key, bool value)
	{
		return ((IRecordIndexer)this.GetRoot()).GetIndexedChild(key, value);
	}

	public ICollection<string> GetKeys()
	{
		return ((IRecordIndexer)this.GetRoot()).GetKeys();
	}

	public IEnumerable<KeyValuePair<string, IRecordValue>> GetEntries()
	{
		return ((IRecordIndexer)this.GetRoot()).GetEntries();
	}

	public bool ContainsKey(string key)
	{
		return ((IRecordIndexer)this.GetRoot()).ContainsKey(key);
	}

	/// <summary>
	/// Each overload adds to the root and returns whatever the root returns; Load makes the same
	/// calls on the container at the top of its stack.
	/// </summary>
	public IRecordValue AddValue(string key, int value)
	{
		return ((IRecordIndexer)this.GetRoot()).AddValue(key, value);
	}

	public IRecordValue AddValue(string key, string value)
	{
		return ((IRecordIndexer)this.GetRoot()).AddValue(key, value);
	}

	public IRecordValue AddValue(string key, double value)
	{
		return ((IRecordIndexer)this.GetRoot()).AddValue(key, value);
	}

	public IRecordValue AddValue(string key, byte[] value)
	{
		return ((IRecordIndexer)this.GetRoot()).AddValue(key, value);
	}

	public IRecordValue AddValue(string key, DateTime value)
	{
		return ((IRecordIndexer)this.GetRoot()).AddValue(key, value);
	}

	public IRecordValue AddValue(string key, bool value)
	{
		return ((IRecordIndexer)this.GetRoot()).AddValue(key, value);
	}

	/// <summary>
	/// Load uses AddChild to create nested dictionaries under the pending key; nested arrays go
	/// through AddArray instead.
	/// </summary>
	public IRecordValue AddChild(string key)
	{
		return ((IRecordIndexer)this.GetRoot()).AddChild(key);
	}

	public IRecordValue AddArray(string key)
	{
		return this.GetRoot().AddArray(key);
	}

	public IRecordValue AddDictionary(string key)
	{
		return this.GetRoot().AddDictionary(key);
	}

	/// <summary>
	/// Empties the root in place; the root object and the format version stay as they were.
	/// </summary>
	public void Clear()
	{
		((IRecordIndexer)this.GetRoot()).Clear();
	}

	public IRecordValue GetElementAt(int index)
	{
		return this.GetRoot().GetElementAt(index);
	}

	/// <summary>
	/// The overloads that take no indent flag write indented output. The XmlWriter overload writes
	/// into the caller's writer and does not close it.
	/// </summary>
	public void WriteTo(StringBuilder builder, bool indent)
	{
		ConfigDocument.WriteDocument(builder, indent, this.GetRoot());
	}

	public void WriteTo(StringBuilder builder)
	{
		ConfigDocument.WriteDocument(builder, true, this.GetRoot());
	}

	public void WriteTo(TextWriter writer, bool indent)
	{
		ConfigDocument.WriteDocument(writer, indent, this.GetRoot());
	}

	public void WriteTo(TextWriter writer)
	{
		ConfigDocument.WriteDocument(writer, true, this.GetRoot());
	}

	public void WriteTo(XmlWriter writer)
	{
		ConfigDocument.WriteRoot(writer, this.GetRoot());
	}

	public override string ToString()
	{
		// Goes through the StringBuilder path with indentation on, so the text matches
		// WriteTo(builder) with indent set to true.
		StringBuilder builder = new StringBuilder();
		this.WriteTo(builder, true);
		return builder.ToString();
	}

	/// <summary>
	/// Parses XML from the reader into a new document. Structural errors raise FormatException, and
	/// XML errors from the reader propagate unchanged. The TextReader is not closed here;
	/// LoadFromString disposes its own reader.
	/// </summary>
	public static ConfigDocument Load(TextReader textReader)
	{
		ConfigDocument result;
		try
		{
			XmlReaderSettings xmlReaderSettings = new XmlReaderSettings();
			// DTDs are allowed because the written format emits a DOCTYPE; a null resolver stops
			// external entities from being fetched, and the cap bounds what entities expand to.
			xmlReaderSettings.ProhibitDtd = false;
			xmlReaderSettings.XmlResolver = null;
			xmlReaderSettings.MaxCharactersFromEntities = 10000000L;
			// Skipping comments, processing instructions and whitespace means each Read lands on
			// an element, an end tag or text, which the branches below rely on when they call Read
			// to reach a value's text.
			xmlReaderSettings.IgnoreComments = true;
			xmlReaderSettings.IgnoreProcessingInstructions = true;
			xmlReaderSettings.IgnoreWhitespace = true;
			// Parser state: version becomes non-null once a root element with a version attribute
			// is read, and that is how a second root element is detected; rootValue is the first
			// keyless container.
			Version version = null;
			IRecordValue rootValue = null;
			string key = null;
			// Open containers. The top is where each new entry is added, and empty container
			// elements are never pushed.
			Stack<IRecordValue> stack = new Stack<IRecordValue>();
			using (XmlReader xmlReader = XmlReader.Create(textReader, xmlReaderSettings))
			{
				// Parsing keeps a stack of open containers and the pending key, which each value
				// element uses and then clears.
				while (xmlReader.Read())
				{
					XmlNodeType nodeType = xmlReader.NodeType;
					if (nodeType != XmlNodeType.Element)
					{
						if (nodeType == XmlNodeType.EndElement)
						{
							// An end tag pops only the matching container kind; a mismatched close
							// throws in TryPopContainer.
							if (!ConfigDocument.TryPopContainer(stack, xmlReader.Name, StringTable2.GetString(-582798952), ValueKind.Dictionary))
							{
								// Names other than the two container names return false from both
								// calls and are ignored, so end tags of key and value elements
								// need no handling.
								ConfigDocument.TryPopContainer(stack, xmlReader.Name, StringTable2.GetString(-582799014), ValueKind.Array);
							}
						}
					}
					else if (xmlReader.Name == StringTable2.GetString(-582798865))
					{
						// Only one root element is allowed; its version attribute is optional.
						if (version != null)
						{
							throw new FormatException(StringTable2.GetString(-582798853));
						}
						// MoveToAttribute positions the reader on the attribute and
						// ReadAttributeValue moves to its text; text that is not a version string
						// makes the Version constructor throw.
						if (xmlReader.MoveToAttribute(StringTable2.GetString(-582798442)) && xmlReader.ReadAttributeValue())
						{
							version = new Version(xmlReader.Value);
						}
					}
					else if (xmlReader.Name == StringTable2.GetString(-582798939))
					{
						// Two key elements in a row, with no value between them, throw.
						if (key != null)
						{
							throw new FormatException(StringTable2.GetString(-582798925));
						}
						if (xmlReader.Read())
						{
							// The reader now sits on the key's text node, and its Value becomes
							// the key for the next value or container.
							key = xmlReader.Value;
						}
					}
					else if (xmlReader.Name == StringTable2.GetString(-582798952))
					{
						if (key == null)
						{
							// The first keyless dictionary becomes the root; an empty element
							// stays the root but is never pushed.
							if (rootValue == null)
							{
								rootValue = new ValueGroup(null);
								if (xmlReader.IsEmptyElement)
								{
									continue;
								}
								stack.Push(rootValue);
								continue;
							}
							else if (stack.Peek().GetKind() != ValueKind.Array)
							{
								// Reached when a keyless dictionary appears inside a dictionary,
								// where a key element was required first.
								throw new FormatException(StringTable2.GetString(-582799001));
							}
						}
						// Empty elements are added but not pushed, so they have no end tag to pop.
						IRecordValue item = ((IRecordIndexer)stack.Peek()).AddChild(key);
						if (!xmlReader.IsEmptyElement)
						{
							stack.Push(item);
						}
						// Clearing the key lets the next key element be accepted and makes a
						// following keyless value fail inside a dictionary.
						key = null;
					}
					else if (xmlReader.Name == StringTable2.GetString(-582799014))
					{
						if (key == null)
						{
							if (rootValue == null)
							{
								rootValue = new ArrayValue(null);
								if (xmlReader.IsEmptyElement)
								{
									continue;
								}
								stack.Push(rootValue);
								continue;
							}
							else if (stack.Peek().GetKind() != ValueKind.Array)
							{
								throw new FormatException(StringTable2.GetString(-582799066));
							}
						}
						// AddArray is called through IRecordValue with the pending key, which is
						// null inside an array.
						IRecordValue item2 = stack.Peek().AddArray(key);
						if (!xmlReader.IsEmptyElement)
						{
							stack.Push(item2);
						}
						key = null;
					}
					else if (xmlReader.Name == StringTable2.GetString(-582799088))
					{
						// A value in a dictionary needs a preceding key; in an array the key stays
						// null.
						if (key == null && stack.Peek().GetKind() == ValueKind.Dictionary)
						{
							throw new FormatException(StringTable2.GetString(-582799075));
						}
						// Read moves to the text node; an empty element is not read past and adds
						// an empty string.
						if (xmlReader.IsEmptyElement || xmlReader.Read())
						{
							((IRecordIndexer)stack.Peek()).AddValue(key, xmlReader.Value);
						}
						key = null;
					}
					else if (xmlReader.Name == StringTable2.GetString(-582799156))
					{
						if (key == null && stack.Peek().GetKind() == ValueKind.Dictionary)
						{
							throw new FormatException(StringTable2.GetString(-582799138));
						}
						// Read moves the reader to the text node whose Value is parsed. If
						// TryParseInt fails, the exception message embeds the offending text
						// between two fixed fragments.
						if (xmlReader.Read())
						{
							int num;
							// Non-numeric text throws rather than being skipped.
							if (NumberParser.TryParseInt(xmlReader.Value, out num))
							{
								((IRecordIndexer)stack.Peek()).AddValue(key, num);
							}
							else
							{
								throw new FormatException(StringTable2.GetString(-582799218) + xmlReader.Value + StringTable2.GetString(-582799256));
							}
						}
						key = null;
					}
					else if (xmlReader.Name == StringTable2.GetString(-582799248))
					{
						if (key == null && stack.Peek().GetKind() == ValueKind.Dictionary)
						{
							throw new FormatException(StringTable2.GetString(-582799233));
						}
						if (xmlReader.Read())
						{
							double num2;
							// NumberStyles.Float permits surrounding white space, a leading sign,
							// a decimal point and an exponent but not thousands separators, so
							// 1.5e3 can be read while 1,500 cannot.
							if (NumberParser.TryParseDouble(xmlReader.Value, NumberStyles.Float, out num2))
							{
								((IRecordIndexer)stack.Peek()).AddValue(key, num2);
							}
							else
							{
								throw new FormatException(StringTable2.GetString(-582799218) + xmlReader.Value + StringTable2.GetString(-582799256));
							}
						}
						key = null;
					}
					else if (xmlReader.Name == StringTable2.GetString(-582799320))
					{
						// Booleans carry no text, so no Read is needed; the element name alone
						// gives the value.
						if (key == null && stack.Peek().GetKind() == ValueKind.Dictionary)
						{
							throw new FormatException(StringTable2.GetString(-582799305));
						}
						((IRecordIndexer)stack.Peek()).AddValue(key, true);
						key = null;
					}
					else if (xmlReader.Name == StringTable2.GetString(-582797337))
					{
						if (key == null && stack.Peek().GetKind() == ValueKind.Dictionary)
						{
							throw new FormatException(StringTable2.GetString(-582799305));
						}
						((IRecordIndexer)stack.Peek()).AddValue(key, false);
						key = null;
					}
					else if (xmlReader.Name == StringTable2.GetString(-582797325))
					{
						if (key == null && stack.Peek().GetKind() == ValueKind.Dictionary)
						{
							throw new FormatException(StringTable2.GetString(-582797314));
						}
						// DateTime.Parse with the invariant culture throws FormatException itself
						// on text it cannot read, instead of the parse-and-throw pattern used for
						// numbers.
						if (xmlReader.Read())
						{
							((IRecordIndexer)stack.Peek()).AddValue(key, DateTime.Parse(xmlReader.Value, CultureInfo.InvariantCulture));
						}
						key = null;
					}
					else if (xmlReader.Name == StringTable2.GetString(-582796314))
					{
						if (key == null && stack.Peek().GetKind() == ValueKind.Dictionary)
						{
							throw new FormatException(StringTable2.GetString(-582797397));
						}
						// Convert.FromBase64String throws FormatException on invalid Base64; an
						// empty element has an empty Value, which decodes to an empty byte array.
						if (xmlReader.IsEmptyElement || xmlReader.Read())
						{
							((IRecordIndexer)stack.Peek()).AddValue(key, Convert.FromBase64String(xmlReader.Value));
						}
						key = null;
					}
				}
			}
			// An unclosed container at the end of input throws.
			if (stack.Count > 0)
			{
				throw new FormatException(StringTable2.GetString(-582797420));
			}
			// A document with no root element reaches the constructor with a null root, which
			// throws there.
			result = new ConfigDocument(rootValue, version);
		}
		catch (Exception)
		{
			throw;
		}
		return result;
	}

	private static bool TryPopContainer(Stack<IRecordValue> stack, string elementName, string containerName, ValueKind kind)
	{
		if (elementName != containerName)
		{
			return false;
		}
		if (stack != null && stack.Count > 0 && stack.Peek().GetKind() == kind)
		{
			stack.Pop();
			return true;
		}
		throw new FormatException(StringTable2.GetString(-582797447) + containerName + StringTable2.GetString(-582797490));
	}

	public static ConfigDocument LoadFromString(string content)
	{
		// Both null and empty content throw ArgumentNullException.
		if (string.IsNullOrEmpty(content))
		{
			throw new ArgumentNullException(StringTable2.GetString(-582797526));
		}
		// The StringReader is disposed in the finally block even when Load throws, since Load
		// leaves its reader open.
		TextReader textReader = new StringReader(content);
		ConfigDocument result;
		try
		{
			result = ConfigDocument.Load(textReader);
		}
		finally
		{
			IDisposable disposable = textReader;
			if (disposable != null)
			{
				disposable.Dispose();
			}
		}
		return result;
	}

	private static XmlWriterSettings CreateWriterSettings(bool indent)
	{
		XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
		// XmlWriterSettings.Encoding applies to stream output; when writing to a TextWriter or
		// StringBuilder, the target's own encoding is used, so StringBuilder output declares
		// UTF-16.
		xmlWriterSettings.Encoding = Encoding.UTF8;
		xmlWriterSettings.Indent = indent;
		// IndentChars and NewLineChars are used only when indent is true.
		xmlWriterSettings.IndentChars = StringTable2.GetString(-582797519);
		xmlWriterSettings.NewLineChars = Environment.NewLine;
		return xmlWriterSettings;
	}

	public static void WriteDocument(TextWriter textWriter, bool indent, IRecordValue value)
	{
		if (textWriter == null)
		{
			throw new ArgumentNullException(StringTable2.GetString(-582797508));
		}
		// Disposing the XmlWriter flushes it into the TextWriter; CloseOutput keeps its default of
		// false, so the caller's writer stays open.
		using (XmlWriter xmlWriter = XmlWriter.Create(textWriter, ConfigDocument.CreateWriterSettings(indent)))
		{
			ConfigDocument.WriteRoot(xmlWriter, value);
		}
	}

	public static void WriteDocument(StringBuilder builder, bool indent, IRecordValue value)
	{
		if (builder == null)
		{
			throw new ArgumentNullException(StringTable2.GetString(-582797508));
		}
		using (XmlWriter xmlWriter = XmlWriter.Create(builder, ConfigDocument.CreateWriterSettings(indent)))
		{
			ConfigDocument.WriteRoot(xmlWriter, value);
		}
	}

	/// <summary>
	/// Output shape: an XML declaration, the DOCTYPE, then a root element with a version attribute
	/// that wraps exactly one element tree written by WriteValue.
	/// </summary>
	public static void WriteRoot(XmlWriter writer, IRecordValue value)
	{
		if (writer == null)
		{
			throw new ArgumentNullException(StringTable2.GetString(-582797559));
		}
		writer.WriteStartDocument();
		// Emits the DOCTYPE that Load accepts because its reader allows DTDs.
		writer.WriteDocType(StringTable2.GetString(-582798865), StringTable2.GetString(-582797542), StringTable2.GetString(-582797631), null);
		writer.WriteStartElement(StringTable2.GetString(-582798865));
		// Always writes the fixed string-table version, not formatVersion.
		writer.WriteAttributeString(StringTable2.GetString(-582798442), StringTable2.GetString(-582797638));
		ConfigDocument.WriteValue(writer, value);
		writer.WriteEndElement();
		writer.WriteEndDocument();
	}

	/// <summary>
	/// Recurses depth first, so the nesting depth of the tree sets the call-stack depth, and each
	/// container is closed before its siblings are written.
	/// </summary>
	private static void WriteValue(XmlWriter writer, IRecordValue value)
	{
		switch (value.GetKind())
		{
		case ValueKind.Dictionary:
			writer.WriteStartElement(StringTable2.GetString(-582798952));
			// Each entry writes a key element followed by its value, the order Load expects.
			foreach (KeyValuePair<string, IRecordValue> entry in ((IRecordIndexer)value).GetEntries())
			{
				writer.WriteStartElement(StringTable2.GetString(-582798939));
				writer.WriteString(entry.Key);
				writer.WriteEndElement();
				ConfigDocument.WriteValue(writer, entry.Value);
			}
			writer.WriteEndElement();
			break;
		case ValueKind.Array:
			writer.WriteStartElement(StringTable2.GetString(-582799014));
			// Array elements are written without key elements, matching Load, which leaves the key
			// null for values inside arrays.
			foreach (IRecordValue element in value.GetElements())
			{
				ConfigDocument.WriteValue(writer, element);
			}
			writer.WriteEndElement();
			break;
		case ValueKind.Binary:
			writer.WriteStartElement(StringTable2.GetString(-582796314));
			// WriteBase64 encodes the whole byte array as Base64 text, which Load decodes back
			// with Convert.FromBase64String.
			writer.WriteBase64(value.GetBinary(), 0, value.GetBinary().Length);
			writer.WriteEndElement();
			break;
		case ValueKind.Boolean:
			// A boolean is written as an empty true or false element.
			if (value.GetBoolean())
			{
				writer.WriteStartElement(StringTable2.GetString(-582799320));
			}
			else
			{
				writer.WriteStartElement(StringTable2.GetString(-582797337));
			}
			writer.WriteEndElement();
			break;
		case ValueKind.DateTime:
			writer.WriteStartElement(StringTable2.GetString(-582797325));
			// The format string comes from the string table; Load reads the text back with
			// DateTime.Parse under the invariant culture, so a round trip depends on that format
			// being parseable.
			writer.WriteString(value.GetDateTime().ToString(StringTable2.GetString(-582797696), CultureInfo.InvariantCulture));
			writer.WriteEndElement();
			break;
		case ValueKind.String:
			writer.WriteStartElement(StringTable2.GetString(-582799088));
			writer.WriteString(value.GetValueString());
			writer.WriteEndElement();
			break;
		case ValueKind.FloatingNumber:
			writer.WriteStartElement(StringTable2.GetString(-582799248));
			// Floats and integers are both written from GetValueString, so the text Load has to
			// parse back is whatever that method produces for the stored number.
			writer.WriteString(value.GetValueString());
			writer.WriteEndElement();
			break;
		case ValueKind.IntegerNumber:
			writer.WriteStartElement(StringTable2.GetString(-582799156));
			writer.WriteString(value.GetValueString());
			writer.WriteEndElement();
			break;
		// Any other kind throws instead of writing an element.
		default:
			throw new InvalidOperationException(StringTable2.GetString(-582797688) + value.GetKind() + StringTable2.GetString(-582797755));
		}
	}
}
