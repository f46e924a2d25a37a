/*
 * Writes JSON text to a TextWriter and checks that calls arrive in a valid order by keeping a
 * stack of IndentWriter scopes, each tagged with a JsonTokenKind. StartObject and
 * CommitTransaction push Object and Array scopes, and BeginTransaction and EndArray pop them.
 * UnbindNamed writes a member name and pushes a MemberValue scope, which the next value, object or
 * array consumes. BindNamed writes a whole name-value pair into the open object, while WriteValue
 * needs an array or a pending member on top. The Bind overloads walk values recursively through
 * these same calls. The indent and compact flags choose which separators IndentWriter writes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

internal sealed class DateTimeTicks : IDisposable, IParameterBinder, IDataBinder, IKeyedBinder, ICommandSession
{
	#region Fields

	private readonly TextWriter m_writer;
	/// <summary>
	/// The top scope decides which write calls are legal and what separator comes before the next
	/// token; an empty stack means no container is open.
	/// </summary>
	private readonly Stack<IndentWriter> m_scopes;
	/// <summary>
	/// Starts at 1 and is handed to each new object or array scope before being incremented;
	/// MemberValue scopes take the current depth without incrementing it.
	/// </summary>
	private int m_depth;
	/// <summary>
	/// True only when this instance created its own StringWriter, so Dispose never closes a writer
	/// the caller supplied.
	/// </summary>
	private readonly bool m_ownsWriter;
	/// <summary>
	/// Created lazily by the first BeginList or BeginNamedList and reused after that;
	/// m_parameterList follows the same rule for groups.
	/// </summary>
	private ValueListWrapper m_valueList;
	private ParameterListWrapper m_parameterList;
	private bool m_indent;
	private bool m_compact;

	#endregion Fields

	#region Init

	public DateTimeTicks(TextWriter output)
		: this(output, false)
	{
	}

	/// <summary>
	/// The caller keeps ownership of the writer because m_ownsWriter stays false, so disposing this
	/// instance leaves the writer open.
	/// </summary>
	public DateTimeTicks(TextWriter output, bool indent)
	{
		if (output == null)
		{
			throw new ArgumentNullException(StringTable2.art(-582797508));
		}
		this.m_writer = output;
		this.m_scopes = new Stack<IndentWriter>();
		this.m_depth = 1;
		this.Indent(indent);
	}

	public DateTimeTicks(StringBuilder output)
		: this(output, false)
	{
	}

	/// <summary>
	/// Wraps the builder in an invariant-culture StringWriter that this instance owns; text lands
	/// directly in the caller's builder.
	/// </summary>
	public DateTimeTicks(StringBuilder output, bool indent)
	{
		if (output == null)
		{
			throw new ArgumentNullException(StringTable2.art(-582797508));
		}
		this.m_writer = new StringWriter(output, CultureInfo.InvariantCulture);
		this.m_scopes = new Stack<IndentWriter>();
		this.m_depth = 1;
		this.m_ownsWriter = true;
		this.Indent(indent);
	}

	/// <summary>
	/// Writes into a private StringWriter; read the result with ToString.
	/// </summary>
	public DateTimeTicks(bool indent)
	{
		this.Indent(indent);
		this.m_writer = new StringWriter(CultureInfo.InvariantCulture);
		this.m_scopes = new Stack<IndentWriter>();
		this.m_depth = 1;
		this.m_ownsWriter = true;
	}

	public DateTimeTicks()
	{
		this.m_writer = new StringWriter(CultureInfo.InvariantCulture);
		this.m_scopes = new Stack<IndentWriter>();
		this.m_depth = 1;
		this.m_ownsWriter = true;
	}

	/// <summary>
	/// Passes false, so the finalizer never closes the writer; only Dispose and ExecuteCommand do.
	/// </summary>
	~DateTimeTicks()
	{
		this.Dispose(false);
	}

	#endregion Init

	#region Properties

	/// <summary>
	/// For an internal StringWriter this returns all text written so far; for a caller-supplied
	/// writer it returns whatever that writer's own ToString returns.
	/// </summary>
	public override string ToString()
	{
		if (this.m_writer == null)
		{
			return null;
		}
		return this.m_writer.ToString();
	}

	public bool Indent()
	{
		return this.m_indent;
	}

	public void Indent(bool value)
	{
		m_indent = value;
	}

	public bool Compact()
	{
		return this.m_compact;
	}

	public void Compact(bool value)
	{
		m_compact = value;
	}

	/// <summary>
	/// True only while the scope stack is empty, which is already the case before anything has been
	/// written.
	/// </summary>
	public bool IsComplete
	{
		get
		{
			return this.m_scopes.Count == 0 && this.m_writer != null;
		}
	}

	#endregion Properties

	#region Scope Methods

	/// <summary>
	/// The scope is popped before the check, so a mismatch throws with that scope already removed.
	/// An empty stack counts as Nothing, so EndArray with nothing open throws.
	/// </summary>
	private IndentWriter PopExpected(JsonTokenKind expected)
	{
		JsonTokenKind actual = JsonTokenKind.Nothing;
		IndentWriter scope = null;
		if (this.m_scopes.Count > 0)
		{
			scope = this.m_scopes.Pop();
			actual = scope.GetOptions();
		}
		if (actual != expected)
		{
			throw new OperandMismatchException(expected, actual);
		}
		return scope;
	}

	/// <summary>
	/// Works like PopExpected but leaves the stack unchanged; an empty stack always throws.
	/// </summary>
	private IndentWriter PeekExpected(JsonTokenKind expected)
	{
		if (this.m_scopes.Count == 0)
		{
			throw new OperandMismatchException(expected, JsonTokenKind.Nothing);
		}
		JsonTokenKind actual = this.m_scopes.Peek().GetOptions();
		if (actual != expected)
		{
			throw new OperandMismatchException(expected, actual);
		}
		return this.m_scopes.Peek();
	}

	/// <summary>
	/// Accepts either kind and reports only the first in the exception. It returns null only when
	/// the stack is empty and Nothing was one of the accepted kinds.
	/// </summary>
	private IndentWriter PeekEither(JsonTokenKind first, JsonTokenKind second)
	{
		JsonTokenKind actual = JsonTokenKind.Nothing;
		if (this.m_scopes.Count > 0)
		{
			actual = this.m_scopes.Peek().GetOptions();
		}
		if (actual != first && actual != second)
		{
			throw new OperandMismatchException(first, actual);
		}
		if (this.m_scopes.Count > 0)
		{
			return this.m_scopes.Peek();
		}
		return null;
	}

	/// <summary>
	/// Returns null at the root so that a top-level container is allowed. It throws, passing false,
	/// when the top is the excluded kind, for example an object started straight inside an object
	/// with no member name before it.
	/// </summary>
	private IndentWriter PeekNotOfKind(JsonTokenKind excluded)
	{
		if (this.m_scopes.Count > 0)
		{
			JsonTokenKind actual = this.m_scopes.Peek().GetOptions();
			if (actual == excluded)
			{
				throw new OperandMismatchException(excluded, actual, false);
			}
			return this.m_scopes.Peek();
		}
		return null;
	}

	#endregion Scope Methods

	#region Structure Methods

	/// <summary>
	/// The parent must be an Array or a MemberValue, or there must be no parent. The first root
	/// object gets depth 1 and leaves m_depth at 2.
	/// </summary>
	public void StartObject()
	{
		IndentWriter parent = this.PeekNotOfKind(JsonTokenKind.Object);
		this.m_scopes.Push(new IndentWriter(JsonTokenKind.Object, this.m_depth++));
		if (parent != null)
		{
			// Indentation is suppressed after a member name so the brace stays on the same line as
			// "name":.
			parent.WriteSeparator(this.m_writer, parent.GetOptions() != JsonTokenKind.MemberValue && this.Indent(), this.Compact());
		}
		this.m_writer.Write('{');
	}

	/// <summary>
	/// Closes an object. After popping it, a MemberValue waiting underneath is popped as well, so
	/// the member counts as complete. The closing break is written at the object's own depth before
	/// m_depth drops.
	/// </summary>
	public void BeginTransaction()
	{
		IndentWriter current = this.PopExpected(JsonTokenKind.Object);
		if (this.m_scopes.Count > 0 && this.m_scopes.Peek().GetOptions() == JsonTokenKind.MemberValue)
		{
			this.m_scopes.Pop();
		}
		if (current != null)
		{
			current.WriteClosingBreak(this.m_writer, this.Indent());
		}
		this.m_depth--;
		this.m_writer.Write('}');
	}

	public IKeyedBinder BeginGroup()
	{
		if (this.m_parameterList == null)
		{
			this.m_parameterList = new ParameterListWrapper(this);
		}
		return this.m_parameterList.Open();
	}

	/// <summary>
	/// Writes the member name and colon first, so the opened group becomes that member's value.
	/// </summary>
	public IKeyedBinder BeginNamedGroup(string name)
	{
		if (this.m_parameterList == null)
		{
			this.m_parameterList = new ParameterListWrapper(this);
		}
		this.UnbindNamed(name);
		return this.m_parameterList.Open();
	}

	/// <summary>
	/// Opens an array, pushing an Array scope and writing '['. Unlike StartObject, it reads the
	/// parent without checking its kind.
	/// </summary>
	public void CommitTransaction()
	{
		IndentWriter parent = this.m_scopes.Count > 0 ? this.m_scopes.Peek() : null;
		this.m_scopes.Push(new IndentWriter(JsonTokenKind.Array, this.m_depth++));
		if (parent != null)
		{
			parent.WriteSeparator(this.m_writer, parent.GetOptions() != JsonTokenKind.MemberValue && this.Indent(), this.Compact());
		}
		this.m_writer.Write('[');
	}

	/// <summary>
	/// Mirrors BeginTransaction for arrays, including popping a pending MemberValue.
	/// </summary>
	public void EndArray()
	{
		IndentWriter current = this.PopExpected(JsonTokenKind.Array);
		if (this.m_scopes.Count > 0 && this.m_scopes.Peek().GetOptions() == JsonTokenKind.MemberValue)
		{
			this.m_scopes.Pop();
		}
		if (current != null)
		{
			current.WriteClosingBreak(this.m_writer, this.Indent());
		}
		this.m_depth--;
		this.m_writer.Write(']');
	}

	public IDataBinder BeginList()
	{
		if (this.m_valueList == null)
		{
			this.m_valueList = new ValueListWrapper(this);
		}
		return this.m_valueList.Open();
	}

	public IDataBinder BeginNamedList(string name)
	{
		if (this.m_valueList == null)
		{
			this.m_valueList = new ValueListWrapper(this);
		}
		this.UnbindNamed(name);
		return this.m_valueList.Open();
	}

	#endregion Structure Methods

	#region Named Value Methods

	/// <summary>
	/// Writes a complete "name": value pair in one step without pushing a MemberValue; an Object
	/// must be on top. The name is escaped here, but value is written as given, so callers must
	/// escape or format it first.
	/// </summary>
	private void WriteNamedValue(string name, string value, bool quoted)
	{
		IndentWriter current = this.PeekExpected(JsonTokenKind.Object);
		if (current != null)
		{
			current.WriteSeparator(this.m_writer, this.Indent(), this.Compact());
		}
		this.m_writer.Write('"');
		JsonTextHelper.WriteEscaped(this.m_writer, name);
		this.m_writer.Write('"');
		// Compact mode writes a bare colon; otherwise a separator string from the table is
		// written.
		if (this.Compact())
		{
			this.m_writer.Write(':');
		}
		else
		{
			this.m_writer.Write(StringTable2.art(-582802656));
		}
		if (quoted)
		{
			this.m_writer.Write('"');
		}
		this.m_writer.Write(value);
		if (quoted)
		{
			this.m_writer.Write('"');
		}
	}

	/// <summary>
	/// DBNull, a null string and the nameless overload all write the same unquoted literal.
	/// </summary>
	public void BindNamed(string name, DBNull value)
	{
		this.WriteNamedValue(name, StringTable2.art(-582801361), false);
	}

	public void BindNamed(string name, string value)
	{
		if (value == null)
		{
			this.WriteNamedValue(name, StringTable2.art(-582801361), false);
			return;
		}
		this.WriteNamedValue(name, JsonTextHelper.Escape(value), true);
	}

	public void BindNamed(string name, int value)
	{
		this.WriteNamedValue(name, value.ToString(CultureInfo.InvariantCulture), false);
	}

	public void BindNamed(string name, uint value)
	{
		this.WriteNamedValue(name, value.ToString(CultureInfo.InvariantCulture), false);
	}

	public void BindNamed(string name, long value)
	{
		this.WriteNamedValue(name, value.ToString(CultureInfo.InvariantCulture), false);
	}

	public void BindNamed(string name, ulong value)
	{
		this.WriteNamedValue(name, value.ToString(CultureInfo.InvariantCulture), false);
	}

	public void BindNamed(string name, float value)
	{
		this.WriteNamedValue(name, value.ToString(CultureInfo.InvariantCulture), false);
	}

	public void BindNamed(string name, double value)
	{
		this.WriteNamedValue(name, value.ToString(CultureInfo.InvariantCulture), false);
	}

	public void BindNamed(string name, decimal value)
	{
		this.WriteNamedValue(name, value.ToString(CultureInfo.InvariantCulture), false);
	}

	/// <summary>
	/// The default date format is always quoted.
	/// </summary>
	public void BindNamed(string name, DateTime value)
	{
		this.WriteNamedValue(name, FormatDateTime(value, TimeFormat.Default), true);
	}

	/// <summary>
	/// Quotes come from UsesJsonDateFormat, so the epoch-second, epoch-millisecond and tick formats
	/// are written as bare numbers.
	/// </summary>
	public void BindNamed(string name, DateTime value, TimeFormat format)
	{
		this.WriteNamedValue(name, FormatDateTime(value, format), UsesJsonDateFormat(format));
	}

	public void BindNamed(string name, TimeSpan value)
	{
		this.WriteNamedValue(name, FormatTimeSpan(value), true);
	}

	public void BindNamed(string name, bool value)
	{
		this.WriteNamedValue(name, FormatBoolean(value), false);
	}

	public void BindNamed(string name, Guid value)
	{
		this.WriteNamedValue(name, JsonTextHelper.Escape(FormatGuid(value)), true);
	}

	public void BindNamed(string name)
	{
		this.WriteNamedValue(name, StringTable2.art(-582801361), false);
	}

	/// <summary>
	/// Writes only the name and separator, then pushes a MemberValue that the next WriteValue,
	/// StartObject or CommitTransaction consumes. Calling this twice in a row throws, because the
	/// top is then MemberValue rather than Object.
	/// </summary>
	public void UnbindNamed(string name)
	{
		IndentWriter current = this.PeekExpected(JsonTokenKind.Object);
		current.WriteSeparator(this.m_writer, this.Indent(), this.Compact());
		this.m_scopes.Push(new IndentWriter(JsonTokenKind.MemberValue, this.m_depth));
		this.m_writer.Write('"');
		JsonTextHelper.WriteEscaped(this.m_writer, name);
		this.m_writer.Write('"');
		if (this.Compact())
		{
			this.m_writer.Write(':');
			return;
		}
		this.m_writer.Write(StringTable2.art(-582802656));
	}

	#endregion Named Value Methods

	#region Value Methods

	/// <summary>
	/// At the root the value is written and a Nothing scope with depth -1 is pushed. A second root
	/// value then fails in PeekEither, since Nothing is neither Array nor MemberValue.
	/// </summary>
	private void WriteRawValue(string value, bool quoted)
	{
		if (this.m_scopes.Count == 0)
		{
			this.m_scopes.Push(new IndentWriter(JsonTokenKind.Nothing, -1));
			if (quoted)
			{
				this.m_writer.Write('"');
			}
			this.m_writer.Write(value);
			if (quoted)
			{
				this.m_writer.Write('"');
			}
			return;
		}
		IndentWriter current = this.PeekEither(JsonTokenKind.Array, JsonTokenKind.MemberValue);
		// No indent is written after a member name. Popping the MemberValue afterwards marks the
		// member finished, so the object accepts the next name.
		current.WriteSeparator(this.m_writer, current.GetOptions() != JsonTokenKind.MemberValue && this.Indent(), this.Compact());
		if (current.GetOptions() == JsonTokenKind.MemberValue)
		{
			this.m_scopes.Pop();
		}
		if (quoted)
		{
			this.m_writer.Write('"');
		}
		this.m_writer.Write(value);
		if (quoted)
		{
			this.m_writer.Write('"');
		}
	}

	public void WriteValue(DBNull value)
	{
		this.WriteRawValue(StringTable2.art(-582801361), false);
	}

	public void WriteValue(string value)
	{
		if (value == null)
		{
			this.WriteRawValue(StringTable2.art(-582801361), false);
			return;
		}
		this.WriteRawValue(JsonTextHelper.Escape(value), true);
	}

	public void WriteValue(int value)
	{
		this.WriteRawValue(value.ToString(CultureInfo.InvariantCulture), false);
	}

	public void WriteValue(uint value)
	{
		this.WriteRawValue(value.ToString(CultureInfo.InvariantCulture), false);
	}

	public void WriteValue(long value)
	{
		this.WriteRawValue(value.ToString(CultureInfo.InvariantCulture), false);
	}

	public void WriteValue(ulong value)
	{
		this.WriteRawValue(value.ToString(CultureInfo.InvariantCulture), false);
	}

	public void WriteValue(float value)
	{
		this.WriteRawValue(value.ToString(CultureInfo.InvariantCulture), false);
	}

	public void WriteValue(double value)
	{
		this.WriteRawValue(value.ToString(CultureInfo.InvariantCulture), false);
	}

	public void WriteValue(decimal value)
	{
		this.WriteRawValue(value.ToString(CultureInfo.InvariantCulture), false);
	}

	public void WriteValue(DateTime value)
	{
		this.WriteRawValue(FormatDateTime(value, TimeFormat.Default), true);
	}

	public void WriteValue(DateTime value, TimeFormat format)
	{
		this.WriteRawValue(FormatDateTime(value, format), UsesJsonDateFormat(format));
	}

	public void WriteValue(TimeSpan value)
	{
		this.WriteRawValue(FormatTimeSpan(value), true);
	}

	public void WriteValue(bool value)
	{
		this.WriteRawValue(FormatBoolean(value), false);
	}

	public void WriteValue(Guid value)
	{
		this.WriteRawValue(JsonTextHelper.Escape(FormatGuid(value)), true);
	}

	public void WriteValue()
	{
		this.WriteRawValue(StringTable2.art(-582801361), false);
	}

	/// <summary>
	/// Dispatches on the runtime type through WriteAny, so nested objects, dictionaries and lists
	/// are expanded rather than written with ToString.
	/// </summary>
	public void WriteValue(object value)
	{
		this.WriteAny(value);
	}

	#endregion Value Methods

	#region Format Methods

	internal static string FormatDateTime(DateTime value)
	{
		return FormatDateTime(value, TimeFormat.Default);
	}

	/// <summary>
	/// Converts to UTC first, so a Local or Unspecified DateTime is shifted by the machine's offset
	/// before formatting.
	/// </summary>
	internal static string FormatDateTime(DateTime value, TimeFormat format)
	{
		DateTime utc = value.ToUniversalTime();
		long milliseconds;
		long seconds;
		switch (format)
		{
			case TimeFormat.Default:
				return utc.ToString(StringTable2.art(-582801313), CultureInfo.InvariantCulture);
			case TimeFormat.JavaScript:
				// Gives whole milliseconds since the Unix epoch, for example 1970-01-01 00:00:01.5
				// UTC gives 1500. Non-negative values are wrapped in the table prefix and suffix.
				milliseconds = (utc.Ticks - UnixTime.UnixEpochTicks) / TimeSpan.TicksPerMillisecond;
				if (milliseconds >= 0L)
				{
					return string.Concat(StringTable2.art(-582800832), milliseconds, StringTable2.art(-582800814));
				}
				// Dates before the epoch instead list their components, using the same 1-based
				// month as DateTime.
				string separator = StringTable2.art(-582802647);
				// When the time of day is exactly midnight, only year, month and day are written.
				if (utc.Ticks % TimeSpan.TicksPerDay == 0L)
				{
					return string.Concat(new object[]
					{
						StringTable2.art(-582800832), utc.Year, separator, utc.Month, separator, utc.Day,
						StringTable2.art(-582800814)
					});
				}
				return string.Concat(new object[]
				{
					StringTable2.art(-582800832), utc.Year, separator, utc.Month, separator, utc.Day,
					separator, utc.Hour, separator, utc.Minute, separator, utc.Second,
					separator, utc.Millisecond, StringTable2.art(-582800814)
				});
			case TimeFormat.UnixEpochSeconds:
				// Both epoch formats reject dates before the epoch. Integer division truncates, so
				// 1.9 seconds after the epoch gives 1.
				if (utc.Ticks < UnixTime.UnixEpochTicks)
				{
					throw new FormatException(StringTable2.art(-582802639));
				}
				seconds = (utc.Ticks - UnixTime.UnixEpochTicks) / TimeSpan.TicksPerSecond;
				return seconds.ToString();
			case TimeFormat.UnixEpochMilliseconds:
				if (utc.Ticks < UnixTime.UnixEpochTicks)
				{
					throw new FormatException(StringTable2.art(-582802639));
				}
				milliseconds = (utc.Ticks - UnixTime.UnixEpochTicks) / TimeSpan.TicksPerMillisecond;
				return milliseconds.ToString();
			case TimeFormat.Ticks:
				// Raw UTC ticks with no epoch offset.
				return utc.Ticks.ToString();
			default:
				// Any TimeFormat value not handled above throws rather than falling back to the
				// default.
				throw new FormatException(string.Concat(StringTable2.art(-582802715), format, StringTable2.art(-582797856)));
		}
	}

	/// <summary>
	/// Only the two text forms are quoted; every other format is numeric.
	/// </summary>
	internal static bool UsesJsonDateFormat(TimeFormat format)
	{
		return format == TimeFormat.Default || format == TimeFormat.JavaScript;
	}

	internal static string FormatTimeSpan(TimeSpan value)
	{
		// Uses TimeSpan's standard form, for example 1 day 2 h 3 min 4 s gives 1.02:03:04; callers
		// quote it.
		return value.ToString();
	}

	internal static string FormatBoolean(bool value)
	{
		if (!value)
		{
			return StringTable2.art(-582797337);
		}
		return StringTable2.art(-582799320);
	}

	internal static string FormatGuid(Guid value)
	{
		return value.ToString(StringTable2.art(-582801369));
	}

	#endregion Format Methods

	#region Binding Methods

	/// <summary>
	/// Order matters. Value types are tested first, then null and DBNull. String and char come
	/// before the IEnumerable test so strings are not written as character arrays. IDictionary is
	/// tested before IEnumerable because dictionaries are enumerable too. Integer types match no
	/// branch and reach the final ToString, written unquoted.
	/// </summary>
	private void WriteAny(object value)
	{
		if (value is float)
		{
			this.WriteValue((float)value);
			return;
		}
		if (value is double)
		{
			this.WriteValue((double)value);
			return;
		}
		if (value is decimal)
		{
			this.WriteValue((decimal)value);
			return;
		}
		if (value is DateTime)
		{
			this.WriteValue((DateTime)value);
			return;
		}
		if (value is TimeSpan)
		{
			this.WriteValue((TimeSpan)value);
			return;
		}
		if (value is bool)
		{
			this.WriteValue((bool)value);
			return;
		}
		if (value == null)
		{
			this.WriteValue();
			return;
		}
		if (value is DBNull)
		{
			this.WriteValue();
			return;
		}
		if (value is string || value is char)
		{
			this.WriteValue(value.ToString());
			return;
		}
		if (value is Guid)
		{
			this.WriteValue((Guid)value);
			return;
		}
		// Enums are written as their name in a quoted string, not as their number.
		if (value is Enum)
		{
			this.WriteValue(value.ToString());
			return;
		}
		// A handler writes itself by being given this writer, which takes precedence over any
		// attribute or collection interface.
		IMessageHandler handler = value as IMessageHandler;
		if (handler != null)
		{
			handler.__n7b61ac81a49388edbff00ec3(this);
			return;
		}
		Type type = value.GetType();
		// A type marked with BindingOptions is written as an object of its reflected members, even
		// if it is also a collection.
		BindingOptions options = ReflectionHelper.GetTypeAttribute<BindingOptions>(type);
		if (options != null)
		{
			this.WriteAttributed(value, type, options);
			return;
		}
		IDictionary dictionary = value as IDictionary;
		if (dictionary != null)
		{
			this.Bind(dictionary);
			return;
		}
		IEnumerable enumerable = value as IEnumerable;
		if (enumerable != null)
		{
			this.Bind(enumerable);
			return;
		}
		this.WriteRawValue(value.ToString(), false);
	}

	/// <summary>
	/// Same precedence as WriteAny: handler, then attribute, then a plain array. An empty sequence
	/// gives [].
	/// </summary>
	public void Bind(IEnumerable items)
	{
		if (items == null)
		{
			throw new ArgumentNullException(StringTable2.art(-582799014));
		}
		IMessageHandler handler = items as IMessageHandler;
		if (handler != null)
		{
			handler.__n7b61ac81a49388edbff00ec3(this);
			return;
		}
		Type type = items.GetType();
		BindingOptions options = ReflectionHelper.GetTypeAttribute<BindingOptions>(type);
		if (options != null)
		{
			this.WriteAttributed(items, type, options);
			return;
		}
		this.CommitTransaction();
		foreach (object item in items)
		{
			this.WriteAny(item);
		}
		this.EndArray();
	}

	/// <summary>
	/// Each key's ToString becomes a member name, so two keys with the same string form produce
	/// duplicate names in the output.
	/// </summary>
	public void Bind(IDictionary dictionary)
	{
		if (dictionary == null)
		{
			throw new ArgumentNullException(StringTable2.art(-582802738));
		}
		IMessageHandler handler = dictionary as IMessageHandler;
		if (handler != null)
		{
			handler.__n7b61ac81a49388edbff00ec3(this);
			return;
		}
		Type type = dictionary.GetType();
		BindingOptions options = ReflectionHelper.GetTypeAttribute<BindingOptions>(type);
		if (options != null)
		{
			this.WriteAttributed(dictionary, type, options);
			return;
		}
		this.StartObject();
		foreach (DictionaryEntry entry in dictionary)
		{
			this.UnbindNamed(entry.Key.ToString());
			this.WriteAny(entry.Value);
		}
		this.BeginTransaction();
	}

	public void Bind(IMessageHandler handler)
	{
		if (handler == null)
		{
			throw new ArgumentNullException(StringTable2.art(-582802721));
		}
		handler.__n7b61ac81a49388edbff00ec3(this);
	}

	/// <summary>
	/// A member is skipped only when its attribute has IsRequired set and the value is null. A
	/// non-empty name from the attribute replaces the reflected member name.
	/// </summary>
	private void WriteMember(string name, object value, BindingAttribute attribute)
	{
		if (attribute == null || !attribute.IsRequired || attribute.IsRequired && value != null)
		{
			this.UnbindNamed(attribute == null || string.IsNullOrEmpty(attribute.GetName()) ? name : attribute.GetName());
			this.WriteAny(value);
		}
	}

	/// <summary>
	/// Writes one object: fields first, then properties. Constants and unreadable properties are
	/// skipped. A member with no BindingAttribute is written only when the matching IncludeNull
	/// option is set.
	/// </summary>
	private void WriteAttributed(object value, Type type, BindingOptions options)
	{
		if (value == null)
		{
			throw new ArgumentNullException(StringTable2.art(-582802721));
		}
		if (type == null)
		{
			throw new ArgumentNullException(StringTable2.art(-582802777));
		}
		if (options == null)
		{
			throw new ArgumentNullException(StringTable2.art(-582802765));
		}
		IEnumerable<FieldInfo> fields = ReflectionHelper.GetFieldsWithFlags(type, options.MemberBindingFlags());
		IEnumerable<PropertyInfo> properties = ReflectionHelper.GetPropertiesWithFlags(type, options.MemberBindingFlags());
		this.StartObject();
		foreach (FieldInfo field in fields)
		{
			if (!field.IsLiteral)
			{
				BindingAttribute attribute = ReflectionHelper.GetFieldAttribute<BindingAttribute>(field);
				if (attribute != null || options.IncludeNullFields)
				{
					this.WriteMember(field.Name, field.GetValue(value), attribute);
				}
			}
		}
		foreach (PropertyInfo property in properties)
		{
			if (property.CanRead)
			{
				BindingAttribute attribute = ReflectionHelper.GetPropertyAttribute<BindingAttribute>(property);
				if (attribute != null || options.IncludeNullProperties)
				{
					this.WriteMember(property.Name, property.GetValue(value, null), attribute);
				}
			}
		}
		this.BeginTransaction();
	}

	/// <summary>
	/// A null value, or a plain value such as an int, matches no branch and throws
	/// ArgumentException; only handlers, attributed types, dictionaries and enumerables are
	/// accepted here.
	/// </summary>
	public void Bind(object value)
	{
		IMessageHandler handler = value as IMessageHandler;
		if (handler != null)
		{
			this.Bind(handler);
			return;
		}
		if (value != null)
		{
			Type type = value.GetType();
			BindingOptions options = ReflectionHelper.GetTypeAttribute<BindingOptions>(type);
			if (options != null)
			{
				this.WriteAttributed(value, type, options);
				return;
			}
		}
		IDictionary dictionary = value as IDictionary;
		if (dictionary != null)
		{
			this.Bind(dictionary);
			return;
		}
		IEnumerable enumerable = value as IEnumerable;
		if (enumerable != null)
		{
			this.Bind(enumerable);
			return;
		}
		throw new ArgumentException(StringTable2.art(-582802809), StringTable2.art(-582802721));
	}

	#endregion Binding Methods

	#region IDisposable Members

	/// <summary>
	/// Same effect as Dispose, except the finalizer stays registered.
	/// </summary>
	public void ExecuteCommand()
	{
		this.Dispose(true);
	}

	/// <summary>
	/// Only an owned writer is closed; a caller-supplied writer is left open in every case.
	/// </summary>
	private void Dispose(bool disposing)
	{
		if (disposing && this.m_writer != null && this.m_ownsWriter)
		{
			this.m_writer.Close();
		}
	}

	public void Dispose()
	{
		GC.SuppressFinalize(this);
		this.Dispose(true);
	}

	#endregion IDisposable Members
}
