/*
 * Turns a score into text using string templates kept in a key/value configuration. Construction
 * loads built-in defaults for each template element, then overwrites or adds entries from an
 * optional configuration string or stream. scoreAsString maps a ScoreFormat to a template element
 * and resolves it through the IValueResolver implementation. That implementation parses the
 * template once, caches the result, and the parsed writer then fills a StringBuilder. The
 * configuration also holds indexed entries under plain numeric keys and under keys with a fixed
 * prefix; GetKeyNames and GetFormatNames collect these and cache them on their first call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using Pridavex.CoreSocial.API.Model;

[DefaultMember("Item")]
internal sealed class ScoreFormatter : IValueResolver
{
    /// <summary>
    /// The reference is readonly but the contents are not: construction clears the node, writes the
    /// defaults and then merges the entries supplied by the caller.
    /// </summary>
    private readonly ConfigNode _configuration;
    /// <summary>
    /// Created lazily by Resolve. It is keyed by the element enum's name, not by the configuration
    /// key, so two elements that share a key still get separate entries.
    /// </summary>
    private Dictionary<String, IReportWriter> _compiledConfigurations;
    /// <summary>
    /// Shared by all instances and filled once by the static constructor.
    /// </summary>
    private static readonly ScoreFormat[] _formats;
    /// <summary>
    /// Built on the first GetFormatNames call and reused afterwards, even if the configuration
    /// changes.
    /// </summary>
    private String[] _articles;
    /// <summary>
    /// Built on the first GetKeyNames call and reused afterwards.
    /// </summary>
    private String[] _subjects;
    /// <summary>
    /// The number of prefixed names GetFormatNames returns; it is 0 for the parameterless
    /// constructor.
    /// </summary>
    private readonly UInt32 _defaultArrayCount;

    static ScoreFormatter()
    {
        _formats = createFormats();
    }

    /// <summary>
    /// With no configuration and a count of 0, only the defaults apply and GetFormatNames returns
    /// an empty array.
    /// </summary>
    internal ScoreFormatter() : this((String)null, 0)
    {
    }

    internal ScoreFormatter(String formatterConfiguration, uint defaultArrayCount)
    {
        _defaultArrayCount = defaultArrayCount;
        _configuration = new ConfigNode();
        loadFactoryDefaults();
        // Null or empty input leaves only the defaults.
        if (!string.IsNullOrEmpty(formatterConfiguration))
        {
            ConfigNode formatterTemplate = ConfigNode.Parse(formatterConfiguration);
            mergeWithFactoryTemplate(formatterTemplate);
        }
    }

    internal ScoreFormatter(Stream stream, uint defaultArrayCount)
    {
        _defaultArrayCount = defaultArrayCount;
        _configuration = new ConfigNode();
        loadFactoryDefaults();
        // An empty stream is skipped. Reading Length requires a seekable stream.
        if ((stream != null) && (stream.Length > 0))
        {
            TextReader stringReader = new StreamReader(stream);
            try
            {
                ConfigNode formatterTemplate = ConfigNode.Parse(stringReader);
                mergeWithFactoryTemplate(formatterTemplate);
            }
            finally
            {
                // Disposing the StreamReader also disposes the caller's stream.
                stringReader.Dispose();
            }
        }
    }

    public int GetEntryCount()
    {
        return _configuration.Count();
    }

    public string[] GetFormatNames()
    {
        if (_articles != null)
        {
            return _articles;
        }
        // Each slot falls back to its index as text when the prefixed name is missing. For
        // example, a count of 3 with a prefixed entry only for 1 gives {"0", that name, "2"}.
        _articles = new String[_defaultArrayCount];
        for (uint i = 0; i < _defaultArrayCount; ++i)
        {
            String article = GetIndexedName(i, null);
            if (article == null)
            {
                _articles[i] = i.ToString();
            } else
            {
                _articles[i] = article;
            }
        }
        return _articles;
    }

    public string[] GetKeyNames()
    {
        if (_subjects != null)
        {
            return _subjects;
        }
        List<String> result = new List<String>();
        uint index = 0;
        // Scans numeric keys from 0 upward, skipping gaps, and stops at the first missing or empty
        // value past index 10. For example, with entries only at 2 and 12, index 11 ends the scan
        // and only the value at 2 is returned.
        while (true)
        {
            String subject = GetIndexedValue(index, null);
            if (string.IsNullOrEmpty(subject) && (index > 10)) 
            {
                break;
            }
            if (!string.IsNullOrEmpty(subject))
            {
                result.Add(subject);
            }
            ++index;
        }
        _subjects = result.ToArray();
        return _subjects;
    }

    public ScoreFormat[] GetScoreFormats()
    {
        return _formats;
    }

    private void mergeWithFactoryTemplate(ConfigNode formatterTemplate)
    {
        // Entries replace defaults with the same key and add new keys. A null or empty template
        // changes nothing.
        if ((formatterTemplate != null) && (formatterTemplate.Count() > 0))
        {
            foreach (KeyValuePair<String, String>  element in formatterTemplate)
            {
                _configuration.Set(element.Key, element.Value);
            }
        }
    }

    private void loadFactoryDefaults()
    {
        // Clear runs first so that the configuration holds only these defaults before any merge.
        _configuration.Clear();
        setElementWithId(DateFormatCode.FORMAT_DEFAULT, StringTable2.GetString(-582810478));
        setElementWithId(DateFormatCode.FORMAT_ADVANCED_ARG1, StringTable2.GetString(-582810522));
        setElementWithId(DateFormatCode.FORMAT_SCORE, StringTable2.GetString(-582810505));
        setElementWithId(DateFormatCode.FORMAT_LEVEL, StringTable2.GetString(-582810558));
        setElementWithId(DateFormatCode.FORMAT_MODE, StringTable2.GetString(-582800784));
        // LEVELMODE is given the same string-table entry as LEVEL, and SCORELEVEL the same entry
        // as DEFAULT. ADVANCED_ARG2 gets no default of its own, because it shares ARG1's key.
        setElementWithId(DateFormatCode.FORMAT_LEVELMODE, StringTable2.GetString(-582810558));
        setElementWithId(DateFormatCode.FORMAT_SCORELEVEL, StringTable2.GetString(-582810478));
        setElementWithId(DateFormatCode.FORMAT_ADVANCED_BEFORE_REP, StringTable2.GetString(-582810546));
        setElementWithId(DateFormatCode.FORMAT_ADVANCED_AFTER_REP, StringTable2.GetString(-582810534));
        setElementWithId(DateFormatCode.FORMAT_ADVANCED_REPBEFORE, String.Empty);
        setElementWithId(DateFormatCode.FORMAT_ADVANCED_REPAFTER, String.Empty);
        setElementWithId(DateFormatCode.FORMAT_ADVANCED, StringTable2.GetString(-582810591));
        setElementWithId(DateFormatCode.FORMAT_ADVANCED_ESCAPE, StringTable2.GetString(-582810577));
    }

    private void setElementWithId(DateFormatCode elementId, String defaultValue)
    {
        _configuration.Set(idForElement(elementId), defaultValue);
    }

    private static ScoreFormat[] createFormats()
    {
        // The public static members of an enum type are its named values, so the array holds one
        // ScoreFormat per name.
        MemberInfo[] info = typeof(ScoreFormat).GetMembers(BindingFlags.Static | BindingFlags.Public);
        ScoreFormat[] result = new ScoreFormat[info.Length];
        for (int i = 0; i < info.Length; i++)
        {
            result[i] = (ScoreFormat)Enum.Parse(typeof(ScoreFormat), info[i].Name, false);
        }
        return result;
    }

    private static String idForElement(DateFormatCode elementId)
    {
        switch (elementId)
        {
            case DateFormatCode.FORMAT_DEFAULT :
            {
            	return StringTable2.GetString(-582810561);
            }

            case DateFormatCode.FORMAT_LEVELMODE :
            {
            	return StringTable2.GetString(-582810605);
            }

            case DateFormatCode.FORMAT_LEVEL :
            {
            	return StringTable2.GetString(-582779928);
            }

            case DateFormatCode.FORMAT_MODE :
            {
            	return StringTable2.GetString(-582779966);
            }

            case DateFormatCode.FORMAT_SCORELEVEL :
            {
            	return StringTable2.GetString(-582779945);
            }

            case DateFormatCode.FORMAT_SCORE :
            {
            	return StringTable2.GetString(-582779982);
            }

            // ARG1 and ARG2 map to the same configuration key and so share one template string.
            case DateFormatCode.FORMAT_ADVANCED_ARG1 :
            case DateFormatCode.FORMAT_ADVANCED_ARG2 :
            {
            	return StringTable2.GetString(-582780026);
            }

            case DateFormatCode.FORMAT_ADVANCED_ESCAPE :
            {
            	return StringTable2.GetString(-582780003);
            }

            case DateFormatCode.FORMAT_ADVANCED_BEFORE_REP :
            {
            	return StringTable2.GetString(-582780052);
            }

            case DateFormatCode.FORMAT_ADVANCED_AFTER_REP :
            {
            	return StringTable2.GetString(-582780094);
            }

            case DateFormatCode.FORMAT_ADVANCED_REPBEFORE :
            {
            	return StringTable2.GetString(-582780077);
            }

            case DateFormatCode.FORMAT_ADVANCED_REPAFTER :
            {
            	return StringTable2.GetString(-582780122);
            }

            case DateFormatCode.FORMAT_ADVANCED :
            {
            	return StringTable2.GetString(-582780098);
            }

            default :
            {
            	throw new ArgumentOutOfRangeException(StringTable2.GetString(-582803368));
            }
        }

    }

    private static DateFormatCode elementForFormat(ScoreFormat format)
    {
        // Only six formats map to elements, and any other ScoreFormat value throws. The advanced
        // elements are reachable only through IValueResolver.Resolve.
        switch (format)
        {
            case ScoreFormat.Default :
            {
            	return DateFormatCode.FORMAT_DEFAULT;
            }

            case ScoreFormat.ScoreOnly :
            {
            	return DateFormatCode.FORMAT_SCORE;
            }

            case ScoreFormat.LevelAndMode :
            {
            	return DateFormatCode.FORMAT_LEVELMODE;
            }

            case ScoreFormat.LevelOnly :
            {
            	return DateFormatCode.FORMAT_LEVEL;
            }

            case ScoreFormat.ModeOnly :
            {
            	return DateFormatCode.FORMAT_MODE;
            }

            case ScoreFormat.ScoreAndLevel :
            {
            	return DateFormatCode.FORMAT_SCORELEVEL;
            }

            default :
            {
            	throw new ArgumentOutOfRangeException(StringTable2.GetString(-582803368));
            }
        }
    }

    public String GetIndexedValue(uint index, string defaultArticle)
    {
        String result;
        // Plain numeric keys: index 3 looks up "3".
        if (_configuration.TryGet(index.ToString(), out result))
        {
            return result;
        }
        return defaultArticle;
    }

    public String GetIndexedValue(uint index)
    {
        return GetIndexedValue(index, null);
    }

    public String GetIndexedName(uint index, string defaultString)
    {
        String result;
        // The key is the fixed prefix followed by the index, so index 3 looks up the prefix then
        // "3".
        if (_configuration.TryGet(StringTable2.GetString(-582780146) + index, out result))
        {
            return result;
        }
        return defaultString;
    }
    public String GetIndexedName(uint index)
    {
        return GetIndexedName(index, null);
    }

    internal bool containsFormat(String format)
    {
        return _configuration.Contains(format);
    }

    internal bool tryGetFormat(String format, out String value)
    {
        return _configuration.TryGet(format, out value);
    }

    internal String GetValue(String format)
    {
        return _configuration.Get(format);
    }

    internal String ToSerializedString()
    {
        return _configuration.ToString();
    }

    public String scoreAsString(MediaSegment score)
    {
        return scoreAsString(score, ScoreFormat.Default);
    }

    public String scoreAsString(MediaSegment score, ScoreFormat format)
    {
        if (score == null)
        {
            throw new ArgumentNullException(StringTable2.GetString(-582805689));
        }
        StringBuilder result = new StringBuilder();
        // A format outside the six mapped values throws from elementForFormat before anything is
        // written.
        IReportWriter element = getElementForFormat(format);
        // The writer receives this formatter, which implements IValueResolver.
        element.WriteReport(this, score, result);
        return result.ToString();
    }

    private string getTemplateStringForScoreFormat(ScoreFormat format)
    {
        // Chains format to element, element to configuration key, and key to template text.
        return _configuration.Get(idForElement(elementForFormat(format)));
    }

    internal String GetLocalizedText(DateFormatCode elementId)
    {
        return _configuration.Get(idForElement(elementId));
    }

    private IReportWriter getElementForFormat(ScoreFormat format)
    {
        return ((IValueResolver)this).Resolve(elementForFormat(format));
    }

    /// <summary>
    /// Parses the template for an element once and caches it by element, so later configuration changes
    /// are not picked up for that element.
    /// </summary>
    IReportWriter IValueResolver.Resolve(DateFormatCode elementId)
    {
        // Holds the configuration key, not the template text; the text is fetched in each case
        // below.
        String templateString = idForElement(elementId);
        String cacheKey = elementId.ToString();
        IReportWriter scoreTemplateElement;
        if ((_compiledConfigurations != null) && (_compiledConfigurations.TryGetValue(cacheKey, out scoreTemplateElement)))
        {
            return scoreTemplateElement;
        }
        switch (elementId)
        {
            // ARG1 and ARG2 read the same template but are parsed with the flag false and true
            // respectively, and they are cached under different keys.
            case DateFormatCode.FORMAT_ADVANCED_ARG1 :
            {
                scoreTemplateElement = FormatParser.ParseWithFlag(_configuration.Get(templateString), this, false);
                break;
            }
            case DateFormatCode.FORMAT_ADVANCED_ARG2 :
            {
                scoreTemplateElement = FormatParser.ParseWithFlag(_configuration.Get(templateString), this, true);
                break;
            }
            default :
            {
                scoreTemplateElement = FormatParser.Parse(_configuration.Get(templateString), this);
                break;
            }
        }
        if (_compiledConfigurations == null)
        {
            _compiledConfigurations = new Dictionary<String, IReportWriter>();
        }
        // Either branch stores the parsed writer, replacing any entry added for this key while
        // parsing.
        if (!(_compiledConfigurations.ContainsKey(cacheKey)))
        {
            _compiledConfigurations.Add(cacheKey, scoreTemplateElement);
        } else
        {
            _compiledConfigurations[cacheKey] = scoreTemplateElement;
        }
        return scoreTemplateElement;
    }

    String IValueResolver.Describe(DateFormatCode elementId)
    {
        return GetLocalizedText(elementId);
    }

    String IValueResolver.Resolve(uint index)
    {
        // Returns the prefixed name for the index, or null when it is missing.
        return GetIndexedName(index, null);
    }

    String IValueResolver.Format(uint index)
    {
        // Returns the plain indexed value, or null when it is missing.
        return GetIndexedValue(index, null);
    }
}
