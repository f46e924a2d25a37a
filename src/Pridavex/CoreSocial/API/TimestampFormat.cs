/// <summary>
/// DateTime encodings; Default is 0, so an unset field means Default.
/// </summary>
internal enum TimestampFormat
{
	Default,
	UnixEpochSeconds,
	UnixEpochMilliseconds,
	Ticks
}
