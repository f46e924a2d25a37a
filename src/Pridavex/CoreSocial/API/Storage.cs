using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Keeps every file path under one root folder; the folder is created when the store is built, so
/// later file calls need not check it.
/// </summary>
internal sealed class DirectoryStore : IDisposable, ILogWriter
{
    private readonly string _rootPath;

#region Public Members

    public DirectoryStore(String storageFilesystemPath) :
        this(GetStorageCoreFilesystemPath(), storageFilesystemPath)
    {
    }

    /// <summary>
    /// An empty storage path makes the core path the root; only the core path is required.
    /// </summary>
    public DirectoryStore(String coreFilesystemPath, String storageFilesystemPath)
    {
        if (string.IsNullOrEmpty(coreFilesystemPath))
        {
            throw new ArgumentNullException(@"coreFilesystemPath");
        }

        if (string.IsNullOrEmpty(storageFilesystemPath))
        {
            // Null or empty subfolder: the store works straight in the core folder, as CreateStore
            // does by passing null.
            _rootPath = coreFilesystemPath;
        }
        else
        {
            _rootPath = Path.Combine(coreFilesystemPath, storageFilesystemPath);
        }
 
        // Make sure that the directory is already there.
        if (!Directory.Exists(_rootPath))
        {
            Directory.CreateDirectory(_rootPath);
        }
    }

#endregion
#region ILogWriter

    private static String GetStorageCoreFilesystemPath()
    {
        return PlatformInfo.GetDataPath();
    }

    public bool FileExists(String filename)
    {
        var fullPath = Path.Combine(_rootPath, filename);
        return File.Exists(fullPath);
    }

    public Stream OpenFileForReading(String filename)
    {
        var fullPath = Path.Combine(_rootPath, filename);
        return File.OpenRead(fullPath);
    }

    public StreamReader OpenTextFileForReading(String filename)
    {
        var fullPath = Path.Combine(_rootPath, filename);
        return File.OpenText(fullPath);
    }

    public Stream CreateFileForWriting(String filename)
    {
        var fullPath = Path.Combine(_rootPath, filename);
        return File.Create(fullPath, 4096);
    }

    public StreamWriter CreateText(String filename)
    {
        var fullPath = Path.Combine(_rootPath, filename);
        return File.CreateText(fullPath);
    }

    public void DeleteFile(String filenameOrPattern)
    {
        if (filenameOrPattern != null && filenameOrPattern.IndexOfAny(StoreProvider.WildcardChars) >= 0)
        {
            string filterDirectory = Path.Combine(_rootPath, Path.GetDirectoryName(filenameOrPattern));
            // Directory.GetFiles throws if the folder of the pattern does not exist; only the
            // per-file delete below swallows errors.
            string[] candidates = Directory.GetFiles(filterDirectory, Path.GetFileName(filenameOrPattern));
            foreach (string candidate in candidates)
            {
                DeleteFileInternal(candidate);
            }
        }
        else
        {
            string evalPath = Path.Combine(_rootPath, filenameOrPattern);
            DeleteFileInternal(evalPath);
        }
    }

    /// <summary>
    /// A missing file is skipped and a file the process may not delete is left in place; neither
    /// case is reported to the caller.
    /// </summary>
    private static void DeleteFileInternal(string path)
    {
        if (File.Exists(path))
        {
            try
            {
                File.Delete(path);
            }
            catch (UnauthorizedAccessException) 
            {
            }
        }
    }

    public Boolean DirectoryExists(String path)
    {
        var fullPath = Path.Combine(_rootPath, path);
        return Directory.Exists(fullPath);
    }

    public void CreateDirectory(String path)
    {
        var fullPath = Path.Combine(_rootPath, path);

        if (!Directory.Exists(fullPath))
        {
            Directory.CreateDirectory(fullPath);
        }
    }

    /// <summary>
    /// Removes the folder with all its contents; a path that is not an existing folder is a no-op.
    /// </summary>
    public void DeleteDirectory(String path)
    {
        var fullPath = Path.Combine(_rootPath, path);

        // Make sure that the path is a directory.
        if (Directory.Exists(fullPath))
        {
            // Delete the directory and the containing files recursively.
            Directory.Delete(fullPath, true);
        }
    }

#endregion
#region IDisposable

    public void Dispose()
    {
        GC.SuppressFinalize(this);
    }

#endregion
}

internal sealed class ConfigValue : Money
{
    private object _value;
    private bool _isEnabled;

    internal ConfigValue(IValueBag settingsMessage) : base(settingsMessage)
    {
        if (settingsMessage == null)
        {
            throw new ArgumentNullException("settingsMessage");
        }

        // Both keys are checked in turn, so when both are present the second one's value wins.
        if (settingsMessage.Contains(StringTable2.GetString(-582811424)))
        {
            _value = settingsMessage.Get(StringTable2.GetString(-582811424)).GetValue();
        }

        if (settingsMessage.Contains(StringTable2.GetString(-582809676)))
        {
            _value = settingsMessage.Get(StringTable2.GetString(-582809676)).GetValue();
        }
    }

    internal object GetValue()
    {
        return _value;
    }

    public bool IsEnabled()
    {
        return _isEnabled;
    }
}

internal static class StoreProvider
{
    private static ILogWriter _defaultContext;

    public static readonly char[] WildcardChars = new char[] { '*', '?' };

    /// <summary>
    /// The first store made is cached and returned from then on; CreateStore replaces that cached
    /// store for every later caller.
    /// </summary>
    public static ILogWriter GetStore()
    {
        if (_defaultContext != null)
        {
            return _defaultContext;
        }

        var context = new DirectoryStore("PridaVex@1.0.0");
        _defaultContext = context;
        return context;
    }

    public static ILogWriter CreateStore(String rootPath)
    {
        var context = new DirectoryStore(rootPath, null);
        _defaultContext = context;
        return context;
    }
}
