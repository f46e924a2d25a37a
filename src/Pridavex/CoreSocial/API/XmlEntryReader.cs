using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

#region XmlEntryReader

internal static class XmlEntryReader
{
    #region Public Members

    /// <summary>
    /// Null or empty input throws before any parsing; the reader is disposed even when parsing
    /// fails.
    /// </summary>
    public static StoredCookie[] ReadEntriesFromString(String xmlString, String locale)
    {
        if (string.IsNullOrEmpty(xmlString))
        {
            throw new ArgumentNullException(@"xmlString");
        }

        TextReader textReader = new StringReader(xmlString);
        try
        {
            return ReadEntries(textReader, locale);
        }
        finally
        {
            textReader.Dispose();
        }
    }

    /// <summary>
    /// Reads each Credential element into one entry; fields are kept per element and cleared at its
    /// end tag, so values never leak into the next entry.
    /// </summary>
    public static StoredCookie[] ReadEntries(TextReader textReader, String locale)
    {
        if (null == textReader)
        {
            throw new ArgumentNullException(@"textReader");
        }

        var settings = new XmlReaderSettings();

        settings.IgnoreComments = true;
        settings.IgnoreProcessingInstructions = true;
        settings.IgnoreWhitespace = true;

        // Accumulator to hold the extracted entries.
        var unexpandedCredentials = new List<StoredCookie>();

        // Credential parameters.
        bool inCredential = false;
        string username = null;
        string password = null;
        string identifierUrl = null;
        string accessToken = null;
        string language = null;
        string domain = null;
        DateTime expiration = DateTime.MinValue;
        bool validated = false;

        try
        {
            using (var xmlReader = XmlReader.Create(textReader , settings))
            {
                while (xmlReader.Read())
                {
                    switch (xmlReader.NodeType)
                    {
                    case XmlNodeType.Element:
                        // A Credential start tag only opens a block; its fields are read from
                        // child elements while the block stays open.
                        if (@"Credential" == xmlReader.Name)
                        {
                            inCredential = true;
                        }
                        else if (inCredential)
                        {
                            // Each field tag moves the reader onto its text node; when a tag
                            // repeats within one block, the last value counts.
                            if (@"Username" == xmlReader.Name)
                            {
                                // read last username value.
                                username = ReadOrDefault(xmlReader);
                            }
                            else if (@"Password" == xmlReader.Name)
                            {
                                // read last password value.
                                password = ReadOrDefault(xmlReader);
                            }
                            else if(@"IdentifierURL" == xmlReader.Name)
                            {
                                identifierUrl = ReadOrDefault(xmlReader);
                            }
                            else if (@"AccessToken" == xmlReader.Name)
                            {
                                accessToken = ReadOrDefault(xmlReader);
                            }
                            else 
                            {
                                // An Expiration that is missing or fails to parse stays
                                // DateTime.MinValue.
                                if (@"Expiration" == xmlReader.Name)
                                {
                                    // read last expiration value.
                                    expiration = ReadOrDefault(xmlReader, DateTime.MinValue);
                                }

                                if (@"Option" == xmlReader.Name && xmlReader.HasAttributes)
                                {
                                    // Option supplies the language and domain from its attributes;
                                    // a missing attribute keeps the earlier value.
                                    if (xmlReader.MoveToAttribute(@"xml:lang") && xmlReader.ReadAttributeValue())
                                    {
                                        // current locale language.
                                        language = xmlReader.Value;
                                    }

                                    if (xmlReader.MoveToAttribute(@"Domain") && xmlReader.ReadAttributeValue())
                                    {
                                        domain = xmlReader.Value;
                                    }
                                }

                                // The validated flag is read only from a Type element whose
                                // xml:lang matches the given locale, ignoring case; a null locale
                                // leaves it false.
                                if (@"Type" == xmlReader.Name && xmlReader.HasAttributes && xmlReader.MoveToAttribute(@"xml:lang") && xmlReader.ReadAttributeValue() 
                                    && locale != null && 0 == string.Compare(xmlReader.Value, locale, StringComparison.InvariantCultureIgnoreCase))
                                {
                                    if (xmlReader.MoveToElement() && !xmlReader.IsEmptyElement && xmlReader.Read())
                                    {
                                        validated = String.Compare(@"true", xmlReader.Value, StringComparison.InvariantCultureIgnoreCase) == 0;
                                    }
                                }
                            }
                        }
                        break;
                    case XmlNodeType.EndElement:
                        // End of "Credential" element occured.
                        if (@"Credential" == xmlReader.Name)
                        {
                            // Blocks with no user name or no password are dropped without error.
                            if (!string.IsNullOrEmpty(username) && !string.IsNullOrEmpty(password))
                            {
                                unexpandedCredentials.Add(new StoredCookie(username,
                                                                           password,
                                                                           identifierUrl,
                                                                           language,
                                                                           domain,
                                                                           accessToken,
                                                                           expiration,
                                                                           validated));
                            }

                            // reset stuff
                            inCredential = false;
                            username = null;
                            password = null;
                            identifierUrl = null;
                            language = null;
                            domain = null;
                            accessToken = null;
                            expiration = DateTime.MinValue;
                            validated = false;
                        }
                        break;
                    }
                }
            }

            // Entries come back in the order set by the entry type's own comparison, not in file
            // order.
            unexpandedCredentials.Sort();
            return unexpandedCredentials.ToArray();
        }
        catch (Exception)
        {
            throw;
        }
    }

    private static String ReadOrDefault(XmlReader xmlReader, String defaultValue)
    {
        if (xmlReader.Read())
        {
            return xmlReader.Value;
        }

        return defaultValue;
    }

    private static String ReadOrDefault(XmlReader xmlReader)
    {
        if (!xmlReader.IsEmptyElement && xmlReader.Read())
        {
            return xmlReader.Value;
        }

        return null;
    }
    
    /// <summary>
    /// Any parse failure, including a null text from an empty element, gives the default.
    /// </summary>
    private static DateTime ReadOrDefault(XmlReader xmlReader, DateTime defaultValue)
    {
        try
        {
            return DateTime.Parse(ReadOrDefault(xmlReader));    
        }
        catch
        {
            return defaultValue;
        }
    }

    #endregion
}
#endregion
