internal sealed class PackageInfo2 {
	private static string[] tableKeys;
	private GameObjectHandle gameObjectHandle;
	private bool customFlag;
	private readonly LocalizedAsset presetAsset;
	private string name;
	private System.Version version;
	private string primaryId;
	private string secondaryId;
	private string tertiaryId;
	private uint infoFlags;
	private System.Globalization.CultureInfo culture;
	private string displayName;
	private string groupName;
	private string groupUri;
	private string groupLabel;
	private object extraData;
	private ScoreFormatter scoreFormatter;
	private IDispatcher store;
	private IUserProfile2 handler;
	private readonly PageSet presetPages;
	private System.Collections.Generic.List<StringTable> stringTables;
	private string sourceText;
	private string sourceChecksum;
	private string expectedChecksum;
	private static readonly char[] separators;
	private int priority;
	private bool active;
	private IUserProfile2 preHandler;
	private IUserProfile2 midHandler;
	private IUserProfile2 postHandler;
	private bool locked;
	private string label;
	private bool visible;
	private bool raw;
	private uint sizeLimit;
	private Alignment alignment;
	private LayoutFlags layout;
	private RenderFlags renderFlags;
	private UnityEngine.Texture2D iconTexture;
	private UnityEngine.Texture2D hoverTexture;
	private UnityEngine.Texture2D pressedTexture;
	private System.Collections.Generic.List<LeaderboardQuery> boardQueries;

	static PackageInfo2() {
		separators = new char[] { ' ', ',', ';', '/', '|' };
		tableKeys = new string[] {
			StringTable2.art(-582803425),
			StringTable2.art(-582801436),
			StringTable2.art(-582801427),
			StringTable2.art(-582801414),
			StringTable2.art(-582801469),
			StringTable2.art(-582801464),
			StringTable2.art(-582801455),
			StringTable2.art(-582801442),
			StringTable2.art(-582801497),
			StringTable2.art(-582801492),
			StringTable2.art(-582801483),
			StringTable2.art(-582801534),
			StringTable2.art(-582801525),
			StringTable2.art(-582801516)
		};
	}

	public PackageInfo2() {
		SetActive(true);
		Initialize();
	}

	public PackageInfo2(string packageName, System.Version packageVersion, string primary, string secondary, string tertiary) : this(packageName, packageVersion, primary, secondary, tertiary, (System.Globalization.CultureInfo) null) {
	}

	public PackageInfo2(string packageName, System.Version packageVersion, string primary, string secondary, string tertiary, System.Globalization.CultureInfo cultureInfo) {
		SetActive(true);
		SetDetails(packageName, packageVersion, primary, secondary, tertiary, 0u, cultureInfo);
		Initialize();
	}

	/// <summary>
	/// ReadInfo runs inside ParseConfig before Initialize, and ApplyOptions runs after it, so
	/// options from the text override the defaults that Initialize loads.
	/// </summary>
	public PackageInfo2(string configText) {
		if (string.IsNullOrEmpty(configText)) {
			throw new System.ArgumentNullException(StringTable2.art(-582801567));
		}

		SetActive(true);
		ConfigNode config = ParseConfig(configText);
		Initialize();
		ApplyOptions(config);
	}

	/// <summary>
	/// A preset asset or page set makes BuildSettings and BuildBundle return it unchanged, whatever
	/// setters are called later. An empty label falls back to a default.
	/// </summary>
	internal PackageInfo2(LocalizedAsset asset, PageSet pages, IDispatcher dispatcher, int initialPriority, string labelText, bool isVisible) {
		presetAsset = asset;
		presetPages = pages;
		AssignStore(dispatcher);
		SetPriority(initialPriority);
		SetActive(true);
		SetLabel(string.IsNullOrEmpty(labelText) ? StringTable2.art(-582801543) : labelText);
		SetVisible(isVisible);
		Initialize();
	}

	public PackageInfo2 SetVersionParts(string packageName, int major, int minor, string primary, string secondary, string tertiary) {
		return SetDetails(packageName, new System.Version(major, minor), primary, secondary, tertiary, 0u, (System.Globalization.CultureInfo) null);
	}

	public PackageInfo2 SetInfo(string packageName, System.Version packageVersion, string primary, string secondary, string tertiary) {
		return SetDetails(packageName, packageVersion, primary, secondary, tertiary, 0u, (System.Globalization.CultureInfo) null);
	}

	public PackageInfo2 SetInfoWithFlags(string packageName, System.Version packageVersion, string primary, string secondary, string tertiary, uint flags) {
		return SetDetails(packageName, packageVersion, primary, secondary, tertiary, flags, (System.Globalization.CultureInfo) null);
	}

	/// <summary>
	/// In raw mode the three ids may be null; otherwise each must be non-null, though empty strings
	/// pass. The version is always required. Nothing is assigned until every check passes.
	/// </summary>
	public PackageInfo2 SetDetails(string packageName, System.Version packageVersion, string primary, string secondary, string tertiary, uint flags, System.Globalization.CultureInfo cultureInfo) {
		if (packageVersion == null) {
			throw new System.ArgumentNullException(StringTable2.art(-582798442));
		}

		if (!IsRaw()) {
			if (primary == null) {
				throw new System.ArgumentNullException(StringTable2.art(-582801632));
			}

			if (secondary == null) {
				throw new System.ArgumentNullException(StringTable2.art(-582801619));
			}

			if (tertiary == null) {
				throw new System.ArgumentNullException(StringTable2.art(-582801602));
			}
		}

		name = packageName;
		version = packageVersion;
		primaryId = primary;
		secondaryId = secondary;
		tertiaryId = tertiary;
		infoFlags = flags;
		culture = cultureInfo;
		return this;
	}

	public PackageInfo2 SetDisplayName(string value) {
		displayName = value;
		return this;
	}

	public PackageInfo2 SetGroup(string groupNameValue, string groupUriValue, string groupLabelValue) {
		groupName = groupNameValue;
		groupUri = groupUriValue;
		groupLabel = groupLabelValue;
		return this;
	}

	public PackageInfo2 SetGroupUri(string groupNameValue, System.Uri groupUriValue, string groupLabelValue) {
		return SetGroup(groupNameValue, groupUriValue != null ? groupUriValue.OriginalString : null, groupLabelValue);
	}

	public int GetPriority() {
		return priority;
	}

	public void SetPriority(int value) {
		priority = value;
	}

	public PackageInfo2 WithPriority(int value) {
		SetPriority(value);
		return this;
	}

	/// <summary>
	/// May return null when the assembly has no resource of that name; the callers then reject the
	/// null stream.
	/// </summary>
	private static System.IO.Stream OpenResourceStream(string resourceName, System.Reflection.Assembly assembly) {
		if ((object) assembly == null) {
			throw new System.ArgumentNullException(StringTable2.art(-582801655));
		}

		if (string.IsNullOrEmpty(resourceName)) {
			throw new System.ArgumentNullException(StringTable2.art(-582801640));
		}

		return assembly.GetManifestResourceStream(resourceName);
	}

	public System.Uri GetResourceUri(string path) {
		return BuildResourceUri(path, System.Reflection.Assembly.GetCallingAssembly());
	}

	/// <summary>
	/// A path that already starts with "/" gets no extra separator, so the result never holds a
	/// double slash.
	/// </summary>
	public System.Uri BuildResourceUri(string path, System.Reflection.Assembly assembly) {
		if ((object) assembly == null) {
			throw new System.ArgumentNullException(StringTable2.art(-582801655));
		}

		if (string.IsNullOrEmpty(path)) {
			throw new System.ArgumentNullException(StringTable2.art(-582801681));
		}

		string uriText = string.Concat(
			StringTable2.art(-582801726),
			GetAssemblyShortName(assembly),
			StringTable2.art(-582801718),
			path[0] == '/' ? string.Empty : StringTable2.art(-582801726),
			path);

		return new System.Uri(uriText, System.UriKind.RelativeOrAbsolute);
	}

	/// <summary>
	/// Takes the text before the first comma in the full name; this assumes FullName contains a
	/// comma.
	/// </summary>
	private static string GetAssemblyShortName(System.Reflection.Assembly assembly) {
		string fullName = assembly.FullName;
		return fullName.Substring(0, fullName.IndexOf(','));
	}

	/// <summary>
	/// Requires primaryId and secondaryId to be set first. An empty definition clears the
	/// formatter.
	/// </summary>
	public PackageInfo2 SetContentPath(string definition) {
		if (string.IsNullOrEmpty(primaryId) || string.IsNullOrEmpty(secondaryId)) {
			throw new System.InvalidOperationException(StringTable2.art(-582801701));
		}

		scoreFormatter = string.IsNullOrEmpty(definition) ? null : new ScoreFormatter(definition, infoFlags);
		return this;
	}

	/// <summary>
	/// A null or zero-length stream is rejected; the Length check needs a seekable stream.
	/// </summary>
	public PackageInfo2 SetContentStream(System.IO.Stream stream) {
		if (string.IsNullOrEmpty(primaryId) || string.IsNullOrEmpty(secondaryId)) {
			throw new System.InvalidOperationException(StringTable2.art(-582801701));
		}

		if ((object) stream == null || stream.Length == 0L) {
			throw new System.InvalidOperationException(StringTable2.art(-582801730));
		}

		scoreFormatter = new ScoreFormatter(stream, infoFlags);
		return this;
	}

	public PackageInfo2 SetContentResource(string resourceName) {
		return SetContentResourceFrom(resourceName, System.Reflection.Assembly.GetCallingAssembly());
	}

	public PackageInfo2 SetContentResourceFrom(string resourceName, System.Reflection.Assembly assembly) {
		using (System.IO.Stream stream = OpenResourceStream(resourceName, assembly)) {
			return SetContentStream(stream);
		}
	}

	public PackageInfo2 SetOption(string key, object value) {
		if (string.IsNullOrEmpty(key)) {
			return this;
		}

		if (TrySetBoardOption(key, value)) {
			return this;
		}

		if (TrySetSpecialOption(key, value)) {
			return this;
		}

		if (KeyEquals(StringTable2.art(-582801817), key)) {
			if (value == null) {
				throw new System.ArgumentNullException(StringTable2.art(-582801797), StringTable2.art(-582801849));
			}

			gameObjectHandle = new GameObjectHandle(value);
			return this;
		}

		if (KeyEquals(StringTable2.art(-582801875), key)) {
			if (value == null) {
				throw new System.ArgumentNullException(StringTable2.art(-582801797), StringTable2.art(-582801900));
			}

			gameObjectHandle = new GameObjectHandle(value);
			return this;
		}

		// A single string is split on space, comma, semicolon, slash or tab. This replaces the
		// static tableKeys, so it affects every instance, and only resources loaded later use the
		// new keys.
		if (KeyEquals(StringTable2.art(-582801984), key) || KeyEquals(StringTable2.art(-582801959), key) || KeyEquals(StringTable2.art(-582802008), key)) {
			if (value is string) {
				value = value.ToString().Split(new char[] { ' ', ',', ';', '/', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
			}

			string[] keys = value as string[];

			if (keys == null || keys.Length == 0) {
				throw new System.ArgumentNullException(StringTable2.art(-582801797), StringTable2.art(-582801988));
			}

			tableKeys = keys;
			return this;
		}

		if (KeyEquals(StringTable2.art(-582796189), key) || KeyEquals(StringTable2.art(-582802023), key)) {
			SetPriority(System.Convert.ToInt32(value));
			return this;
		}

		if (KeyEquals(StringTable2.art(-582802061), key)) {
			// This cast throws for anything but a boxed bool, so string values from config text
			// such as "true" fail here; ApplyOptions then wraps the error in a FormatException.
			SetLocked((bool) value);
			return this;
		}

		if (KeyEquals(StringTable2.art(-582802107), key) || KeyEquals(StringTable2.art(-582802135), key)) {
			// The clear action runs only for a truthy value; a false value is accepted and does
			// nothing.
			if (IsTruthy(value)) {
				ApplyOptionOne();
			}

			return this;
		}

		if (KeyEquals(StringTable2.art(-582802171), key) || KeyEquals(StringTable2.art(-582802204), key)) {
			if (IsTruthy(value)) {
				ApplyOptionTwo();
			}

			return this;
		}

		if (KeyEquals(StringTable2.art(-582802235), key) || KeyEquals(StringTable2.art(-582802211), key)) {
			if (IsTruthy(value)) {
				ApplyOptionSix();
			}

			return this;
		}

		return this;
	}

	/// <summary>
	/// The flag argument is ignored; this behaves like SetOption.
	/// </summary>
	public PackageInfo2 SetOptionWithFlag(string key, object value, bool flag) {
		if (string.IsNullOrEmpty(key)) {
			return this;
		}

		SetOption(key, value);
		return this;
	}

	/// <summary>
	/// Null is false, a bool is used as is, and otherwise the text must match one of two words,
	/// ignoring case, or parse to a positive integer. "0" and "-1" are false.
	/// </summary>
	private static bool IsTruthy(object value) {
		if (value == null) {
			return false;
		}

		if (value is bool) {
			return (bool) value;
		}

		string text = value.ToString();

		if (string.Compare(StringTable2.art(-582802248), text, System.StringComparison.OrdinalIgnoreCase) == 0) {
			return true;
		}

		if (string.Compare(StringTable2.art(-582799320), text, System.StringComparison.OrdinalIgnoreCase) == 0) {
			return true;
		}

		int number;

		return NumberParser.TryParseInt(text, out number) && number > 0;
	}

	/// <summary>
	/// Unknown or empty keys return defaultValue. The two error-sink keys throw unless T is exactly
	/// IErrorSink.
	/// </summary>
	public T GetOption<T>(string key, T defaultValue) {
		if (string.IsNullOrEmpty(key)) {
			return defaultValue;
		}

		T result;

		if (TryGetSpecialOption<T>(key, defaultValue, out result)) {
			return result;
		}

		// Without a handle this falls through and may return defaultValue instead of throwing.
		if (KeyEquals(StringTable2.art(-582801817), key) && gameObjectHandle != null) {
			return (T) gameObjectHandle.GetTarget();
		}

		if (KeyEquals(StringTable2.art(-582801875), key) && gameObjectHandle != null) {
			return (T) gameObjectHandle.GetTarget();
		}

		if (KeyEquals(StringTable2.art(-582802298), key)) {
			return (T) (object) GetStore();
		}

		if (KeyEquals(StringTable2.art(-582802279), key)) {
			if (typeof(T) != typeof(IErrorSink)) {
				throw new System.InvalidCastException(StringTable2.art(-582802324));
			}

			return (T) (object) new NullLogSink(null);
		}

		if (KeyEquals(StringTable2.art(-582802342), key)) {
			if (typeof(T) != typeof(IErrorSink)) {
				throw new System.InvalidCastException(StringTable2.art(-582802324));
			}

			return (T) (object) new NullLogSink(StringTable2.art(-582802383));
		}

		return defaultValue;
	}

	private static bool KeyEquals(string expected, string key) {
		return string.Compare(expected, key, System.StringComparison.InvariantCultureIgnoreCase) == 0;
	}

	private static bool KeyStartsWith(string prefix, string key) {
		return string.Compare(prefix, 0, key, 0, prefix.Length, System.StringComparison.InvariantCultureIgnoreCase) == 0;
	}

	public void ApplyOptionOne() {
		CacheStore.ClearPrimaryFiles();
	}

	public void ApplyOptionTwo() {
		CacheStore.ClearSecondaryFiles();
	}

	public void ApplyOptionThree() {
		CacheStore.ClearTertiaryFiles();
	}

	public void ApplyOptionFour() {
		CacheStore.ClearQuaternaryFiles();
	}

	public void ApplyOptionFive() {
		CacheStore.ClearQuinaryFiles();
	}

	public void ApplyOptionSix() {
		CacheStore.ClearSenaryFiles();
	}

	public PackageInfo2 SetSource(string text, string checksum) {
		if (text == null) {
			throw new System.ArgumentNullException(StringTable2.art(-582802429));
		}

		sourceText = text;
		expectedChecksum = checksum;
		ComputeSourceChecksum();
		return this;
	}

	/// <summary>
	/// The checksum stream is optional, but if one is given it must not be empty. When none is
	/// given the previous expected checksum is kept.
	/// </summary>
	public PackageInfo2 SetSourceStreams(System.IO.Stream textStream, System.IO.Stream checksumStream) {
		if ((object) textStream == null || textStream.Length == 0L) {
			throw new System.InvalidOperationException(StringTable2.art(-582802419));
		}

		if ((object) checksumStream != null && checksumStream.Length == 0L) {
			throw new System.InvalidOperationException(StringTable2.art(-582804494));
		}

		System.IO.StreamReader textReader = new System.IO.StreamReader(textStream, System.Text.Encoding.UTF8);

		try {
			sourceText = textReader.ReadToEnd();
		} finally {
			textReader.Dispose();
		}

		if (checksumStream != null) {
			System.IO.StreamReader checksumReader = new System.IO.StreamReader(checksumStream, System.Text.Encoding.UTF8);

			try {
				expectedChecksum = checksumReader.ReadToEnd();
			} finally {
				checksumReader.Dispose();
			}
		}

		ComputeSourceChecksum();

		return this;
	}

	public PackageInfo2 SetSourceResources(string textResource, string checksumResource, System.Reflection.Assembly assembly) {
		using (System.IO.Stream textStream = OpenResourceStream(textResource, assembly)) {
			// Without a checksum resource the stream is null, and using a null is allowed.
			using (System.IO.Stream checksumStream = string.IsNullOrEmpty(checksumResource) ? null : OpenResourceStream(checksumResource, assembly)) {
				return SetSourceStreams(textStream, checksumStream);
			}
		}
	}

	public PackageInfo2 SetSourceResourcesFromCaller(string textResource, string checksumResource) {
		return SetSourceResources(textResource, checksumResource, System.Reflection.Assembly.GetCallingAssembly());
	}

	/// <summary>
	/// Hashes the source text with carriage returns (byte 13) removed, so CRLF and LF copies of the
	/// same text give the same checksum, followed by a fixed salt. Example: "a\r\nb" and "a\nb"
	/// both hash the bytes "a\nb" plus the salt. With no expected checksum or no text,
	/// sourceChecksum stays null and BuildBundle skips the comparison.
	/// </summary>
	private void ComputeSourceChecksum() {
		if (expectedChecksum == null || string.IsNullOrEmpty(sourceText)) {
			sourceChecksum = null;
			return;
		}

		byte[] textBytes = System.Text.Encoding.UTF8.GetBytes(sourceText);
		byte[] saltBytes = System.Text.Encoding.UTF8.GetBytes(StringTable2.art(-582804520));
		byte[] hash;
		System.IO.MemoryStream buffer = new System.IO.MemoryStream();
		int index;
		System.Security.Cryptography.SHA1 sha;

		try {
			for (index = 0; index < textBytes.Length; index++) {
				if (textBytes[index] != 13) {
					buffer.WriteByte(textBytes[index]);
				}
			}

			buffer.Write(saltBytes, 0, saltBytes.Length);
			// ComputeHash reads from the current position, so the stream must be rewound after
			// writing or the hash would cover zero bytes.
			buffer.Seek(0L, System.IO.SeekOrigin.Begin);

			sha = new System.Security.Cryptography.SHA1Managed();

			try {
				hash = sha.ComputeHash(buffer);
			} finally {
				((System.IDisposable) sha).Dispose();
			}
		} finally {
			buffer.Dispose();
		}

		System.Text.StringBuilder builder = new System.Text.StringBuilder();

		// Each hash byte becomes a formatted string appended in order; SHA-1 always yields 20
		// bytes here.
		for (int position = 0; position < hash.Length; position++) {
			builder.Append(hash[position].ToString(StringTable2.art(-582804548)));
		}

		sourceChecksum = builder.ToString();
	}

	public PackageInfo2 AddEntry(bool first, string key, string text) {
		return InsertEntry(first, new StringTable(key, text));
	}

	public PackageInfo2 AddEntryStream(bool first, string key, System.IO.Stream stream) {
		if ((object) stream == null || stream.Length == 0L) {
			throw new System.InvalidOperationException(StringTable2.art(-582804603));
		}

		return InsertEntry(first, new StringTable(key, stream));
	}

	private PackageInfo2 InsertEntry(bool first, StringTable table) {
		if (table == null) {
			throw new System.ArgumentNullException(StringTable2.art(-582804617));
		}

		if (stringTables == null) {
			stringTables = new System.Collections.Generic.List<StringTable>();
		}

		// Any table already holding the same key is removed first, so each key appears at most
		// once. Only the first match is removed, which suffices because this method never lets a
		// second one in.
		for (int index = 0; index < stringTables.Count; index++) {
			if (stringTables[index].MatchesKey(table.Key())) {
				stringTables.RemoveAt(index);
				break;
			}
		}

		// Position decides lookup order: first puts the table ahead of all others, otherwise it
		// goes last.
		if (first) {
			stringTables.Insert(0, table);
		} else {
			stringTables.Add(table);
		}

		return this;
	}

	public PackageInfo2 AddEntryFromResource(string key, string resourceName, System.Reflection.Assembly assembly, bool first) {
		using (System.IO.Stream stream = OpenResourceStream(resourceName, assembly)) {
			return AddEntryStream(first, key, stream);
		}
	}

	public PackageInfo2 AddEntryFromCaller(string key, string resourceName, bool first) {
		return AddEntryFromResource(key, resourceName, System.Reflection.Assembly.GetCallingAssembly(), first);
	}

	public PackageInfo2 AddEntryResource(string key, string resourceName) {
		return AddEntryFromResource(key, resourceName, System.Reflection.Assembly.GetCallingAssembly(), false);
	}

	public PackageInfo2 PrioritizeEntry(string key) {
		if (stringTables == null || string.IsNullOrEmpty(key)) {
			return this;
		}

		int index = 0;

		// Removing inside foreach is allowed only because the loop breaks straight away;
		// continuing after RemoveAt would make the enumerator throw.
		foreach (StringTable table in stringTables) {
			if (table.MatchesKey(key)) {
				stringTables.RemoveAt(index);
				stringTables.Insert(0, table);
				break;
			}

			index++;
		}

		return this;
	}

	public PackageInfo2 AddDefaultResource(string folder) {
		return AddResource(folder, System.Reflection.Assembly.GetCallingAssembly(), null);
	}

	public PackageInfo2 AddResourceFromAssembly(string folder, string preferredKey) {
		return AddResource(folder, System.Reflection.Assembly.GetCallingAssembly(), preferredKey);
	}

	public void SetStore(IDispatcher dispatcher) {
		if (dispatcher == null) {
			throw new System.ArgumentNullException(StringTable2.art(-582804674));
		}

		// This dispatcher type is refused through the public setter; the internal constructor
		// assigns the dispatcher without this check.
		if (dispatcher is WelmeVanPlatform) {
			throw new System.ArgumentException(StringTable2.art(-582804721), StringTable2.art(-582804674));
		}

		AssignStore(dispatcher);
	}

	/// <summary>
	/// A preset asset from the internal constructor wins over every field set later. Raw mode skips
	/// the primary id and the score formatter.
	/// </summary>
	internal LocalizedAsset BuildSettings() {
		if (presetAsset != null) {
			return presetAsset;
		}

		if (version == null) {
			throw new System.InvalidOperationException(StringTable2.art(-582804792));
		}

		if (IsRaw()) {
			return new LocalizedAsset(name, version, secondaryId, tertiaryId, culture, groupName, displayName, groupUri, groupLabel, gameObjectHandle, extraData);
		}

		if (primaryId == null || secondaryId == null || tertiaryId == null) {
			throw new System.InvalidOperationException(StringTable2.art(-582804825));
		}

		return new LocalizedAsset(name, version, primaryId, secondaryId, tertiaryId, culture, scoreFormatter, groupName, displayName, infoFlags, groupUri, groupLabel, gameObjectHandle, extraData);
	}

	internal PageSet BuildBundle() {
		if (presetPages != null) {
			return presetPages;
		}

		// With no source text the bundle holds only the string tables, with no source and no rank
		// entries.
		if (string.IsNullOrEmpty(sourceText)) {
			return new PageSet((string) null, (System.Collections.Generic.List<RankEntry>) null, stringTables);
		}

		// A checksum is only enforced when one was computed, which needs an expected checksum at
		// SetSource time. Text loaded by LoadResources passes null, so it is never checked here.
		// The comparison ignores case, so upper- and lower-case hex match.
		if (sourceChecksum != null) {
			if (expectedChecksum == null || string.Compare(sourceChecksum, expectedChecksum, System.StringComparison.InvariantCultureIgnoreCase) != 0) {
				throw new System.InvalidOperationException(StringTable2.art(-582804863));
			}
		}

		return PageSet.Load(sourceText, expectedChecksum, stringTables);
	}

	/// <summary>
	/// The store is created lazily on first request and then reused.
	/// </summary>
	internal IDispatcher GetStore() {
		if (store == null) {
			store = DispatcherFactory.CreateDispatcher();
		}

		return store;
	}

	private void AssignStore(IDispatcher dispatcher) {
		store = dispatcher;
	}

	internal bool IsActive() {
		return active;
	}

	private void SetActive(bool value) {
		active = value;
	}

	internal IUserProfile2 GetPreHandler() {
		return preHandler;
	}

	private void SetPreHandler(IUserProfile2 value) {
		preHandler = value;
	}

	internal IUserProfile2 GetHandler() {
		if (handler == null) {
			handler = new RequestFactory();
		}

		return handler;
	}

	private void SetHandler(IUserProfile2 value) {
		handler = value;
	}

	internal IUserProfile2 GetMidHandler() {
		return midHandler;
	}

	private void SetMidHandler(IUserProfile2 value) {
		midHandler = value;
	}

	internal IUserProfile2 GetPostHandler() {
		return postHandler;
	}

	private void SetPostHandler(IUserProfile2 value) {
		postHandler = value;
	}

	internal bool IsLocked() {
		return locked;
	}

	private void SetLocked(bool value) {
		locked = value;
	}

	internal string GetLabel() {
		return label;
	}

	private void SetLabel(string value) {
		label = value;
	}

	internal bool IsVisible() {
		return visible;
	}

	private void SetVisible(bool value) {
		visible = value;
	}

	internal bool IsRaw() {
		return raw;
	}

	private void SetRaw(bool value) {
		raw = value;
	}

	public override string ToString() {
		return name;
	}

	/// <summary>
	/// Five keys are required. Any failure, including a bad version string or flags number, is
	/// rethrown as a FormatException with the cause kept inside.
	/// </summary>
	private void ReadInfo(ConfigNode config) {
		if (config == null) {
			throw new System.FormatException(StringTable2.art(-582804883));
		}

		try {
			if (!config.Contains(StringTable2.art(-582804910)) || !config.Contains(StringTable2.art(-582804958)) || !config.Contains(StringTable2.art(-582804948)) || !config.Contains(StringTable2.art(-582804990)) || !config.Contains(StringTable2.art(-582804970))) {
				throw new System.FormatException(StringTable2.art(-582805019));
			}

			SetInfoWithFlags(config.Get(StringTable2.art(-582804910)), new System.Version(config.Get(StringTable2.art(-582804970))), config.Get(StringTable2.art(-582804958)), config.Get(StringTable2.art(-582804948)), config.Get(StringTable2.art(-582804990)), config.Contains(StringTable2.art(-582805027)) ? System.Convert.ToUInt32(config.Get(StringTable2.art(-582805027))) : 0u);

			if (config.Contains(StringTable2.art(-582805065))) {
				SetGroup(config.Get(StringTable2.art(-582805065)), config.Contains(StringTable2.art(-582805112)) ? config.Get(StringTable2.art(-582805112)) : null, config.Contains(StringTable2.art(-582805091)) ? config.Get(StringTable2.art(-582805091)) : null);
			}

			if (config.Contains(StringTable2.art(-582805131))) {
				SetDisplayName(config.Get(StringTable2.art(-582805131)));
			}
		} catch (System.Exception ex) {
			throw new System.FormatException(StringTable2.art(-582805172), ex);
		}
	}

	private void ApplyOptions(ConfigNode config) {
		if (config == null) {
			throw new System.FormatException(StringTable2.art(-582804883));
		}

		try {
			if (config.Contains(StringTable2.art(-582805191))) {
				PrioritizeEntry(config.Get(StringTable2.art(-582805191)));
			}

			foreach (System.Collections.Generic.KeyValuePair<string, string> pair in config) {
				// Keys with either reserved prefix are skipped. The rest go through SetOption, so
				// unknown keys are ignored silently.
				if (pair.Key != null && !pair.Key.StartsWith(StringTable2.art(-582805229)) && !pair.Key.StartsWith(StringTable2.art(-582805217))) {
					SetOption(pair.Key, pair.Value);
				}
			}
		} catch (System.Exception ex) {
			throw new System.FormatException(StringTable2.art(-582805172), ex);
		}
	}

	private ConfigNode ParseConfig(string configText) {
		ConfigNode config;

		try {
			config = ConfigNode.Parse(configText);
		} catch (System.Exception ex) {
			throw new System.FormatException(StringTable2.art(-582805271), ex);
		}

		ReadInfo(config);

		return config;
	}

	internal uint GetSizeLimit() {
		return sizeLimit;
	}

	private void SetSizeLimit(uint value) {
		sizeLimit = value;
	}

	internal Alignment GetAlignment() {
		return alignment;
	}

	private void SetAlignment(Alignment value) {
		alignment = value;
	}

	internal LayoutFlags GetLayout() {
		return layout;
	}

	private void SetLayout(LayoutFlags value) {
		layout = value;
	}

	internal RenderFlags GetRenderFlags() {
		return renderFlags;
	}

	private void SetRenderFlags(RenderFlags value) {
		renderFlags = value;
	}

	/// <summary>
	/// Order matters: default resources set the source and tables before the default content calls
	/// SetContentPath, and the layout, alignment and render defaults come last. In the configText
	/// constructor ParseConfig runs before Initialize, so the info fields are already set when
	/// SetContentPath checks primaryId and secondaryId.
	/// </summary>
	private void Initialize() {
		LoadDefaultResources();
		LoadDefaultContent();
		SetLayout(LayoutFlags.None);
		SetAlignment(Alignment.Start);
		SetRenderFlags(RenderFlags.None);
	}

	private bool TrySetSpecialOption(string key, object value) {
		if (KeyEquals(StringTable2.art(-582805292), key)) {
			UnityEngine.GameObject target = value as UnityEngine.GameObject;

			if (target == null) {
				throw new System.ArgumentNullException(StringTable2.art(-582801797), StringTable2.art(-582805330));
			}

			gameObjectHandle = new GameObjectHandle(target);

			return true;
		}

		if (KeyEquals(StringTable2.art(-582805355), key)) {
			customFlag = (bool) value;

			return true;
		}

		if (KeyEquals(StringTable2.art(-582805384), key)) {
			SetRenderFlags(ParseRenderFlags(value != null ? value.ToString() : null));

			return true;
		}

		if (KeyEquals(StringTable2.art(-582805412), key)) {
			SetLayout(ParseLayout(value != null ? value.ToString() : null));

			return true;
		}

		if (KeyEquals(StringTable2.art(-582805501), key)) {
			SetAlignment(ParseAlignment(value != null ? value.ToString() : null));

			return true;
		}

		if (KeyEquals(StringTable2.art(-582803487), key)) {
			SetSizeLimit(ParseSizeLimit(value != null ? value.ToString() : null));

			return true;
		}

		return false;
	}

	private bool TryGetSpecialOption<T>(string key, object fallback, out T result) {
		if (KeyEquals(StringTable2.art(-582805292), key) && gameObjectHandle != null) {
			result = (T) (object) gameObjectHandle.GetGameObject();

			return true;
		}

		if (KeyEquals(StringTable2.art(-582805355), key)) {
			result = (T) (object) customFlag;

			return true;
		}

		result = default(T);

		return false;
	}

	/// <summary>
	/// Empty text means 0; non-numeric or negative text throws rather than falling back.
	/// </summary>
	private uint ParseSizeLimit(string text) {
		if (string.IsNullOrEmpty(text)) {
			return 0u;
		}

		uint number;

		if (uint.TryParse(text, out number)) {
			return number;
		}

		throw new System.ArgumentException(StringTable2.art(-582803513) + text + StringTable2.art(-582803580));
	}

	private Alignment ParseAlignment(string text) {
		if (string.IsNullOrEmpty(text)) {
			return Alignment.Start;
		}

		if (KeyEquals(StringTable2.art(-582803563), text) || KeyEquals(StringTable2.art(-582803610), text)) {
			return Alignment.Start;
		}

		if (KeyEquals(StringTable2.art(-582803600), text) || KeyEquals(StringTable2.art(-582803646), text)) {
			return Alignment.Center;
		}

		if (KeyEquals(StringTable2.art(-582803635), text) || KeyEquals(StringTable2.art(-582803618), text) || KeyEquals(StringTable2.art(-582803672), text) || KeyEquals(StringTable2.art(-582803663), text)) {
			return Alignment.End;
		}

		int number;

		// A numeric value is cast to Alignment unchecked, so values outside the defined members
		// are accepted.
		if (int.TryParse(text, out number)) {
			return (Alignment) number;
		}

		throw new System.ArgumentException(StringTable2.art(-582803649) + text + StringTable2.art(-582803724));
	}

	private LayoutFlags ParseLayout(string text) {
		if (string.IsNullOrEmpty(text)) {
			return LayoutFlags.None;
		}

		// Any separator character makes the text a list: each part is parsed alone and the results
		// are OR-ed together. Numbers are cast straight to the flags without checking their range.
		if (text.IndexOfAny(separators) >= 0) {
			string[] parts = text.Split(separators, System.StringSplitOptions.RemoveEmptyEntries);
			LayoutFlags combined = LayoutFlags.None;

			foreach (string part in parts) {
				combined |= ParseLayout(part);
			}

			return combined;
		}

		if (KeyEquals(StringTable2.art(-582803610), text)) {
			return LayoutFlags.None;
		}

		if (KeyEquals(StringTable2.art(-582803801), text) || KeyEquals(StringTable2.art(-582803790), text)) {
			return LayoutFlags.Horizontal;
		}

		if (KeyEquals(StringTable2.art(-582803838), text) || KeyEquals(StringTable2.art(-582803832), text) || KeyEquals(StringTable2.art(-582803813), text)) {
			return LayoutFlags.Vertical;
		}

		if (KeyEquals(StringTable2.art(-582795436), text) || KeyEquals(StringTable2.art(-582803862), text) || KeyEquals(StringTable2.art(-582803849), text) || KeyEquals(StringTable2.art(-582803899), text)) {
			return LayoutFlags.Horizontal | LayoutFlags.Vertical;
		}

		int number;

		if (int.TryParse(text, out number)) {
			return (LayoutFlags) number;
		}

		throw new System.ArgumentException(StringTable2.art(-582803877) + text + StringTable2.art(-582803952));
	}

	private RenderFlags ParseRenderFlags(string text) {
		if (string.IsNullOrEmpty(text)) {
			return RenderFlags.None;
		}

		// Same list handling as ParseLayout: each part is parsed on its own and the flags are
		// combined with OR.
		if (text.IndexOfAny(separators) >= 0) {
			string[] parts = text.Split(separators, System.StringSplitOptions.RemoveEmptyEntries);
			RenderFlags combined = RenderFlags.None;

			foreach (string part in parts) {
				combined |= ParseRenderFlags(part);
			}

			return combined;
		}

		if (KeyEquals(StringTable2.art(-582803610), text)) {
			return RenderFlags.None;
		}

		if (KeyEquals(StringTable2.art(-582803974), text)) {
			return RenderFlags.None;
		}

		if (KeyEquals(StringTable2.art(-582804031), text) || KeyEquals(StringTable2.art(-582804020), text) || KeyEquals(StringTable2.art(-582804062), text) || KeyEquals(StringTable2.art(-582804048), text) || KeyEquals(StringTable2.art(-582804089), text)) {
			return RenderFlags.Outline;
		}

		if (KeyEquals(StringTable2.art(-582804070), text) || KeyEquals(StringTable2.art(-582804127), text) || KeyEquals(StringTable2.art(-582804105), text)) {
			return RenderFlags.Bold;
		}

		if (KeyEquals(StringTable2.art(-582804155), text) || KeyEquals(StringTable2.art(-582804144), text) || KeyEquals(StringTable2.art(-582804191), text) || KeyEquals(StringTable2.art(-582804170), text) || KeyEquals(StringTable2.art(-582804210), text)) {
			return RenderFlags.Italic;
		}

		if (KeyEquals(StringTable2.art(-582804250), text) || KeyEquals(StringTable2.art(-582804233), text) || KeyEquals(StringTable2.art(-582804284), text) || KeyEquals(StringTable2.art(-582804257), text) || KeyEquals(StringTable2.art(-582804298), text) || KeyEquals(StringTable2.art(-582804350), text) || KeyEquals(StringTable2.art(-582804326), text) || KeyEquals(StringTable2.art(-582804366), text) || KeyEquals(StringTable2.art(-582804404), text)) {
			return RenderFlags.Bold | RenderFlags.Italic;
		}

		int number;

		if (int.TryParse(text, out number)) {
			return (RenderFlags) number;
		}

		throw new System.ArgumentException(StringTable2.art(-582804434) + text + StringTable2.art(-582806556));
	}

	private void LoadDefaultContent() {
		string content = LoadTextResource(StringTable2.art(-582806619));

		if (!string.IsNullOrEmpty(content)) {
			SetContentPath(content);
		}
	}

	private void LoadDefaultResources() {
		LoadResources(null, System.Reflection.Assembly.GetExecutingAssembly(), null, false);
	}

	public PackageInfo2 AddResource(string folder, System.Reflection.Assembly assembly, string preferredKey) {
		return LoadResources(folder, assembly, preferredKey, true);
	}

	/// <summary>
	/// When required is false a missing source resource is ignored; this is the path used during
	/// construction, so a missing default folder never throws. AddResource passes true and throws
	/// instead. Only the table keys listed in tableKeys are probed; keys whose resource is absent
	/// are skipped.
	/// </summary>
	private PackageInfo2 LoadResources(string folder, System.Reflection.Assembly assembly, string preferredKey, bool required) {
		if (folder == null) {
			folder = StringTable2.art(-582806596);
		}

		string source = LoadTextResource(CombineResourcePath(folder, StringTable2.art(-582806634)));

		if (source != null) {
			SetSource(source, null);

			string resourcePath;
			string text;
			bool first;

			foreach (string key in tableKeys) {
				resourcePath = CombineResourcePath(folder, key + StringTable2.art(-582806627));
				text = LoadTextResource(resourcePath);

				if (text != null) {
					// Only the table whose key matches preferredKey, ignoring case, is put first;
					// all others are appended in tableKeys order.
					first = !string.IsNullOrEmpty(preferredKey) && string.Compare(key, preferredKey, System.StringComparison.InvariantCultureIgnoreCase) == 0;
					InsertEntry(first, new StringTable(key, text));
				}
			}

			return this;
		}

		if (required) {
			throw new System.InvalidOperationException(StringTable2.art(-582806662));
		}

		return this;
	}

	/// <summary>
	/// Any exception, including a failed cast when the asset is not a TextAsset, is treated the
	/// same as a missing asset and returns null.
	/// </summary>
	internal static string LoadTextResource(string path) {
		try {
			UnityEngine.TextAsset asset = (UnityEngine.TextAsset) UnityEngine.Resources.Load(path);

			return asset != null ? asset.text : null;
		} catch (System.Exception) {
			return null;
		}
	}

	/// <summary>
	/// Backslashes become slashes and one leading slash is dropped, since Resources.Load paths are
	/// relative. Example: "\\Lang\\" with "x" gives "Lang/x". A folder of only "/" yields the bare
	/// file name.
	/// </summary>
	private static string CombineResourcePath(string folder, string fileName) {
		if (string.IsNullOrEmpty(folder)) {
			return fileName;
		}

		folder = folder.Replace('\\', '/');

		if (folder[0] == '/' && folder.Length == 1) {
			return fileName;
		}

		if (folder[0] == '/') {
			folder = folder.Substring(1);
		}

		return folder[folder.Length - 1] == '/' ? folder + fileName : folder + StringTable2.art(-582801726) + fileName;
	}

	// Assigns all UI textures at once.
	public void SetIconTextures(UnityEngine.Texture2D icon, UnityEngine.Texture2D hover, UnityEngine.Texture2D pressed) {
		SetIconTexture(icon);
		SetHoverTexture(hover);
		SetPressedTexture(pressed);
	}

	internal UnityEngine.Texture2D GetIconTexture() {
		return iconTexture;
	}

	private void SetIconTexture(UnityEngine.Texture2D value) {
		iconTexture = value;
	}

	internal UnityEngine.Texture2D GetHoverTexture() {
		return hoverTexture;
	}

	private void SetHoverTexture(UnityEngine.Texture2D value) {
		hoverTexture = value;
	}

	internal UnityEngine.Texture2D GetPressedTexture() {
		return pressedTexture;
	}

	private void SetPressedTexture(UnityEngine.Texture2D value) {
		pressedTexture = value;
	}

	internal System.Collections.Generic.List<LeaderboardQuery> GetEntries() {
		return boardQueries;
	}

	private void SetEntries(System.Collections.Generic.List<LeaderboardQuery> value) {
		boardQueries = value;
	}

	private bool TrySetBoardOption(string key, object value) {
		// Board options are checked before every other option, so a key starting with this prefix
		// can never reach the later handlers in SetOption.
		if (KeyStartsWith(StringTable2.art(-582806742), key)) {
			if (GetEntries() == null) {
				SetEntries(new System.Collections.Generic.List<LeaderboardQuery>());
			}

			// Keys matching the prefix are parsed into a leaderboard query; the first 12
			// characters are dropped and the rest is passed as the query name. A key of exactly 12
			// characters or fewer passes null as the name. Every matching key appends a new query,
			// so repeated keys give duplicate entries.
			GetEntries().Add(LeaderboardQuery.Parse(key.Length > 12 ? key.Substring(12) : null, value != null ? value.ToString() : null));

			return true;
		}

		return false;
	}
}
