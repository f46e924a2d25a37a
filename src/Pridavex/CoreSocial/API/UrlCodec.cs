/*
 * URL and form encoding helpers, plus parsers for header dictionaries. EscapeUrl and UrlDecode
 * hand off to Unity's WWW, while UrlEncode and UrlDecodeForm do the work inline. Encoding keeps
 * ASCII letters, digits and a fixed set of punctuation. Form decoding turns '+' into a space and
 * each valid two-hex-digit escape into one char. The header helpers look up fixed keys and return
 * null, HttpStatusCode.OK or a looked-up default when a header is missing or empty.
 */
using UnityEngine;
using System;
using System.Net;
using System.Text;
using System.Collections.Generic;

internal static class UrlCodec
{
	private static readonly char[] EncodedMarkers = new char[]
	{
		'+',
		'%'
	};

	public static string EscapeUrl(string value)
	{
		return WWW.EscapeURL(value);
	}

	/// <summary>
	/// Returns null for null or empty input, and the same string when every char is already
	/// unreserved. Space becomes '+', other unsafe chars become '%' plus each UTF-8 byte value
	/// formatted by the looked-up format string.
	/// </summary>
	public static string UrlEncode(string value)
	{
		if (string.IsNullOrEmpty(value))
		{
			return null;
		}
		// Spaces count as unsafe here, so a string containing one is rebuilt. Example: "a b!"
		// becomes "a+b!".
		if (!RequiresEncoding(value))
		{
			return value;
		}
		StringBuilder stringBuilder = new StringBuilder();
		for (int i = 0; i < value.Length; i++)
		{
			if (value[i] == ' ')
			{
				stringBuilder.Append('+');
			}
			else if (IsUnsafe(value[i]))
			{
				// The char is written as its UTF-8 bytes; a surrogate pair is encoded together.
				int len = (char.IsHighSurrogate(value[i]) && i + 1 < value.Length && char.IsLowSurrogate(value[i + 1])) ? 2 : 1;
				foreach (byte b in Encoding.UTF8.GetBytes(value.Substring(i, len)))
				{
					stringBuilder.Append('%').Append(b.ToString(StringTable2.Get(-582787236)));
				}
				// Skips the low surrogate that was just encoded with its pair; for a single char
				// len is 1 and i does not move.
				i += len - 1;
			}
			else
			{
				stringBuilder.Append(value[i]);
			}
		}
		return stringBuilder.ToString();
	}

	private static bool IsUnsafe(char c)
	{
		// Safe chars are ASCII letters, digits and ! ' ( ) * - . _ ~. Everything else, including
		// space and every non-ASCII char, is unsafe.
		return (c < '0' || c > '9') && (c < 'A' || c > 'Z') && (c < 'a' || c > 'z') && c != '!' && c != '\'' && c != '(' && c != ')' && c != '*' && c != '-' && c != '.' && c != '_' && c != '~';
	}

	private static bool RequiresEncoding(string value)
	{
		if (string.IsNullOrEmpty(value))
		{
			return false;
		}
		for (int i = 0; i < value.Length; i++)
		{
			if (IsUnsafe(value[i]))
			{
				return true;
			}
		}
		return false;
	}

	public static string UrlDecode(string value)
	{
		return WWW.UnEscapeURL(value);
	}

	public static string UrlDecodeForm(string value)
	{
		if (string.IsNullOrEmpty(value))
		{
			return null;
		}
		// With no '+' or '%' there is nothing to decode, and the input is returned unchanged.
		if (value.IndexOfAny(EncodedMarkers) < 0)
		{
			return value;
		}
		StringBuilder stringBuilder = new StringBuilder();
		for (int i = 0; i < value.Length; i++)
		{
			if (value[i] == '+')
			{
				stringBuilder.Append(' ');
			}
			else if (value[i] == '%' && i < value.Length - 2)
			{
				// The guard needs two chars after '%', so a '%' in the last two positions is
				// copied as is. The high nibble is shifted by 4: "%41" gives (4<<4)+1 = 65, which
				// is 'A'. A non-hex digit makes HexValue throw.
				char c = (char)((HexValue(value[i + 1]) << 4) + HexValue(value[i + 2]));
				// "%00" gives 0, so the '%' is kept and its two digits are then copied as plain
				// chars on the next iterations.
				if (c > '\0')
				{
					stringBuilder.Append(c);
					i += 2;
				}
				else
				{
					stringBuilder.Append(value[i]);
				}
			}
			else
			{
				stringBuilder.Append(value[i]);
			}
		}
		return stringBuilder.ToString();
	}

	private static int HexValue(char c)
	{
		if (c >= '0' && c <= '9')
		{
			return c - '0';
		}
		if (c >= 'a' && c <= 'f')
		{
			// '\n' is 10, so 'a'..'f' map to 10..15; uppercase works the same way below.
			return c - 'a' + '\n';
		}
		if (c >= 'A' && c <= 'F')
		{
			return c - 'A' + '\n';
		}
		throw new ArgumentOutOfRangeException(StringTable2.Get(-582802933), StringTable2.Get(-582787291) + c + StringTable2.Get(-582795338));
	}

	public static string GetMimeType(Dictionary<string, string> headers)
	{
		if (headers == null)
		{
			return null;
		}
		// The first header's value is returned whole, even when null or empty; only the second
		// header is cut at ';'. Example: "text/html; x" gives "text/html".
		if (headers.ContainsKey(StringTable2.Get(-582787308)))
		{
			return headers[StringTable2.Get(-582787308)];
		}
		if (headers.ContainsKey(StringTable2.Get(-582787349)))
		{
			string text = headers[StringTable2.Get(-582787349)];
			if (string.IsNullOrEmpty(text))
			{
				return null;
			}
			int num = text.IndexOf(';');
			if (num >= 0)
			{
				return text.Substring(0, num);
			}
			return text;
		}
		return null;
	}

	public static Encoding GetCharset(Dictionary<string, string> headers)
	{
		if (headers != null && headers.ContainsKey(StringTable2.Get(-582787349)))
		{
			string text = headers[StringTable2.Get(-582787349)];
			if (string.IsNullOrEmpty(text))
			{
				return null;
			}
			int num = text.IndexOf(StringTable2.Get(-582787330));
			if (num < 0)
			{
				return null;
			}
			// Moves 8 chars past the start of the marker, then takes the text up to the next ';'
			// or the end and trims it.
			num += 8;
			int num2 = text.IndexOf(';', num);
			string text2 = (num2 >= 0) ? text.Substring(num, num2 - num) : text.Substring(num);
			text2 = text2.Trim();
			if (!string.IsNullOrEmpty(text2))
			{
				// Encoding.GetEncoding throws for a name it does not recognise.
				return Encoding.GetEncoding(text2);
			}
			return null;
		}
		return null;
	}

	public static HttpStatusCode GetStatusCode(Dictionary<string, string> headers)
	{
		if (headers != null && headers.ContainsKey(StringTable2.Get(-582787383)))
		{
			string text = headers[StringTable2.Get(-582787383)];
			if (string.IsNullOrEmpty(text))
			{
				return HttpStatusCode.OK;
			}
			string value;
			// Only the text before the first space is parsed; "404 Not Found" gives 404. A
			// non-numeric value falls through to OK.
			int num = text.IndexOf(' ');
			if (num < 0)
			{
				value = text;
			}
			else
			{
				value = text.Substring(0, num);
			}
			int num2;
			if (int.TryParse(value, out num2))
			{
				return (HttpStatusCode)num2;
			}
		}
		return HttpStatusCode.OK;
	}

	public static string GetStatusMessage(Dictionary<string, string> headers)
	{
		if (headers != null && headers.ContainsKey(StringTable2.Get(-582787383)))
		{
			string text = headers[StringTable2.Get(-582787383)];
			if (string.IsNullOrEmpty(text))
			{
				return null;
			}
			int num = text.IndexOf(' ');
			if (num >= 0)
			{
				// Returns the text after the first space; a value that ends with its only space
				// yields null, and a value with no space is returned whole.
				if (num < text.Length - 1)
				{
					return text.Substring(num + 1);
				}
				return null;
			}
			else
			{
				return text;
			}
		}
		// A missing header gives a looked-up default string, while an empty header gives null.
		return StringTable2.Get(-582787366);
	}
}
