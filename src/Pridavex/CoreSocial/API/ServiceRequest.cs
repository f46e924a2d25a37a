/*
 * Builds a request for one package channel that carries a composite key and either a start index
 * or a MediaSegment. The first constructor starts with length 0 and an index. The second takes
 * length and index from the segment and hands the segment's Track, when present, to the base in
 * place of the user model. HandleCustomResponse reads the returned length, total and segment back.
 */
using System;
using Pridavex.CoreSocial.API;
using Pridavex.CoreSocial.API.Model;
internal sealed class ServiceRequest : RequestBase
{
	private CompositeKey requestKey;

	private uint index;

	private MediaSegment binding;

	private PackageInfo channel;

	private ulong length;

	private ulong total;

	public ServiceRequest(PackageInfo session, UserModel environment, CompositeKey facebookUser, uint id, IConnectionChannel inRequestDelegate)
		: base(environment, inRequestDelegate)
	{
		if (facebookUser == null)
		{
			throw new ArgumentNullException(StringTable2.Get(-582804070));
		}
		if (session == null)
		{
			throw new ArgumentNullException(StringTable2.Get(-582807146));
		}
		if (!session.HasName())
		{
			throw new ArgumentOutOfRangeException(StringTable2.Get(-582807146));
		}
		if (environment == null)
		{
			throw new ArgumentNullException(StringTable2.Get(-582795436));
		}
		// No segment is set here, so Binding stays null and WriteCustomData takes its session-id
		// branch.
		SetLength(0uL);
		SetChannel(session);
		SetIndex(id);
		SetRequest(facebookUser);
	}

	public ServiceRequest(PackageInfo session, UserModel environment, CompositeKey facebookUser, MediaSegment localAchievement, IConnectionChannel inRequestDelegate)
		: base((localAchievement.Track() != null) ? localAchievement.Track() : environment, inRequestDelegate)
	{
		if (facebookUser == null)
		{
			throw new ArgumentNullException(StringTable2.Get(-582804070));
		}
		if (session == null || !session.HasName())
		{
			throw new ArgumentNullException(StringTable2.Get(-582807146));
		}
		if (localAchievement == null)
		{
			throw new ArgumentNullException(StringTable2.Get(-582805689));
		}
		SetBinding(localAchievement);
		SetLength(Binding().SourceId());
		SetChannel(session);
		SetIndex(localAchievement.StartIndex());
		SetRequest(facebookUser);
	}

	public CompositeKey Request()
	{
		return requestKey;
	}

	private void SetRequest(CompositeKey value)
	{
		requestKey = value;
	}

	public uint Index()
	{
		return index;
	}

	private void SetIndex(uint value)
	{
		index = value;
	}

	public MediaSegment Binding()
	{
		return binding;
	}

	private void SetBinding(MediaSegment value)
	{
		binding = value;
	}

	public PackageInfo Channel()
	{
		return channel;
	}

	private void SetChannel(PackageInfo value)
	{
		channel = value;
	}

	public ulong Length()
	{
		return length;
	}

	private void SetLength(ulong value)
	{
		length = value;
	}

	public ulong Total()
	{
		return total;
	}

	private void SetTotal(ulong value)
	{
		total = value;
	}

	protected override void PrepareRequest()
	{
		// The name wraps the channel id between two fixed pieces, and the total is reset before
		// each run.
		SetName(StringTable2.Get(-582783845) + Channel().GetId() + StringTable2.Get(-582785796));
		SetTotal(0uL);
	}

	protected override void WriteCustomData(ICommandSession request)
	{
		using (((IParameterBinder)request).BeginObject())
		{
			if (Request() != null)
			{
				((IKeyedBinder)request).UnbindNamed(StringTable2.Get(-582785206));
				Request().WriteContent(request, GetExecutor().CurrentSession());
			}
			// A segment, when present, replaces the session id and index entirely.
			if (Binding() != null)
			{
				((IKeyedBinder)request).UnbindNamed(StringTable2.Get(-582805689));
				Binding().WriteData(request);
			}
			else
			{
				((IKeyedBinder)request).BindNamed(StringTable2.Get(-582807130), GetSession().GetId());
				// uint.MaxValue means no index, so the key is left out rather than sent.
				if (Index() != uint.MaxValue)
				{
					((IKeyedBinder)request).BindNamed(StringTable2.Get(-582808991), Index());
				}
			}
		}
	}

	protected override void HandleCustomResponse(ResponseMessage response)
	{
		// Only the first body item is read; an empty or missing body leaves length, total and
		// binding as they were.
		if (response.Body() != null && response.Body().IsNull() && response.Body().Count() > 0)
		{
			IValueBag result = response.Body().GetAt(0).Get(StringTable2.Get(-582785833));
			SetLength(result.Get(StringTable2.Get(-582785887), 0uL).AsULong());
			SetTotal(result.Get(StringTable2.Get(-582785876), 0uL).AsULong());
			if (result.Contains(StringTable2.Get(-582805689)))
			{
				if (Binding() == null)
				{
					// A first segment is built from the response; an existing one is rebuilt from
					// itself with the new length, and the segment data in the response goes
					// unread.
					SetBinding(new MediaSegment(result.Get(StringTable2.Get(-582805689)), GetSession(), Length()));
				}
				else
				{
					SetBinding(new MediaSegment(Binding(), GetSession(), Length()));
				}
			}
		}
		// Success is set whether or not the body held anything.
		SetState(JobState.FinishedWithSuccess);
	}
}
