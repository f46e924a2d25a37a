// The rest of the partial AssemblyFingerprint (AssemblyFingerprint.cs holds the declared part): the stored value
// and the marker's token that ComputeFingerprint uses.
internal static partial class AssemblyFingerprint {
	private sealed partial class FingerprintState {
		internal long GetValue ()
		{
			return (long)high << 32 | (uint)low;
		}

		internal void SetValue (long value)
		{
			low = (int)value;
			high = (int)(value >> 32);
		}
	}

	private sealed partial class MarkerOne {
		internal static int GetToken ()
		{
			return typeof (MarkerOne).MetadataToken;
		}
	}
}
