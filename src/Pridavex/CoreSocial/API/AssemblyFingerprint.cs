using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;

internal static partial class AssemblyFingerprint {
	private static AssemblyFingerprint.FingerprintState state = new AssemblyFingerprint.FingerprintState ();

	[MethodImpl (MethodImplOptions.NoInlining)]
	internal static long ComputeFingerprint ()
	{
		// Calls from another assembly, or through an unexpected frame, get a fixed value instead
		// of the computed one.
		if (Assembly.GetCallingAssembly () != typeof (AssemblyFingerprint).Assembly || !IsTrustedCaller ()) {
			return 5038234971328056794L;
		}
		long result;
		AssemblyFingerprint.FingerprintState lockObject;
		Monitor.Enter (lockObject = state);
		try {
			long value = state.GetValue ();
			// A stored zero means the value has not been computed yet.
			if (value == 0L) {
				Assembly assembly = Assembly.GetExecutingAssembly ();
				List<byte> bytes = new List<byte> ();
				AssemblyName assemblyName;
				try {
					assemblyName = assembly.GetName ();
				} catch {
					assemblyName = new AssemblyName (assembly.FullName);
				}
				byte[] token = assemblyName.GetPublicKeyToken ();
				if (token != null && token.Length == 0) {
					token = null;
				}
				if (token != null) {
					bytes.AddRange (token);
				}
				bytes.AddRange (Encoding.Unicode.GetBytes (assemblyName.Name));
				int ownToken = GetMetadataToken (typeof (AssemblyFingerprint));
				int markerToken = AssemblyFingerprint.MarkerOne.GetToken ();
				// Bytes of the two metadata tokens are interleaved in this exact order. Changing
				// the order changes the fingerprint.
				bytes.Add ((byte)(ownToken >> 24));
				bytes.Add ((byte)(markerToken >> 16));
				bytes.Add ((byte)(ownToken >> 8));
				bytes.Add ((byte)markerToken);
				bytes.Add ((byte)(ownToken >> 16));
				bytes.Add ((byte)(markerToken >> 8));
				bytes.Add ((byte)ownToken);
				bytes.Add ((byte)(markerToken >> 24));
				int count = bytes.Count;
				ulong hash = 0ul;
				for (int i = 0; i != count; i++) {
					hash += bytes [i];
					hash += hash << 20;
					hash ^= hash >> 12;
					// Each buffered byte is cleared once it has been hashed.
					bytes [i] = 0;
				}
				hash += hash << 6;
				hash ^= hash >> 22;
				hash += hash << 30;
				value = (long)hash;
				value ^= -2134260695749845712L;
				state.SetValue (value);
			}
			result = value;
		} finally {
			Monitor.Exit (lockObject);
		}
		return result;
	}

	[MethodImpl (MethodImplOptions.NoInlining)]
	private static bool IsTrustedCaller ()
	{
		if (!CheckCallerFrame ()) {
			return false;
		}
		return true;
	}

	[MethodImpl (MethodImplOptions.NoInlining)]
	private static bool CheckCallerFrame ()
	{
		StackTrace stackTrace = new StackTrace ();
		// Frame 3 is the caller of ComputeFingerprint: frame 0 is this method, frame 1 is
		// IsTrustedCaller and frame 2 is ComputeFingerprint. NoInlining on all three keeps that
		// count valid.
		StackFrame frame = stackTrace.GetFrame (3);
		MethodBase method = frame == null ? null : frame.GetMethod ();
		Type type = (method == null) ? null : method.DeclaringType;
		if (type == typeof (RuntimeMethodHandle)) {
			return false;
		}
		if (type == null) {
			return false;
		}
		if (type.Assembly != typeof (AssemblyFingerprint).Assembly) {
			return false;
		}
		return true;
	}

	private static int GetMetadataToken (Type type)
	{
		return type.MetadataToken;
	}

	private sealed partial class FingerprintState {
		private int low;
		private int high;

		internal FingerprintState ()
		{
			SetValue (0L);
		}
	}

	private sealed partial class MarkerOne {
		public MarkerOne ()
		{
		}
	}
}
