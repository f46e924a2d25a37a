using System;
using System.IO;
using System.Text;

/// <summary>
/// Reads characters from a string and tracks a zero-based line and column; a null text reads as
/// empty.
/// </summary>
internal sealed class StringLineReader : ICharSource
{
    private readonly string _text;
    private int _line;
    private int _column;
    private readonly int _length;
    private bool _lineBreakPending;
    private int _position;

    public StringLineReader(string text)
    {
        _text = text ?? string.Empty;
        _length = _text.Length;
        _line = 0;
        // Position and column start at -1, so the first Read lands on index 0 and column 0.
        _column = -1;
        _position = -1;
    }

    /// <summary>
    /// After the last character, Read keeps returning '\0' and the position stops at the length.
    /// </summary>
    public char Read()
    {
        if (!AtEnd)
        {
            _position++;
        }

        // The line count moves on only when the character after a '\n' is read, so the '\n' itself
        // still counts on its own line.
        AdvanceLine();

        if (_position < _length)
        {
            char current = _text[_position];
            _lineBreakPending = current == '\n';
            _column++;
            return current;
        }

        return '\0';
    }

    /// <summary>
    /// Returns text up to a line break without the break; "\r\n" is taken as one break. Trailing
    /// text with no break is returned, but an empty end gives null.
    /// </summary>
    public string ReadLine()
    {
        if (AtEnd)
        {
            return null;
        }

        AdvanceLine();

        var builder = new StringBuilder();
        _position++;
        while (_position < _length)
        {
            _column++;
            char current = _text[_position];
            if (current == '\r' || current == '\n')
            {
                char next = _position + 1 < _length ? _text[_position + 1] : '\0';
                if (current == '\r' && next == '\n')
                {
                    _position++;
                    _column++;
                }

                // A lone '\r' ends the line but does not advance the line count.
                _lineBreakPending = current == '\n' || next == '\n';
                return builder.ToString();
            }

            builder.Append(current);
            _position++;
        }

        if (builder.Length <= 0)
        {
            return null;
        }

        return builder.ToString();
    }

    public char Current
    {
        get
        {
            if (_position < 0 || _position >= _length)
            {
                return '\0';
            }

            return _text[_position];
        }
    }

    public bool IsEmpty
    {
        get { return string.IsNullOrEmpty(_text); }
    }

    public bool AtEnd
    {
        get { return _position >= _length; }
    }

    public int Line
    {
        get { return _line; }
    }

    public int Column
    {
        get { return _column; }
    }

    private void AdvanceLine()
    {
        if (_lineBreakPending)
        {
            _lineBreakPending = false;
            _column = -1;
            _line++;
        }
    }
}

/// <summary>
/// Same contract as StringLineReader over a TextReader; emptiness is fixed by a single Peek at
/// construction.
/// </summary>
internal sealed class TextStreamReader : ICharSource
{
    private readonly TextReader _reader;
    private int _line;
    private int _column;
    private char _current;
    private bool _atEnd;
    private readonly bool _isEmpty;
    private bool _lineBreakPending;

    public TextStreamReader(TextReader reader)
    {
        if (reader == null)
        {
            throw new ArgumentNullException(StringTable2.GetString(-582797775));
        }

        _reader = reader;
        _line = 0;
        _column = -1;
        _current = '\0';
        _atEnd = false;
        _isEmpty = _reader.Peek() == -1;
    }

    public char Read()
    {
        // -1 from the reader marks the end; Current then reads '\0'.
        int value = _reader.Read();
        AdvanceLine();
        _atEnd = value == -1;
        if (!_atEnd)
        {
            _current = (char)value;
            _lineBreakPending = _current == '\n';
            _column++;
        }
        else
        {
            _current = '\0';
        }

        return _current;
    }

    /// <summary>
    /// Unlike the string reader, every break here, even a lone '\r', moves the line count on at the
    /// next read.
    /// </summary>
    public string ReadLine()
    {
        AdvanceLine();
        if (_atEnd)
        {
            return null;
        }

        var builder = new StringBuilder();
        while (true)
        {
            int value = _reader.Read();
            _atEnd = value == -1;
            if (_atEnd)
            {
                _current = '\0';
                break;
            }

            _current = (char)value;
            _column++;
            if (_current == '\r' || _current == '\n')
            {
                if (_current == '\r' && _reader.Peek() == '\n')
                {
                    _reader.Read();
                    _current = '\n';
                    _column++;
                }

                _lineBreakPending = true;
                return builder.ToString();
            }

            builder.Append(_current);
        }

        if (builder.Length <= 0)
        {
            return null;
        }

        return builder.ToString();
    }

    public char Current
    {
        get { return _current; }
    }

    public bool IsEmpty
    {
        get { return _isEmpty; }
    }

    public bool AtEnd
    {
        get { return _atEnd; }
    }

    public int Line
    {
        get { return _line; }
    }

    public int Column
    {
        get { return _column; }
    }

    private void AdvanceLine()
    {
        if (_lineBreakPending)
        {
            _lineBreakPending = false;
            _column = -1;
            _line++;
        }
    }
}
