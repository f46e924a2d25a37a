/*
 * Holds one activity feed entry read from a value bag. ReadData fills the fields, RelativeTime
 * turns the timestamp into one of eight age buckets, and GetTargetName builds a per-entry name
 * from the entry id and an image size. Write emits the same seven keys that ReadData reads, with
 * the target type written as its enum name so that ParseTargetType can read it back.
 */
using System;
using Pridavex.CoreSocial.API.Model;
internal sealed class ActivityEntry : NamedObject
{
	private string key;

	private DateTime timestamp;

	private ActivityTargetType targetType;

	private string text;

	private string subject;

	private string imageUrl;

	private string icon;

	internal ActivityEntry(IValueBag data)
		: base(data)
	{
	}

	public string Key()
	{
		return key;
	}

	private void SetKey(string value)
	{
		key = value;
	}

	public DateTime Timestamp()
	{
		return timestamp;
	}

	private void SetTimestamp(DateTime value)
	{
		timestamp = value;
	}

	public string RelativeTime()
	{
		// MinValue is the field's default before ReadData runs, and it gets its own result rather
		// than falling into the oldest bucket.
		if (Timestamp() == DateTime.MinValue)
		{
			return StringTable2.Get(-582807310);
		}
		// The span is measured against local time; a timestamp in the future gives a negative
		// span, which is below one minute and so lands in the first bucket.
		TimeSpan timeSpan = DateTime.Now - Timestamp();
		// Buckets are tested from the smallest upper bound up, so the first match wins: a 3-minute
		// span fails the 1-minute test and returns at the 5-minute one, and a 30-hour span fails
		// 24h and returns at 48h.
		if (timeSpan < new TimeSpan(0, 1, 0))
		{
			return StringTable2.Get(-582807349);
		}
		if (timeSpan < new TimeSpan(0, 5, 0))
		{
			return StringTable2.Get(-582807334);
		}
		if (timeSpan < new TimeSpan(1, 0, 0))
		{
			return StringTable2.Get(-582807380);
		}
		if (timeSpan < new TimeSpan(5, 0, 0))
		{
			return StringTable2.Get(-582807412);
		}
		if (timeSpan < new TimeSpan(24, 0, 0))
		{
			return StringTable2.Get(-582807456);
		}
		if (timeSpan < new TimeSpan(48, 0, 0))
		{
			return StringTable2.Get(-582807430);
		}
		if (timeSpan < new TimeSpan(168, 0, 0))
		{
			return StringTable2.Get(-582807478);
		}
		// Reached for spans of seven days (168 hours) or more.
		return StringTable2.Get(-582807462);
	}

	public ActivityTargetType TargetType()
	{
		return targetType;
	}

	private void SetTargetType(ActivityTargetType value)
	{
		targetType = value;
	}

	internal string Text()
	{
		return text;
	}

	private void SetText(string value)
	{
		text = value;
	}

	public bool HasText()
	{
		return NamedObject.HasText(Text());
	}

	internal string Subject()
	{
		return subject;
	}

	private void SetSubject(string value)
	{
		subject = value;
	}

	public bool HasSubject()
	{
		return NamedObject.HasText(Subject());
	}

	public string ImageUrl()
	{
		return imageUrl;
	}

	private void SetImageUrl(string value)
	{
		imageUrl = value;
	}

	public string Icon()
	{
		return icon;
	}

	private void SetIcon(string value)
	{
		icon = value;
	}

	public string GetFirstTargetName()
	{
		return GetTargetName(ImageSize.Small);
	}

	public string GetSecondTargetName()
	{
		return GetTargetName(ImageSize.Medium);
	}

	public string GetThirdTargetName()
	{
		return GetTargetName(ImageSize.Large);
	}

	public string GetTargetName(ImageSize size)
	{
		string text;
		// Each size picks its own suffix; any other ImageSize value throws
		// ArgumentOutOfRangeException before anything is built.
		switch (size)
		{
		case ImageSize.Large:
			text = StringTable2.Get(-582807506);
			break;
		case ImageSize.Medium:
			text = StringTable2.Get(-582807494);
			break;
		case ImageSize.Small:
			text = StringTable2.Get(-582807545);
			break;
		default:
			throw new ArgumentOutOfRangeException(StringTable2.Get(-582807533));
		}
		// Three fixed pieces surround the entry id, followed by the size suffix, so names for two
		// entries differ only in the id part.
		return StringTable2.Get(-582807523) + StringTable2.Get(-582805506) + GetId() + StringTable2.Get(-582805555) + text;
	}

	internal override void ReadData(IValueBag data)
	{
		// Key is read without a fallback, while every other key has one: DateTime.Now for the
		// timestamp and null for the strings.
		SetKey(data.Get(StringTable2.Get(-582796982)).AsString());
		SetTimestamp(data.Get(StringTable2.Get(-582805600), DateTime.Now).AsDateTime());
		SetText(data.Get(StringTable2.Get(-582807139), (string)null).AsString());
		SetSubject(data.Get(StringTable2.Get(-582807130), (string)null).AsString());
		SetImageUrl(data.Get(StringTable2.Get(-582805583), (string)null).AsString());
		SetIcon(data.Get(StringTable2.Get(-582805631), (string)null).AsString());
		// A missing target type reads as null, which ParseTargetType maps to None.
		string str = data.Get(StringTable2.Get(-582805616), (string)null).AsString();
		SetTargetType(ParseTargetType(str));
	}

	private static ActivityTargetType ParseTargetType(string mapping)
	{
		// Tests run in order: empty input first, then a fixed table compared case-insensitively
		// under the invariant culture, where two strings both map to Challenge, then Enum.Parse.
		if (String.IsNullOrEmpty(mapping))
		{
			return ActivityTargetType.None;
		}
		if (String.Compare(mapping, StringTable2.Get(-582805658), StringComparison.InvariantCultureIgnoreCase) == 0)
		{
			return ActivityTargetType.Challenge;
		}
		if (String.Compare(mapping, StringTable2.Get(-582805642), StringComparison.InvariantCultureIgnoreCase) == 0)
		{
			return ActivityTargetType.Challenge;
		}
		if (String.Compare(mapping, StringTable2.Get(-582805689), StringComparison.InvariantCultureIgnoreCase) == 0)
		{
			return ActivityTargetType.Score;
		}
		if (String.Compare(mapping, StringTable2.Get(-582806908), StringComparison.InvariantCultureIgnoreCase) == 0)
		{
			return ActivityTargetType.Achievement;
		}
		if (String.Compare(mapping, StringTable2.Get(-582805677), StringComparison.InvariantCultureIgnoreCase) == 0)
		{
			return ActivityTargetType.PromotionPayment;
		}
		if (String.Compare(mapping, StringTable2.Get(-582805718), StringComparison.InvariantCultureIgnoreCase) == 0)
		{
			return ActivityTargetType.Friends;
		}
		if (String.Compare(mapping, StringTable2.Get(-582805702), StringComparison.InvariantCultureIgnoreCase) == 0)
		{
			return ActivityTargetType.Facebook;
		}
		if (String.Compare(mapping, StringTable2.Get(-582805740), StringComparison.InvariantCultureIgnoreCase) == 0)
		{
			return ActivityTargetType.Twitter;
		}
		try
		{
			// With ignoreCase true, Enum.Parse accepts member names in any case and also numeric
			// strings; anything else throws and yields None.
			return (ActivityTargetType)Enum.Parse(typeof(ActivityTargetType), mapping, true);
		}
		catch
		{
			return ActivityTargetType.None;
		}
	}

	internal override void WriteData(ICommandSession value)
	{
		throw new InvalidOperationException();
	}

	internal override void Write(ICommandSession request)
	{
		// All seven fields go inside one object scope that the using block closes.
		using (((IParameterBinder)request).BeginObject())
		{
			((IKeyedBinder)request).BindNamed(StringTable2.Get(-582796982), Key());
			((IKeyedBinder)request).BindNamed(StringTable2.Get(-582805600), Timestamp());
			((IKeyedBinder)request).BindNamed(StringTable2.Get(-582807139), Text());
			((IKeyedBinder)request).BindNamed(StringTable2.Get(-582807130), Subject());
			((IKeyedBinder)request).BindNamed(StringTable2.Get(-582805583), ImageUrl());
			((IKeyedBinder)request).BindNamed(StringTable2.Get(-582805631), Icon());
			((IKeyedBinder)request).BindNamed(StringTable2.Get(-582805616), TargetType().ToString());
		}
	}
}
