using System;
using System.Collections.Generic;

internal sealed class PageSet : NamedObject
{
    private Dictionary<string, RankEntry> _pageDictionary;
    private Dictionary<string, StringTable> _tableDictionary;
    private StringTable _table;

    private RankEntry[] _pages;
    private string[] _pageNames;
    private string[] _keys;

    internal PageSet(ConfigDocument document, IList<StringTable> tables)
        : this (document != null ? document.GetNamedChild(StringTable2.Get(-582806403)).Text() : null,
                document != null ? ParsePages(document.GetNamedChild(StringTable2.Get(-582806494))) : null,
                tables)
    {
    }

    internal PageSet(IValueBag node, IList<StringTable> tables)
        : this((node != null ? node.Child(StringTable2.Get(-582806483)).Text() : null),
               (node != null ? ParsePages(node.Child(StringTable2.Get(-582806510))) : null),
               tables)
    {
    }

    internal PageSet(IValueBag valueNode)
        : base(valueNode != null && valueNode.HasChild(StringTable2.Get(-582797173)) ? valueNode.Child(StringTable2.Get(-582797173)).Text() : ((valueNode != null && valueNode.HasChild(StringTable2.Get(-582806483))) ? valueNode.Child(StringTable2.Get(-582806483)).Text() : null),
               valueNode)
    {
    }

    internal PageSet(string key, List<RankEntry> pages, IList<StringTable> tables)
        : base(key)
    {
        SetupPages(pages, tables);
    }

    private void SetupPages(List<RankEntry> pages, IList<StringTable> tables)
    {
        _pageDictionary = new Dictionary<string, RankEntry>();

        if (pages == null)
        {
            SetPages(new RankEntry[0]);
            SetPageNames(new string[0]);
        }
        else
        {
            foreach (RankEntry page in pages)
            {
                page.SetOwner(this);
                _pageDictionary.Add(page.Identifier(), page);
            }

            SetPages(pages.ToArray());

            SetPageNames(new string[GetPages().Length]);
            _pageDictionary.Keys.CopyTo(GetPageNames(), 0);
        }

        _tableDictionary = new Dictionary<string, StringTable>();

        if (tables != null && tables.Count > 0)
        {
            foreach (StringTable table in tables)
            {
                _tableDictionary.Add(table.Key(), table);
            }

            _table = tables[0];

            string[] keys = new string[tables.Count];
            for (int i = 0; i < keys.Length; i++)
            {
                keys[i] = tables[i].Key();
            }
            SetKeys(keys);
        }
        else
        {
            _table = new StringTable(StringTable2.Get(-582806497), string.Empty);
            _tableDictionary.Add(_table.Key(), _table);

            SetKeys(new string[] { _table.Key() });
        }
    }

    public RankEntry[] GetPages()
    {
        return _pages;
    }

    private void SetPages(RankEntry[] pages)
    {
        _pages = pages;
    }

    public int GetPageCount()
    {
        return GetPages().Length;
    }

    public string[] GetPageNames()
    {
        return _pageNames;
    }

    private void SetPageNames(string[] pageNames)
    {
        _pageNames = pageNames;
    }

    public string GetActiveKey()
    {
        if (_table == null)
        {
            return null;
        }

        return _table.Key();
    }

    public void SelectTable(string key)
    {
        if (!_tableDictionary.ContainsKey(key))
        {
            throw new ArgumentException(StringTable2.Get(-582808599));
        }

        _table = _tableDictionary[key];
    }

    public string[] GetKeys()
    {
        return _keys;
    }

    private void SetKeys(string[] keys)
    {
        _keys = keys;
    }

    public RankEntry FindPage(string name)
    {
        return GetPageByName(name);
    }

    public RankEntry GetPageAt(int index)
    {
        if (index < 0 || index >= GetPages().Length)
        {
            return null;
        }

        return GetPages()[index];
    }

    public string GetDefaultTitle()
    {
        return RankEntry.GetKindTagA();
    }

    public string GetDefaultDescription()
    {
        return RankEntry.GetKindTagB();
    }

    public RankEntry GetPageByName(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            throw new ArgumentNullException(StringTable2.Get(-582797173));
        }

        return _pageDictionary[name];
    }

    internal ArchiveItem[] WrapPages()
    {
        ArchiveItem[] items = new ArchiveItem[GetPages().Length];
        int count = 0;
        foreach (RankEntry page in GetPages())
        {
            items[count++] = new ArchiveItem(page);
        }

        return items;
    }

    internal string ResolveString(string tableKey, string key)
    {
        if (string.IsNullOrEmpty(tableKey))
        {
            return _table.GetValue(key);
        }
        else
        {
            return _tableDictionary[tableKey].GetValue(key);
        }
    }

    internal static PageSet Load(string resourceString, string fallbackResourceString, IList<StringTable> tables)
    {
        ConfigDocument document = null;

        try
        {
            if (!string.IsNullOrEmpty(resourceString) && (resourceString[0] == '<'))
            {
                document = ConfigDocument.LoadFromString(resourceString);
            }
        }
        catch (Exception)
        {
        }

        if (document != null)
        {
            return new PageSet(document, tables);
        }

        IValueBag values = null;
        try
        {
            JsonParser parser = new JsonParser();
            values = parser.Parse(resourceString);
        }
        catch (Exception)
        {
        }

        if (values != null)
        {
            if (values.HasChild(StringTable2.Get(-582805807)) && values.HasChild(StringTable2.Get(-582806510)))
            {
                return new PageSet(values);
            }
            else
            {
                return new PageSet(values, tables);
            }
        }

        throw new ArgumentException(StringTable2.Get(-582808621), StringTable2.Get(-582802429));
    }

    private static List<RankEntry> ParsePages(IRecordValue node)
    {
        if (node == null || node.Kind() != RecordKind.List)
        {
            return null;
        }
        List<RankEntry> list = new List<RankEntry>();
        foreach (IRecordValue childNode in node.Children())
        {
            list.Add(new RankEntry(childNode, list.Count, true));
        }
        list.Sort();
        return list;
    }

    private static List<RankEntry> ParsePages(IValueBag node)
    {
        if (node == null)
        {
            return null;
        }
        List<RankEntry> list = new List<RankEntry>();
        foreach (IValueBag currentNode in node.Children())
        {
            list.Add(new RankEntry(currentNode, list.Count, true));
        }
        list.Sort();
        return list;
    }

    internal override void Deserialize(IValueBag pagesNode)
    {
        IValueBag pageArrayNode = pagesNode.Child(StringTable2.Get(-582806510), (IValueBag)null);
        if (pageArrayNode != null && pageArrayNode.IsNull())
        {
            List<RankEntry> pageList = new List<RankEntry>();
            List<StringTable> tableList = new List<StringTable>();
            foreach (IValueBag currentPage in pageArrayNode.Children())
            {
                RankEntry page = new RankEntry(currentPage, pageList.Count, false);

                IValueBag tableNodes = currentPage.Child(StringTable2.Get(-582808656), (IValueBag)null);

                if (tableNodes != null && tableNodes.IsNull())
                {
                    foreach (IValueBag currentTable in tableNodes.Children())
                    {
                        MergeTable(tableList, currentTable, page.Identifier());
                    }
                }

                AddDefaultEntry(tableList, currentPage, page.Identifier());

                pageList.Add(page);
            }

            pageList.Sort();
            SetupPages(pageList, tableList);
        }
    }

    private void AddDefaultEntry(List<StringTable> tableList, IValueBag pageNode, string pageName)
    {
        if (string.IsNullOrEmpty(pageName))
        {
            return;
        }

        string value = pageNode.Child(StringTable2.Get(-582804298), (string)null).Text();
        string name = pageNode.Child(StringTable2.Get(-582808700), (string)null).Text();

        StringTable table = FindTable((IEnumerable<StringTable>)tableList, StringTable2.Get(-582806497));

        if (table == null)
        {
            table = new StringTable(StringTable2.Get(-582806497), string.Empty);
            tableList.Add(table);
        }

        table.AddEntry(pageName, value, name, true);
    }

    private static void MergeTable(List<StringTable> tableList, IValueBag tableNode, string pageName)
    {
        StringTable table = new StringTable(tableNode, pageName);
        StringTable existing = FindTable((IEnumerable<StringTable>)tableList, table.Key());
        if (existing != null)
        {
            existing.Merge(table, false);
            return;
        }
        tableList.Add(table);
    }

    private static StringTable FindTable(IEnumerable<StringTable> tables, string key)
    {
        foreach (StringTable table in tables)
        {
            if (table.MatchesKey(key))
            {
                return table;
            }
        }
        return null;
    }

    internal override void Serialize(ICommandSession session)
    {
        throw new InvalidOperationException(StringTable2.Get(-582806377));
    }
}
