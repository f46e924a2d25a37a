/*
 * Low-level helpers for JSON-like text: escaping strings for output, and scanning an ICharSource
 * for whitespace, numbers, letters, quoted strings and comments. Each scanner takes one character
 * per IsEmpty call and reports its outcome as a ParseResult instead of throwing. The scanners that
 * check AtEnd return Error when input runs out. Unicode escapes in string literals are gathered
 * four digits at a time in a StringBuilder the caller passes or that is created fresh.
 */
using System;
using System.IO;
using System.Text;

internal static class JsonTextHelper
{

	/// <summary>
	/// These must match the switch cases in Escape and WriteEscaped exactly, because a string
	/// containing none of these skips the switch and is emitted unchanged.
	/// </summary>
	private static readonly char[] EscapedChars = new char[7] { '"', '\\', '\b', '\t', '\r', '\n', '\f' };

	public static ICharSource CreateStringReader(string text)
	{
		return new StringLineReader(text);
	}

	public static ICharSource CreateTextReader(TextReader reader)
	{
		if (reader == null)
		{
			throw new ArgumentNullException(StringTable2.art(-582797775));
		}
		return new TextStreamReader(reader);
	}

	internal static string Escape(string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			return text;
		}
		// Null, empty or already-plain text comes back as the same instance without building a new
		// string. Otherwise each listed character becomes its table replacement, and everything
		// else, '/' included, is copied as is.
		if (text.IndexOfAny(EscapedChars) < 0)
		{
			return text;
		}
		StringBuilder builder = new StringBuilder();
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			switch (c)
			{
			case '"':
				builder.Append(StringTable2.art(-582801272));
				continue;
			case '\b':
				builder.Append(StringTable2.art(-582801263));
				continue;
			case '\t':
				builder.Append(StringTable2.art(-582801250));
				continue;
			case '\r':
				builder.Append(StringTable2.art(-582801305));
				continue;
			case '\n':
				builder.Append(StringTable2.art(-582801300));
				continue;
			case '\f':
				builder.Append(StringTable2.art(-582801291));
				continue;
			case '\\':
				builder.Append(StringTable2.art(-582801277));
				continue;
			}
			builder.Append(c);
		}
		return builder.ToString();
	}

	internal static void WriteEscaped(TextWriter writer, string text)
	{
		// Writes nothing for null or empty text, and text with no escapable character in a single
		// call.
		if (string.IsNullOrEmpty(text))
		{
			return;
		}
		if (text.IndexOfAny(EscapedChars) < 0)
		{
			writer.Write(text);
			return;
		}
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			switch (c)
			{
			case '"':
				writer.Write(StringTable2.art(-582801272));
				continue;
			case '\b':
				writer.Write(StringTable2.art(-582801263));
				continue;
			case '\t':
				writer.Write(StringTable2.art(-582801250));
				continue;
			case '\r':
				writer.Write(StringTable2.art(-582801305));
				continue;
			case '\n':
				writer.Write(StringTable2.art(-582801300));
				continue;
			case '\f':
				writer.Write(StringTable2.art(-582801291));
				continue;
			case '\\':
				writer.Write(StringTable2.art(-582801277));
				continue;
			}
			writer.Write(c);
		}
	}

	internal static ParseResult SkipWhitespace(ICharSource source)
	{
		int count;
		return SkipWhitespaceCounted(source, out count);
	}

	/// <summary>
	/// Counts whitespace until the first non-whitespace character, which ends the scan with Ok. If
	/// input runs out first the result is Error, so whitespace-only input reports Error, with count
	/// holding what was seen.
	/// </summary>
	internal static ParseResult SkipWhitespaceCounted(ICharSource source, out int count)
	{
		count = 0;
		while (true)
		{
			char c = source.IsEmpty();
			if (source.AtEnd())
			{
				return ParseResult.Error;
			}
			if (!char.IsWhiteSpace(c))
			{
				break;
			}
			count++;
		}
		return ParseResult.Ok;
	}

	/// <summary>
	/// Keeps digits, signs, '.', 'e' and 'E' in any order, so text like "1-e." is collected as is.
	/// It never checks AtEnd and always returns Ok.
	/// </summary>
	internal static ParseResult ReadNumber(ICharSource source, StringBuilder builder)
	{
		while (true)
		{
			char c = source.IsEmpty();
			if (!char.IsDigit(c) && c != '-' && c != '+' && c != '.' && c != 'e' && c != 'E')
			{
				break;
			}
			builder.Append(c);
		}
		return ParseResult.Ok;
	}

	/// <summary>
	/// Like ReadNumber but keeps only digits, '+' and '-'.
	/// </summary>
	internal static ParseResult ReadSignedDigits(ICharSource source, StringBuilder builder)
	{
		while (true)
		{
			char c = source.IsEmpty();
			if (!char.IsDigit(c) && c != '-' && c != '+')
			{
				break;
			}
			builder.Append(c);
		}
		return ParseResult.Ok;
	}

	/// <summary>
	/// Exactly four digits make one char: fewer gives IncompleteUnicodeCharacter, more gives
	/// InvalidUnicodeCharacter. They parse as hexadecimal, so "00e9" becomes 233 and appends 'é'.
	/// clear empties hexDigits for the next escape.
	/// </summary>
	private static ParseResult AppendUnicodeChar(StringBuilder target, StringBuilder hexDigits, bool clear)
	{
		if (hexDigits.Length < 4)
		{
			return ParseResult.IncompleteUnicodeCharacter;
		}
		if (hexDigits.Length > 4)
		{
			return ParseResult.InvalidUnicodeCharacter;
		}
		int code;
		if (!NumberParser.TryParseIntLenient(hexDigits.ToString(), out code))
		{
			return ParseResult.InvalidEscapeSequence;
		}
		target.Append(Convert.ToChar(code));
		if (clear)
		{
			hexDigits.Remove(0, hexDigits.Length);
		}
		return ParseResult.Ok;
	}

	/// <summary>
	/// A character found in the table string is stored, and the fourth one emits the char and ends
	/// the escape. Any other character ends it at once and hands the held digits to
	/// AppendUnicodeChar, which rejects a count below four.
	/// </summary>
	private static ParseResult AccumulateHexDigit(char c, StringBuilder target, StringBuilder hexDigits, out bool pending)
	{
		if (StringTable2.art(-582801342).IndexOf(c) >= 0)
		{
			hexDigits.Append(c);
			if (hexDigits.Length == 4)
			{
				pending = false;
				return AppendUnicodeChar(target, hexDigits, true);
			}
			pending = true;
			return ParseResult.Ok;
		}
		pending = false;
		return AppendUnicodeChar(target, hexDigits, true);
	}

	internal static ParseResult ReadStringLiteral(ICharSource source, StringBuilder target, StringBuilder hexDigits, bool singleLine, out int line, out int column)
	{
		bool escaped = false;
		bool inUnicode = false;
		if (hexDigits == null)
		{
			hexDigits = new StringBuilder();
		}
		line = source.Line;
		column = source.Column;
		while (true)
		{
			if (!inUnicode)
			{
				line = source.Line;
				column = source.Column;
			}
			char c = source.IsEmpty();
			if (source.AtEnd())
			{
				return ParseResult.Error;
			}
			if (singleLine && (c == '\r' || c == '\n'))
			{
				return ParseResult.UnexpectedCharacterInString;
			}
			if (inUnicode)
			{
				ParseResult result = AccumulateHexDigit(c, target, hexDigits, out inUnicode);
				if (result != ParseResult.Ok)
				{
					return result;
				}
				continue;
			}
			if (c == '\\' && !escaped)
			{
				escaped = true;
			}
			else if (escaped)
			{
				// Accepted after a backslash: n, r, t, f, b, u or U, slash, backslash, double
				// quote and single quote. Anything else returns InvalidEscapeSequence.
				switch (c)
				{
				case 'n':
					target.Append('\n');
					break;
				case 'r':
					target.Append('\r');
					break;
				case 't':
					target.Append('\t');
					break;
				case '/':
					target.Append('/');
					break;
				case '\\':
					target.Append('\\');
					break;
				case 'f':
					target.Append('\f');
					break;
				case 'b':
					target.Append('\b');
					break;
				case 'u':
				case 'U':
					inUnicode = true;
					break;
				case '"':
					target.Append('"');
					break;
				case '\'':
					target.Append('\'');
					break;
				default:
					return ParseResult.InvalidEscapeSequence;
				}
				escaped = false;
			}
			else
			{
				if (c == '"')
				{
					break;
				}
				target.Append(c);
			}
		}
		if (inUnicode)
		{
			return AppendUnicodeChar(target, hexDigits, false);
		}
		return ParseResult.Ok;
	}

	internal static ParseResult ReadLetters(ICharSource source, StringBuilder builder)
	{
		while (true)
		{
			char c = source.IsEmpty();
			if (!char.IsLetter(c))
			{
				break;
			}
			builder.Append(c);
		}
		return ParseResult.Ok;
	}

	internal static ParseResult SkipComment(ICharSource source, bool block)
	{
		if (block)
		{
			char current = '\0';
			char previous;
			do
			{
				previous = current;
				current = source.IsEmpty();
				if (source.AtEnd())
				{
					return ParseResult.Error;
				}
			}
			while (previous != '*' || current != '/');
			return ParseResult.Ok;
		}
		char c;
		do
		{
			c = source.IsEmpty();
			if (source.AtEnd())
			{
				return ParseResult.Error;
			}
		}
		while (c != '\r' && c != '\n');
		return ParseResult.Ok;
	}

	/// <summary>
	/// Removes leading, then trailing whitespace in place. The backward scan never tests index 0,
	/// since the first pass left a non-whitespace character there. Example: "  ab \n" becomes "ab
	/// \n", the scan stops at 'b' (index 1), and Remove(2, 2) leaves "ab".
	/// </summary>
	internal static void TrimWhitespace(StringBuilder builder)
	{
		if (builder == null)
		{
			return;
		}
		int i;
		for (i = 0; i < builder.Length && char.IsWhiteSpace(builder[i]); i++)
		{
		}
		if (i > 0)
		{
			builder.Remove(0, i);
		}
		int length = builder.Length;
		if (length <= 0)
		{
			return;
		}
		for (i = length - 1; i > 0 && char.IsWhiteSpace(builder[i]); i--)
		{
		}
		i++;
		if (i != length)
		{
			builder.Remove(i, length - i);
		}
	}
}
