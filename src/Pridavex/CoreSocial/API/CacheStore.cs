using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;

internal static partial class CacheStore
{
    private static string CachedUserIdentifier;
    private static byte[] CachedKeyHash;
    private static byte[] CachedInitVectorHash;
    private static Factory<EntryCollection, PageSet> EntryFactory;
    private static Factory<ProfileData, LocalizedAsset> ProfileFactory;
    private static Factory<MediaPlaylist, Session> PlaylistFactory;
    private static object SyncRoot = new object();
    private static readonly string[] PrimaryFiles = new string[] { StringTable2.Get(-582781032), StringTable2.Get(-582781080) };
    private static readonly string[] SecondaryFiles = new string[] { StringTable2.Get(-582781062) };
    private static readonly string[] TertiaryFiles = new string[] { StringTable2.Get(-582781105) };
    private static readonly string[] QuaternaryFiles = new string[] { StringTable2.Get(-582781091) };
    private static readonly string[] QuinaryFiles = new string[] { StringTable2.Get(-582781134) };
    private static readonly string[] SenaryFiles = new string[] { StringTable2.Get(-582781121) };
    private static readonly RijndaelManaged Cipher = new RijndaelManaged();

    public static void ClearAllFiles()
    {
        ClearPrimaryFiles();
        ClearSecondaryFiles();
        ClearTertiaryFiles();
        ClearQuaternaryFiles();
        ClearQuinaryFiles();
        ClearSenaryFiles();
    }

    public static void ClearPrimaryFiles()
    {
        DeleteFiles(PrimaryFiles);
    }

    public static void ClearSecondaryFiles()
    {
        DeleteFiles(SecondaryFiles);
    }

    public static void ClearTertiaryFiles()
    {
        DeleteFiles(TertiaryFiles);
    }

    public static void ClearQuaternaryFiles()
    {
        DeleteFiles(QuaternaryFiles);
    }

    public static void ClearQuinaryFiles()
    {
        DeleteFiles(QuinaryFiles);
    }

    public static void ClearSenaryFiles()
    {
        DeleteFiles(SenaryFiles);
    }

    public static Session LoadDocument(IDispatcher dispatcher, IUserProfile2 firstProfile, IUserProfile2 secondProfile, IUserProfile2 thirdProfile, IUserProfile2 fourthProfile, LocalizedAsset asset)
    {
        LoadContext context = new LoadContext();
        context.Dispatcher = dispatcher;
        context.FirstProfile = firstProfile;
        context.SecondProfile = secondProfile;
        context.ThirdProfile = thirdProfile;
        context.FourthProfile = fourthProfile;
        context.Asset = asset;
        if (context.Asset == null)
        {
            throw new ArgumentNullException("userIdentifier");
        }
        context.ConsumerSecret = null;
        context.ConsumerKey = null;
        string summaryPath = ResolvePath(context.Asset.GetName(), StringTable2.Get(-582781168));
        string documentPath = ResolvePath(context.Asset.GetName(), StringTable2.Get(-582781211));
        context.Result = null;
        if (!Load(summaryPath, context.Asset, new ReadCallback(context.ReadSummary)))
        {
            DeleteFiles(new string[] { summaryPath, documentPath });
            return null;
        }
        if (!Load(documentPath, context.Asset, new ReadCallback(context.ReadDocument)))
        {
            DeleteFiles(new string[] { summaryPath, documentPath });
            return null;
        }
        return context.Result;
    }

    public static void SaveDocument(Session session)
    {
        Save(ResolvePath(session.GetProfile().GetName(), StringTable2.Get(-582781211)), session.GetProfile(), session, new WriteCallback(WriteSession));
    }

    private static void WriteSession(TextWriter stream, object @object)
    {
        Session session = (Session)@object;
        using (DateTimeTicks writer = new DateTimeTicks(stream, true))
        {
            session.WriteState(writer);
        }
    }

    public static void SaveDocumentSummary(Session session)
    {
        Save(ResolvePath(session.GetProfile().GetName(), StringTable2.Get(-582781168)), session.GetProfile(), session, new WriteCallback(WriteSummary));
    }

    private static void WriteSummary(TextWriter stream, object @object)
    {
        Session session = (Session)@object;
        stream.WriteLine(session.GetConsumerSecret());
        stream.WriteLine(session.GetConsumerKey());
    }

    private static string ResolvePath(string name, string format)
    {
        if (string.IsNullOrEmpty(name))
        {
            return string.Format(CultureInfo.InvariantCulture, format, StringTable2.Get(-582781188));
        }
        if (name.IndexOf('?') >= 0)
        {
            name = name.Replace('?', '_');
        }
        if (name.IndexOf('*') >= 0)
        {
            name = name.Replace('*', '_');
        }
        if (name.IndexOf('/') >= 0)
        {
            name = name.Replace('/', '_');
        }
        if (name.IndexOf('\\') >= 0)
        {
            name = name.Replace('\\', '_');
        }
        return string.Format(CultureInfo.InvariantCulture, format, name);
    }

    internal static StreamWriter OpenLogWriter()
    {
        lock (SyncRoot)
        {
            using (ILogWriter store = StoreProvider.GetStore())
            {
                string directory = StringTable2.Get(-582781239);
                store.CreateDirectory(directory);
                StreamWriter writer = store.CreateText(string.Concat(directory, StringTable2.Get(-582801726), CreatePlayerSessionInfoName()));
                writer.AutoFlush = true;
                return writer;
            }
        }
    }

    private static string CreatePlayerSessionInfoName()
    {
        string deviceName = DeviceInfo.GetHostNameOrDefault().Replace(' ', '_').Replace('<', '_').Replace('>', '_');
        string userName = DeviceInfo.GetLocalUserName();
        string timestamp = DateTime.Now.ToString("yyyy-MM-dd_hh-mm-ss");
        if (!string.IsNullOrEmpty(userName))
        {
            userName += StringTable2.Get(-582804693);
        }
        return string.Format("{0}_{1}_{2}", deviceName, userName, timestamp);
    }

    private static void ComputeHashes(LocalizedAsset userIdentifier, out byte[] key, out byte[] initVector)
    {
        if (userIdentifier == null)
        {
            throw new ArgumentNullException("userIdentifier");
        }

        if (userIdentifier.NameEquals(CachedUserIdentifier))
        {
            key = CachedKeyHash;
            initVector = CachedInitVectorHash;
        }
        else
        {
            using (SHA1 sha = new SHA1Managed())
            {
                byte[] utf8Bytes1 = Encoding.UTF8.GetBytes(userIdentifier.GetName());
                byte[] utf8Bytes2 = Encoding.UTF8.GetBytes(userIdentifier.GetIdentifier());
                key = sha.ComputeHash(utf8Bytes1);
                initVector = sha.ComputeHash(utf8Bytes2);
                Array.Resize<byte>(ref key, 16);
                Array.Resize<byte>(ref initVector, 16);
                CachedUserIdentifier = userIdentifier.GetName();
                CachedKeyHash = key;
                CachedInitVectorHash = initVector;
            }
        }
    }

    private static ICryptoTransform CreateEncryptor(LocalizedAsset userIdentifier)
    {
        byte[] key;
        byte[] initVector;
        ComputeHashes(userIdentifier, out key, out initVector);
        return Cipher.CreateEncryptor(key, initVector);
    }

    private static ICryptoTransform CreateDecryptor(LocalizedAsset userIdentifier)
    {
        byte[] key;
        byte[] initVector;
        ComputeHashes(userIdentifier, out key, out initVector);
        return Cipher.CreateDecryptor(key, initVector);
    }

    private static void Save(string path, LocalizedAsset userIdentifier, object @object, WriteCallback handler)
    {
        lock (SyncRoot)
        {
            using (ILogWriter store = StoreProvider.GetStore())
            using (Stream stream = store.OpenWrite(path))
            {
                try
                {
                    using (ICryptoTransform encrypto = CreateEncryptor(userIdentifier))
                    using (CryptoStream cryptoStream = new CryptoStream(stream, encrypto, CryptoStreamMode.Write))
                    using (StreamWriter streamWriter = new StreamWriter(cryptoStream, Encoding.UTF8))
                    {
                        handler(streamWriter, @object);
                    }
                }
                catch (CryptographicException)
                {
                }
            }
        }
    }

    private static bool Load(string path, LocalizedAsset userIdentifier, ReadCallback handler)
    {
        lock (SyncRoot)
        {
            using (ILogWriter store = StoreProvider.GetStore())
            {
                if (!store.Exists(path))
                {
                    return false;
                }
                using (Stream stream = store.OpenRead(path))
                {
                    try
                    {
                        using (ICryptoTransform decrypto = CreateDecryptor(userIdentifier))
                        using (CryptoStream cryptoStream = new CryptoStream(stream, decrypto, CryptoStreamMode.Read))
                        using (StreamReader streamReader = new StreamReader(cryptoStream, Encoding.UTF8))
                        {
                            return handler(streamReader);
                        }
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }
            }
        }
    }

    private static void DeleteFiles(string[] paths)
    {
        lock (SyncRoot)
        {
            using (ILogWriter store = StoreProvider.GetStore())
            {
                foreach (string path in paths)
                {
                    store.Delete(path);
                }
            }
        }
    }

    private static T Load<T, A>(Factory<T, A> factory, A argument, string format, LocalizedAsset userIdentifier)
        where T : class, IEventSubscriber
    {
        TypedLoader<T, A> loader = new TypedLoader<T, A>();
        loader.ValueFactory = factory;
        loader.Argument = argument;
        if (userIdentifier == null)
        {
            throw new ArgumentNullException("userIdentifier");
        }
        if (loader.ValueFactory == null)
        {
            throw new ArgumentNullException("factory");
        }
        loader.Result = default(T);
        string path = ResolvePath(userIdentifier.GetName(), format);
        if (!Load(path, userIdentifier, new ReadCallback(loader.Read)))
        {
            DeleteFiles(new string[] { path });
            return default(T);
        }
        return loader.Result;
    }

    private static void Save(IRecordWriter serializable, string format, LocalizedAsset userIdentifier)
    {
        if (userIdentifier == null)
        {
            throw new ArgumentNullException("userIdentifier");
        }
        if (serializable == null)
        {
            throw new ArgumentNullException("serializable");
        }
        Save(ResolvePath(userIdentifier.GetName(), format), userIdentifier, serializable, new WriteCallback(WriteRecord));
    }

    private static void WriteRecord(TextWriter stream, object @object)
    {
        IRecordWriter record = (IRecordWriter)@object;
        using (DateTimeTicks writer = new DateTimeTicks(stream, true))
        {
            record.Write(writer);
        }
    }

    public static void SaveConfig(EntryCollection entries, LocalizedAsset userIdentifier)
    {
        Save(entries, StringTable2.Get(-582781328), userIdentifier);
    }

    internal static EntryCollection GetConfig(PageSet pages, LocalizedAsset userIdentifier)
    {
        if (pages == null)
        {
            throw new ArgumentNullException(StringTable2.Get(-582806510));
        }
        if (EntryFactory == null)
        {
            EntryFactory = new Factory<EntryCollection, PageSet>(CreateEntries);
        }
        return Load<EntryCollection, PageSet>(EntryFactory, pages, StringTable2.Get(-582781328), userIdentifier);
    }

    public static void SaveProfile(ProfileData profile, LocalizedAsset userIdentifier)
    {
        Save(profile, StringTable2.Get(-582781364), userIdentifier);
    }

    public static ProfileData GetProfile(LocalizedAsset userIdentifier)
    {
        if (ProfileFactory == null)
        {
            ProfileFactory = new Factory<ProfileData, LocalizedAsset>(CreateProfile);
        }
        return Load<ProfileData, LocalizedAsset>(ProfileFactory, userIdentifier, StringTable2.Get(-582781364), userIdentifier);
    }

    public static void SaveSession(PaymentRegistry registry, LocalizedAsset userIdentifier)
    {
        Save(registry, StringTable2.Get(-582781403), userIdentifier);
    }

    public static void SaveBlob(UniqueKeyStore keys, LocalizedAsset userIdentifier)
    {
        if (userIdentifier == null)
        {
            throw new ArgumentNullException("userIdentifier");
        }
        Save(ResolvePath(userIdentifier.GetName(), StringTable2.Get(-582781379)), userIdentifier, keys, new WriteCallback(WriteKeys));
    }

    private static void WriteKeys(TextWriter stream, object @object)
    {
        UniqueKeyStore keys = (UniqueKeyStore)@object;
        keys.Save(stream);
    }

    public static void SaveState(MediaPlaylist playlist, LocalizedAsset userIdentifier)
    {
        if (userIdentifier == null)
        {
            throw new ArgumentNullException("userIdentifier");
        }
        if (playlist == null)
        {
            throw new ArgumentNullException(StringTable2.Get(-582781423));
        }
        Save(playlist, StringTable2.Get(-582781471), userIdentifier);
    }

    public static PaymentRegistry LoadSession(LocalizedAsset userIdentifier, ProviderCatalog catalog)
    {
        ReaderFactoryHolder holder = new ReaderFactoryHolder();
        holder.Catalog = catalog;
        return Load<PaymentRegistry, LocalizedAsset>(new Factory<PaymentRegistry, LocalizedAsset>(holder.CreateRegistry), userIdentifier, StringTable2.Get(-582781403), userIdentifier);
    }

    public static UniqueKeyStore LoadBlob(LocalizedAsset userIdentifier)
    {
        if (userIdentifier == null)
        {
            throw new ArgumentNullException("userIdentifier");
        }
        UniqueKeyStore keys = new UniqueKeyStore(userIdentifier);
        if (Load(ResolvePath(userIdentifier.GetName(), StringTable2.Get(-582781379)), userIdentifier, new ReadCallback(keys.Load)))
        {
            return keys;
        }
        return null;
    }

    public static MediaPlaylist LoadState(Session session)
    {
        if (PlaylistFactory == null)
        {
            PlaylistFactory = new Factory<MediaPlaylist, Session>(CreatePlaylist);
        }
        return Load<MediaPlaylist, Session>(PlaylistFactory, session, StringTable2.Get(-582781403), session.GetProfile());
    }

    public static void DiscardBatch(UserModel user)
    {
    }

    public static void DiscardRecord(DeviceInfo device)
    {
    }

    public static void DiscardConfig(PageSet pages)
    {
    }

    public static UserModel CreateBatch()
    {
        return new UserModel((string)null, true);
    }

    public static DeviceInfo CreateRecord()
    {
        return DeviceInfo.CreateWithDefaults(true);
    }

    public static PageSet NoConfig()
    {
        return null;
    }

    public static string ResolveKey(string key)
    {
        return null;
    }

    private static EntryCollection CreateEntries(PageSet pages)
    {
        return new EntryCollection(pages);
    }

    private static ProfileData CreateProfile(LocalizedAsset userIdentifier)
    {
        return new ProfileData(userIdentifier);
    }

    private static MediaPlaylist CreatePlaylist(Session session)
    {
        return new MediaPlaylist(session);
    }

    private sealed partial class LoadContext
    {
        public string ConsumerSecret;
        public string ConsumerKey;
        public Session Result;
        public IDispatcher Dispatcher;
        public IUserProfile2 FirstProfile;
        public IUserProfile2 SecondProfile;
        public IUserProfile2 ThirdProfile;
        public IUserProfile2 FourthProfile;
        public LocalizedAsset Asset;
    }

    private sealed class TypedLoader<T0, T1> where T0 : class, IEventSubscriber
    {
        public T0 Result;
        public Factory<T0, T1> ValueFactory;
        public T1 Argument;

        public bool Read(TextReader reader)
        {
            try
            {
                ParserBase parser = new JsonParser();
                Result = ValueFactory(Argument);
                Result.Subscribe(parser.Parse(reader));
                return true;
            }
            catch
            {
                Result = default(T0);
                return false;
            }
        }
    }

    private sealed partial class ReaderFactoryHolder
    {
        public ProviderCatalog Catalog;
    }

    private delegate bool ReadCallback(TextReader reader);

    private delegate T0 Factory<T0, T1>(T1 argument);

    private delegate void WriteCallback(TextWriter writer, object value);
}
