/// <summary>
/// Compiles a '%'-delimited format string into IReportWriter objects. ParseCore splits the text on
/// '%', keeps the first piece as literal text, and passes each later piece to a handler that turns
/// its leading letter into a renderer and its rest into a literal. Parse uses the standard report
/// letters. ParseWithFlag uses the timer letters and forwards its flag into each timer it creates.
/// A single resulting writer is returned as is; several are wrapped in a SequenceFormatter.
/// </summary>
internal static class FormatParser
{
    private delegate void FormatHandler(string token, IValueResolver resolver, bool flag, System.Collections.Generic.IList<IReportWriter> writers);

    public static IReportWriter Parse(string format, IValueResolver resolver)
    {
        return ParseCore(format, resolver, false, new FormatHandler(AddStandardToken));
    }

    public static IReportWriter ParseWithFlag(string format, IValueResolver resolver, bool flag)
    {
        return ParseCore(format, resolver, flag, new FormatHandler(AddTimeToken));
    }

    private static IReportWriter ParseCore(string format, IValueResolver resolver, bool flag, FormatHandler handler)
    {
        if (string.IsNullOrEmpty(format))
        {
            return new LiteralRenderer(string.Empty);
        }
        if (handler == null)
        {
            return new LiteralRenderer(string.Empty);
        }
        string text = format;
        char[] separators = new char[1]
		{
			'%'
		};
        string[] parts = text.Split(separators);
        // With no '%' there is only one piece, so the whole format is returned as a single literal
        // without calling the handler.
        if (parts.Length == 1)
        {
            return new LiteralRenderer(format);
        }
        System.Collections.Generic.List<IReportWriter> writers = new System.Collections.Generic.List<IReportWriter>();
        // expectToken tracks whether the next piece follows a lone separator. An empty piece there
        // comes from two adjacent separators or a trailing one. For "x%%y" the parts are
        // ["x","","y"], which give literal "x", a literal from the string table, then "y" as plain
        // text because expectToken is false.
        bool expectToken = true;
        if (parts.Length > 0 && !string.IsNullOrEmpty(parts[0]))
        {
            writers.Add(new LiteralRenderer(parts[0]));
        }
        for (int i = 1; i < parts.Length; i++)
        {
            string part = parts[i];
            if (string.IsNullOrEmpty(part) && expectToken)
            {
                writers.Add(new LiteralRenderer(StringTable2.Get(-582789901)));
                expectToken = false;
                continue;
            }
            if (expectToken)
            {
                // Pieces that reach the handler are never empty, since the branch above takes
                // empty pieces, so token[0] in the handlers is always valid.
                handler(part, resolver, flag, writers);
            }
            else
            {
                AddRemainder(part, 0, writers);
            }
            expectToken = true;
        }
        if (writers.Count == 1)
        {
            return writers[0];
        }
        return new SequenceFormatter(writers);
    }

    private static void AddStandardToken(string token, IValueResolver resolver, bool flag, System.Collections.Generic.IList<IReportWriter> writers)
    {
        // The first letter picks the renderer and the rest of the token follows as literal text;
        // for example, "rb" gives a TimestampRenderer followed by literal "b". An unknown letter
        // turns the whole token, letter included, into one literal.
        switch (token[0])
        {
            case 'r':
                writers.Add(new TimestampRenderer());
                break;
            case 'R':
                writers.Add(new PatternFormatter(DateFormatCode.RatingScoresRank));
                break;
            case 'q':
                writers.Add(new RawValueRenderer());
                break;
            case 'Q':
                writers.Add(new PatternFormatter(DateFormatCode.MoneyRatingScoresRank));
                break;
            case 'l':
                writers.Add(new VariableSegment());
                break;
            case 'L':
                writers.Add(new PatternFormatter(DateFormatCode.GlobalLevelRank));
                break;
            case 'm':
                writers.Add(new ReferenceRenderer());
                break;
            case 'M':
                writers.Add(new PatternFormatter(DateFormatCode.GlobalBadgeRank));
                break;
            case 'S':
                writers.Add(new PatternFormatter(DateFormatCode.BuddyRank));
                break;
            case 't':
                writers.Add(new ConditionalRenderer(DateFormatCode.TotalMoneyEarned));
                break;
            case 'T':
                writers.Add(new ConditionalRenderer(DateFormatCode.MoneyRatingScores));
                break;
            default:
                writers.Add(new LiteralRenderer(token));
                return;
        }
        AddRemainder(token, 1, writers);
    }

    private static void AddTimeToken(string token, IValueResolver resolver, bool flag, System.Collections.Generic.IList<IReportWriter> writers)
    {
        int position = 0;
        char c = token[position];
        // An optional leading '0' sets leadingZero for the timer, and a token that is only "0"
        // adds nothing. For "0h:" this yields HoursFormatter(true, flag) followed by literal ":".
        bool leadingZero = false;
        if (c == '0')
        {
            leadingZero = true;
            if (token.Length == 1)
            {
                return;
            }
            position++;
            c = token[position];
        }
        char letter = c;
        switch (letter)
        {
            default:
                if (letter != 's')
                {
                    writers.Add(new LiteralRenderer(token));
                    return;
                }
                writers.Add(new SecondsTimer(leadingZero, flag));
                break;
            case 'h':
                writers.Add(new HoursFormatter(leadingZero, flag));
                break;
            case 'm':
                writers.Add(new MinutesTimer(leadingZero, flag));
                break;
            case 'q':
                writers.Add(new CentisecondsTimer(leadingZero, flag));
                break;
        }
        AddRemainder(token, position + 1, writers);
    }

    private static void AddRemainder(string token, int start, System.Collections.Generic.IList<IReportWriter> writers)
    {
        if (token.Length > start)
        {
            writers.Add(new LiteralRenderer(token.Substring(start)));
        }
    }
}
