/*
 * Keeps a saved list of resource entries, parses and builds line-based requests made of prefixed
 * tokens, and adapts platform achievement data to Unity's social platform interfaces. CacheStore2
 * rebuilds its array on every change and saves the profile through CacheStore, while its Write and
 * Subscribe methods move the list into and out of a session under one shared key.
 * AchievementAdapter and AchievementDescription both derive from PlatformObject, which holds a
 * non-null platform that they query for game info, user records, a message store and fallback
 * icons. Progress reports run through the store's events, and each outcome removes the handlers
 * before the callback runs. ImageLoader owns one texture that is filled from an embedded resource,
 * bytes, a copied texture or a download, and AchievementDescription uses it to switch to the
 * achieved icon.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Holds the entries for one asset. Changes made through SetItem and Clear are saved at once, while
/// loading through Subscribe replaces the array without saving.
/// </summary>
internal sealed class CacheStore2 : IEventSubscriber, IRecordWriter
{
	/// <summary>
	/// Passed to SaveProfile on each save and, cast to PackageInfo, to ResourceEntry.Create when
	/// loading.
	/// </summary>
	private LocalizedAsset asset;

	/// <summary>
	/// Starts as an empty array from the constructor. Lookups scan it in order, so the first entry
	/// that matches an id wins.
	/// </summary>
	private ResourceEntry[] items;

	internal CacheStore2 (LocalizedAsset asset)
	{
		this.SetAsset (asset);
		this.SetItems (new ResourceEntry[0]);
	}

	private LocalizedAsset GetAsset ()
	{
		return this.asset;
	}

	private void SetAsset (LocalizedAsset asset)
	{
		this.asset = asset;
	}

	/// <summary>
	/// Returns the live array itself, not a copy, so writing into it changes the store without a
	/// save.
	/// </summary>
	public ResourceEntry[] GetItems ()
	{
		return this.items;
	}

	private void SetItems (ResourceEntry[] items)
	{
		this.items = items;
	}

	public ResourceEntry GetItem (string id)
	{
		return this.FindItem (id);
	}

	/// <summary>
	/// Builds a new array on every change, so arrays already returned by GetItems are never
	/// altered. The profile is saved after each change.
	/// </summary>
	public ResourceEntry SetItem (ResourceEntry entry, string name)
	{
		if (entry == null) {
			throw new ArgumentNullException (StringTable2.GetString (-582808060));
		}
		if (entry.NodeType () == EntryState2.Invalid) {
			throw new ArgumentOutOfRangeException (StringTable2.GetString (-582808060), StringTable2.GetString (-582808168));
		}
		if (string.IsNullOrEmpty (name)) {
			throw new ArgumentNullException (StringTable2.GetString (-582808255));
		}
		// An existing id is updated at its index, while a missing one (index -1) is appended. With
		// 3 entries, a new id goes into slot 3 of a 4-slot array.
		int num = this.IndexOfItem (entry.GetId ());
		ResourceEntry result;
		ResourceEntry[] array;
		if (num < 0) {
			array = new ResourceEntry[this.GetItems ().Length + 1];
			Array.Copy (this.GetItems (), array, this.GetItems ().Length);
			// A new id gets an entry with null data and title. An existing one keeps its old entry
			// as the base and takes the new data and title.
			result = new ResourceEntry (entry, null, null, name);
			array [this.GetItems ().Length] = result;
		} else {
			array = new ResourceEntry[this.GetItems ().Length];
			Array.Copy (this.GetItems (), array, this.GetItems ().Length);
			result = new ResourceEntry (array [num], entry.Data (), entry.Title (), name);
			array [num] = result;
		}
		// The new array is swapped in before saving, so Notify writes the changed list.
		this.SetItems (array);
		this.Notify ();
		return result;
	}

	public bool HasItem (string id)
	{
		return this.FindItem (id) != null;
	}

	/// <summary>
	/// Linear scan. FindItem, HasItem and GetItem all return the first entry whose MatchesId
	/// accepts the id, or null when none does.
	/// </summary>
	public ResourceEntry FindItem (string id)
	{
		foreach (ResourceEntry entry in this.GetItems ()) {
			if (entry.MatchesId (id)) {
				return entry;
			}
		}
		return null;
	}

	/// <summary>
	/// Scans in the same order as FindItem, so the index it returns points at the entry FindItem
	/// would give.
	/// </summary>
	public int IndexOfItem (string id)
	{
		for (int i = 0; i < this.GetItems ().Length; i++) {
			if (this.GetItems () [i].MatchesId (id)) {
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Unlike Subscribe with no list, clearing also saves the now empty list.
	/// </summary>
	public void Clear ()
	{
		this.SetItems (new ResourceEntry[0]);
		this.Notify ();
	}

	/// <summary>
	/// Saves through CacheStore.SaveProfile with this store and its asset. It is called after
	/// SetItem and Clear but not after Subscribe.
	/// </summary>
	internal void Notify ()
	{
		CacheStore.SaveProfile (this, this.GetAsset ());
	}

	/// <summary>
	/// Writes one object holding the current time and an array with every entry, each entry writing
	/// itself into the session. The array key is the same one Subscribe reads back.
	/// </summary>
	void IRecordWriter.Write (ICommandSession session)
	{
		// Both scopes are disposed in finally blocks, the inner array before the outer object, so
		// they close in reverse order of opening even when an entry's Write throws.
		IKeyedBinder scope = ((IParameterBinder)session).BeginObject ();
		try {
			((IKeyedBinder)session).BindNamed (StringTable2.GetString (-582808239), DateTime.Now);
			IDataBinder list = ((IParameterBinder)session).BeginArray (StringTable2.GetString (-582797742));
			try {
				foreach (ResourceEntry entry in this.GetItems ()) {
					entry.Write (session);
				}
			} finally {
				if (list != null) {
					list.Dispose ();
				}
			}
		} finally {
			if (scope != null) {
				scope.Dispose ();
			}
		}
	}

	/// <summary>
	/// A null bag, or one without the list key, resets the store to empty.
	/// </summary>
	void IEventSubscriber.Subscribe (IValueBag values)
	{
		if (values != null && values.ContainsKey (StringTable2.GetString (-582797742))) {
			IValueBag list = values.GetValue (StringTable2.GetString (-582797742));
			// The array is sized from the child count and the loop fills each slot in order, so a
			// list with 2 children gives a two-entry array.
			ResourceEntry[] array = new ResourceEntry[list.GetCount ()];
			int num = 0;
			foreach (IValueBag child in list.GetValues ()) {
				array [num++] = ResourceEntry.Create ((PackageInfo)this.GetAsset (), child);
			}
			this.SetItems (array);
			return;
		}
		this.SetItems (new ResourceEntry[0]);
	}
}

/// <summary>
/// Line-based text made of an optional '@' name line followed by one PrefixedToken per line. Parse
/// reads it, and WriteTo and BuildText produce it.
/// </summary>
internal sealed class Request
{
	private string name;

	/// <summary>
	/// Never null. The constructor substitutes an empty array.
	/// </summary>
	private PrefixedToken[] entries;

	private Request (string name, PrefixedToken[] entries)
	{
		this.SetName (name);
		this.SetEntries (entries ?? new PrefixedToken[0]);
	}

	public string GetName ()
	{
		return this.name;
	}

	private void SetName (string name)
	{
		this.name = name;
	}

	public PrefixedToken[] GetEntries ()
	{
		return this.entries;
	}

	private void SetEntries (PrefixedToken[] entries)
	{
		this.entries = entries;
	}

	/// <summary>
	/// Returns the first entry whose MatchesHost accepts host, or null. Each FindXxxEntry helper
	/// passes one fixed key.
	/// </summary>
	public PrefixedToken FindEntry (string host)
	{
		foreach (PrefixedToken entry in this.GetEntries ()) {
			if (entry.MatchesHost (host)) {
				return entry;
			}
		}
		return null;
	}

	/// <summary>
	/// Replaces only the first match, in the shared array. Does nothing when no entry matches.
	/// </summary>
	internal void ReplaceEntry (string host, PrefixedToken entry)
	{
		for (int i = 0; i < this.GetEntries ().Length; i++) {
			if (this.GetEntries () [i].MatchesHost (host)) {
				this.GetEntries () [i] = entry;
				break;
			}
		}
	}

	public PrefixedToken FindValueEntry ()
	{
		return this.FindEntry (StringTable2.GetString (-582797173));
	}

	public PrefixedToken FindFirstKeyEntry ()
	{
		return this.FindEntry (StringTable2.GetString (-582791376));
	}

	public PrefixedToken FindSecondKeyEntry ()
	{
		return this.FindEntry (StringTable2.GetString (-582791362));
	}

	public PrefixedToken FindThirdKeyEntry ()
	{
		return this.FindEntry (StringTable2.GetString (-582791420));
	}

	public PrefixedToken FindFourthKeyEntry ()
	{
		return this.FindEntry (StringTable2.GetString (-582791406));
	}

	/// <summary>
	/// Writes the name on its own line only when it is set, then lets each entry append itself in
	/// array order.
	/// </summary>
	public void WriteTo (StringBuilder builder)
	{
		if (!string.IsNullOrEmpty (this.GetName ())) {
			builder.AppendLine (this.GetName ());
		}
		PrefixedToken[] array = this.GetEntries ();
		for (int i = 0; i < array.Length; i++) {
			PrefixedToken entry = array [i];
			entry.AppendTo (builder);
		}
	}

	public string BuildText ()
	{
		StringBuilder stringBuilder = new StringBuilder ();
		this.WriteTo (stringBuilder);
		return stringBuilder.ToString ();
	}

	public override string ToString ()
	{
		return this.BuildText ();
	}

	/// <summary>
	/// The first line becomes the name only when it starts with '@' and contains no ':'. Otherwise
	/// it is parsed as an entry, even when empty.
	/// </summary>
	public static Request Parse (string text)
	{
		if (string.IsNullOrEmpty (text)) {
			throw new ArgumentNullException (StringTable2.GetString (-582797526));
		}
		StringReader stringReader = new StringReader (text);
		string value = null;
		List<PrefixedToken> list = new List<PrefixedToken> ();
		string line = stringReader.ReadLine ();
		// "@list\nA\nB" gives the name "@list" and entries A and B, while "@x:1\nA" keeps "@x:1"
		// as the first entry because it holds a colon.
		if (!string.IsNullOrEmpty (line) && line [0] == '@' && line.IndexOf (':') < 0) {
			value = line;
		} else {
			list.Add (new PrefixedToken (line));
		}
		// Later lines always become entries, even when empty or starting with '@'.
		while ((line = stringReader.ReadLine ()) != null) {
			list.Add (new PrefixedToken (line));
		}
		return new Request (value, list.ToArray ());
	}

	/// <summary>
	/// Builds a request with no name: first goes under the key FindThirdKeyEntry looks for, then
	/// value under FindValueEntry's key, then optionally last with prefix under
	/// FindFourthKeyEntry's key. First "a", value 5 and an empty last give two entries, the second
	/// holding "5".
	/// </summary>
	public static Request Create (string first, int value, string prefix, string last)
	{
		if (first == null) {
			throw new ArgumentNullException (StringTable2.GetString (-582791400));
		}
		List<PrefixedToken> list = new List<PrefixedToken> ();
		list.Add (new PrefixedToken (StringTable2.GetString (-582791420), null, first));
		list.Add (new PrefixedToken (StringTable2.GetString (-582797173), null, value.ToString ()));
		// When last is empty, its entry and prefix are both left out.
		if (!string.IsNullOrEmpty (last)) {
			list.Add (new PrefixedToken (StringTable2.GetString (-582791406), prefix, last));
		}
		return new Request (null, list.ToArray ());
	}
}

/// <summary>
/// Base for objects tied to one platform. The constructor rejects null, so GetContext never returns
/// null in subclasses.
/// </summary>
internal class PlatformObject
{
	private WelmeVanPlatform platform;

	protected PlatformObject (WelmeVanPlatform platform)
	{
		if (platform == null) {
			throw new ArgumentNullException (StringTable2.GetString (-582807778));
		}
		this.SetContext (platform);
	}

	protected WelmeVanPlatform GetContext ()
	{
		return this.platform;
	}

	private void SetContext (WelmeVanPlatform platform)
	{
		this.platform = platform;
	}

	/// <summary>
	/// Compares with ==, so it tells whether this object was built for the given platform.
	/// </summary>
	internal bool IsSameContext (WelmeVanPlatform platform)
	{
		return this.GetContext () == platform;
	}
}

/// <summary>
/// Wraps an achievement record for IAchievement. percentCompleted is a 0 to 100 value that
/// ReportProgress maps onto the achievement's own bounds.
/// </summary>
internal sealed class AchievementAdapter : PlatformObject, IAchievement
{
	private double progress;

	private string identifier;

	private bool isCompleted;

	private DateTime reportedDate;

	/// <summary>
	/// With a null record every field keeps its default: null id, 0 percent, not completed.
	/// </summary>
	internal AchievementAdapter (WelmeVanPlatform platform, ArchiveItem record) : base (platform)
	{
		if (record != null) {
			this.id = record.Record ().GetId ();
			// The stored progress is multiplied by 100 to give a percentage, then clamped by the
			// setter.
			this.percentCompleted = record.Progress () * 100.0;
			this.completed = record.IsComplete ();
			this.lastReportedDate = record.Timestamp ();
		}
	}

	public void ReportProgress (Action<bool> callback)
	{
		// Throws when the game has no achievement with this id, before any store call.
		RankEntry info = this.GetContext ().GetGameInfo ().GetAchievementInfo (this.id);
		if (info == null) {
			throw new InvalidOperationException (StringTable2.GetString (-582791581));
		}
		ArchiveItem record = this.GetContext ().GetUserService ().GetAchievement (this.id);
		// A record that is already complete reports success at once and sends nothing to the
		// store.
		if (record != null && record.IsComplete ()) {
			if (callback != null) {
				callback (true);
			}
			return;
		}
		// Maps the percentage onto the achievement's bounds, which a user with no record yet has
		// too. With lower 10, upper 110 and 25 percent: 10 + 25 × 100 / 100 = 35.
		uint upper = info.GetUpperBound ();
		uint lower = info.GetLowerBound ();
		uint value = lower + (uint)(this.progress * (double)(upper - lower) / 100.0);
		// The order of steps is: write the value, pass the callback to RaiseStatusChanged, attach
		// the handlers, then read the record. Finish later reads the store's status state back and
		// casts it to Action<bool>.
		IRecordStore store = this.GetContext ().GetMessageService ();
		store.ReadRecordAt (this.id, value);
		((INotifier)store).RaiseStatusChanged (callback);
		((INotifier)store).AddStatusChangedHandler (new EventHandler<ContextArgs<INotifier>> (this.OnStatusChanged));
		// Progress events share the status handler, so either one ends the report as a failure.
		store.AddProgressChangedHandler (new EventHandler<ContextArgs<INotifier>> (this.OnStatusChanged));
		store.AddRecordChangedHandler (new EventHandler<ContextArgs<IRecordStore>> (this.OnRecordChanged));
		store.ReadRecord (this.id);
	}

	/// <summary>
	/// Called once per outcome. It removes all three handlers before invoking the callback, so a
	/// repeated event does not find this method still subscribed.
	/// </summary>
	private void Finish (IRecordStore store, bool success)
	{
		Action<bool> action = (Action<bool>)((INotifier)store).GetStatusState ();
		// New delegates with the same target and method compare equal, so these removals detach
		// the ones added in ReportProgress.
		store.RemoveStatusChangedHandler (new EventHandler<ContextArgs<INotifier>> (this.OnStatusChanged));
		store.RemoveProgressChangedHandler (new EventHandler<ContextArgs<INotifier>> (this.OnStatusChanged));
		store.RemoveRecordChangedHandler (new EventHandler<ContextArgs<IRecordStore>> (this.OnRecordChanged));
		if (action != null) {
			action (success);
		}
	}

	/// <summary>
	/// A record change counts as success. Status or progress events count as failure.
	/// </summary>
	private void OnRecordChanged (object sender, ContextArgs<IRecordStore> args)
	{
		this.Finish (args.Item (), true);
	}

	private void OnStatusChanged (object sender, ContextArgs<INotifier> args)
	{
		this.Finish (args.Item () as IRecordStore, false);
	}

	public string id {
		get {
			return this.identifier;
		}
		set {
			this.identifier = value;
		}
	}

	public double percentCompleted {
		get {
			return this.progress;
		}
		// Values are clamped to the range 0 to 100.
		set {
			if (value < 0.0) {
				this.progress = 0.0;
				return;
			}
			if (value > 100.0) {
				this.progress = 100.0;
				return;
			}
			this.progress = value;
		}
	}

	public bool completed {
		get {
			return this.isCompleted;
		}
		private set {
			this.isCompleted = value;
		}
	}

	public bool hidden {
		get {
			return false;
		}
	}

	public DateTime lastReportedDate {
		get {
			return this.reportedDate;
		}
		private set {
			this.reportedDate = value;
		}
	}

	public override string ToString ()
	{
		return this.id;
	}
}

/// <summary>
/// Owns a single texture whose object stays the same while its pixels are replaced. The loaded and
/// loading flags describe its state and block further loads.
/// </summary>
internal sealed class ImageLoader
{
	/// <summary>
	/// Returned by ToString. It names the image source, such as a resource name or url, and falls
	/// back to a fixed text when empty.
	/// </summary>
	private string description;

	private Texture2D texture;

	private bool loaded;

	private bool loading;

	public ImageLoader (Assembly assembly, string resourceName)
	{
		// The 4×4 texture is a placeholder. LoadImage resizes it to the decoded image.
		this.SetTexture (new Texture2D (4, 4));
		this.description = StringTable2.GetString (-582791680);
		if (assembly != null && !string.IsNullOrEmpty (resourceName)) {
			using (Stream manifestResourceStream = assembly.GetManifestResourceStream (resourceName)) {
				if (manifestResourceStream == null) {
					// An assembly without the named resource throws, while a null assembly or an
					// empty name just leaves the placeholder.
					throw new ArgumentException (StringTable2.GetString (-582782625), StringTable2.GetString (-582801640));
				}
				BinaryReader binaryReader = new BinaryReader (manifestResourceStream);
				try {
					// Reads the whole stream in one call, so its Length must fit in an int.
					ImageConversion.LoadImage (this.GetTexture (), binaryReader.ReadBytes ((int)manifestResourceStream.Length));
				} finally {
					((IDisposable)binaryReader).Dispose ();
				}
				this.description = StringTable2.GetString (-582791660) + resourceName;
			}
		}
	}

	public ImageLoader (Texture2D source)
	{
		if (source == null) {
			throw new ArgumentNullException (StringTable2.GetString (-582791711));
		}
		this.SetTexture (new Texture2D (source.width, source.height));
		// Copies the pixels, so later changes to source do not reach this texture.
		this.GetTexture ().SetPixels32 (source.GetPixels32 ());
		// Passing true rebuilds mipmaps for the copied pixels.
		this.GetTexture ().Apply (true);
		this.description = StringTable2.GetString (-582791693);
	}

	public ImageLoader (byte[] data)
	{
		this.SetTexture (new Texture2D (4, 4));
		this.description = StringTable2.GetString (-582791680);
		// Null data keeps the 4×4 placeholder and the default description.
		if (data != null) {
			ImageConversion.LoadImage (this.GetTexture (), data);
			this.description = StringTable2.GetString (-582791743);
		}
	}

	public ImageLoader ()
	{
		this.SetTexture (new Texture2D (4, 4));
		this.description = StringTable2.GetString (-582791724);
	}

	public Texture2D GetTexture ()
	{
		return this.texture;
	}

	private void SetTexture (Texture2D texture)
	{
		this.texture = texture;
	}

	public bool IsImageLoaded ()
	{
		return this.loaded;
	}

	private void SetLoaded (bool loaded)
	{
		this.loaded = loaded;
	}

	public bool IsImageLoading ()
	{
		return this.loading;
	}

	private void SetLoading (bool loading)
	{
		this.loading = loading;
	}

	public void BeginDownload (IResourceLocator locator, string url, int retryCount)
	{
		// A download already in progress makes later calls, including those with a null locator,
		// return without effect.
		if (this.IsImageLoading ()) {
			return;
		}
		if (locator == null) {
			throw new ArgumentNullException (StringTable2.GetString (-582809618));
		}
		this.description = url;
		// An empty url only updates the description and starts nothing.
		if (!string.IsNullOrEmpty (url)) {
			// Loading is set before the fetch starts and cleared by whichever handler runs, so
			// ApplyTexture and further downloads stay blocked in between. The handlers are
			// attached before Connect is called.
			this.SetLoading (true);
			ResourceFetcher fetcher = locator.FindResource (url);
			fetcher.Succeeded += new EventHandler<ResponseEventArgs2> (this.OnDownloaded);
			fetcher.Failed += new EventHandler<ResponseEventArgs2> (this.OnDownloadFailed);
			fetcher.SetRetryCount (retryCount);
			fetcher.Connect ();
		}
	}

	public void ApplyTexture (Texture2D source)
	{
		if (this.IsImageLoading ()) {
			return;
		}
		if (source == null) {
			throw new ArgumentNullException (StringTable2.GetString (-582809688));
		}
		// The texture takes the size of source before its pixels are copied.
		this.GetTexture ().Resize (source.width, source.height);
		this.GetTexture ().SetPixels32 (source.GetPixels32 ());
		this.GetTexture ().Apply ();
		this.description = StringTable2.GetString (-582791743);
		this.SetLoaded (true);
	}

	/// <summary>
	/// True only when nothing is loaded or loading and the user has a location. After a failed
	/// download, loaded stays false, so this can become true again.
	/// </summary>
	internal bool CanBeLoaded (UserModel user)
	{
		return !this.IsImageLoaded () && !this.IsImageLoading () && user != null && user.HasLocation ();
	}

	private void OnDownloaded (object sender, ResponseEventArgs2 args)
	{
		// Both handlers are detached on either outcome, so a fetcher cannot call back into this
		// loader again.
		args.GetFetcher ().Succeeded -= new EventHandler<ResponseEventArgs2> (this.OnDownloaded);
		args.GetFetcher ().Failed -= new EventHandler<ResponseEventArgs2> (this.OnDownloadFailed);
		ImageConversion.LoadImage (this.GetTexture (), args.GetBytes ());
		this.SetLoaded (true);
		this.SetLoading (false);
	}

	private void OnDownloadFailed (object sender, ResponseEventArgs2 args)
	{
		args.GetFetcher ().Succeeded -= new EventHandler<ResponseEventArgs2> (this.OnDownloaded);
		args.GetFetcher ().Failed -= new EventHandler<ResponseEventArgs2> (this.OnDownloadFailed);
		// Only clears loading. The texture keeps whatever pixels it held before.
		this.SetLoading (false);
	}

	public override string ToString ()
	{
		if (!string.IsNullOrEmpty (this.description)) {
			return this.description;
		}
		return StringTable2.GetString (-582803610);
	}
}

/// <summary>
/// Exposes an achievement's text, points and icon through IAchievementDescription. The icon starts
/// as the achieved or unachieved one, chosen from the user's record at construction.
/// </summary>
internal sealed class AchievementDescription : PlatformObject, IAchievementDescription
{
	private readonly string identifier;

	private readonly ImageLoader loader;

	private bool showsAchievedImage;

	/// <summary>
	/// File names without extension, taken from the entry's resource path and its description.
	/// </summary>
	private readonly string achievedImageName;

	private readonly string unachievedImageName;

	private string titleText;

	private string descriptionText;

	private int pointValue;

	internal AchievementDescription (WelmeVanPlatform platform, RankEntry entry) : base (platform)
	{
		if (entry == null) {
			throw new ArgumentNullException (StringTable2.GetString (-582806856));
		}
		this.identifier = entry.GetId ();
		this.title = entry.GetDefaultQuery ();
		this.achievedDescription = entry.GetDefaultUrl ();
		// Points are the identifier value divided by 100 and truncated, so 1250 gives 12.
		this.points = (int)(entry.GetIdentifier ().GetValue () / 100.0);
		this.showsAchievedImage = this.IsAchieved ();
		this.achievedImageName = AchievementDescription.GetFileName (entry.GetResourcePath ());
		this.unachievedImageName = AchievementDescription.GetFileName (entry.GetDescription ());
		// ImageLoader(Texture2D) copies the chosen icon into its own texture, which the image
		// getter later overwrites in place.
		this.loader = new ImageLoader (AchievementDescription.LoadIcon (this.GetContext (), this.IsAchieved () ? this.achievedImageName : this.unachievedImageName, this.showsAchievedImage));
	}

	public string id {
		get {
			return this.identifier;
		}
		// Assigned values are ignored.
		set {
		}
	}

	public string title {
		get {
			return this.titleText;
		}
		private set {
			this.titleText = value;
		}
	}

	public Texture2D image {
		get {
			// Switches to the achieved icon the first time the achievement is found complete.
			// After that the flag stops further reloads.
			if (!this.showsAchievedImage && this.IsAchieved ()) {
				this.showsAchievedImage = true;
				this.loader.ApplyTexture (AchievementDescription.LoadIcon (this.GetContext (), this.achievedImageName, true));
			}
			return this.loader.GetTexture ();
		}
	}

	public string achievedDescription {
		get {
			return this.descriptionText;
		}
		private set {
			this.descriptionText = value;
		}
	}

	public string unachievedDescription {
		get {
			// Returns the same text as achievedDescription.
			return this.achievedDescription;
		}
	}

	public bool hidden {
		get {
			return false;
		}
	}

	public int points {
		get {
			return this.pointValue;
		}
		private set {
			this.pointValue = value;
		}
	}

	/// <summary>
	/// Looks up the user's record on each call, so the result follows later completions.
	/// </summary>
	private bool IsAchieved ()
	{
		ArchiveItem record = this.GetContext ().GetUserService ().GetAchievement (this.identifier);
		return record != null && record.IsComplete ();
	}

	public override string ToString ()
	{
		return this.id;
	}

	/// <summary>
	/// Loads from Resources under a fixed prefix plus name. An empty name, a missing asset, an
	/// asset that is not a texture or an exception all give null.
	/// </summary>
	private static Texture2D LoadResource (string name)
	{
		if (string.IsNullOrEmpty (name)) {
			return null;
		}
		string path = StringTable2.GetString (-582791639) + name;
		try {
			UnityEngine.Object @object = Resources.Load (path);
			return @object as Texture2D;
		} catch (Exception) {
			return null;
		}
	}

	private static Texture2D LoadIcon (WelmeVanPlatform platform, string name, bool achieved)
	{
		if (string.IsNullOrEmpty (name)) {
			return null;
		}
		Texture2D texture2D = AchievementDescription.LoadResource (name);
		// A missing resource falls back to a platform icon. The achievement icon is used when not
		// yet achieved, and the leaderboard icon when achieved.
		if (texture2D == null && platform != null) {
			if (!achieved) {
				return platform.GetAchievementIcon ();
			}
			return platform.GetLeaderboardIcon ();
		}
		return texture2D;
	}

	/// <summary>
	/// For example, "icons/gold.png" gives "gold".
	/// </summary>
	private static string GetFileName (string path)
	{
		return Path.GetFileNameWithoutExtension (path);
	}
}
