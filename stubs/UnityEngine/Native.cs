// Stand-in for the Unity engine's iOS plugin loading: DllImport("__Internal") resolves to the
// native stand-in library (stubs/native), as the engine links the plugins on iOS.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	internal static class Native
	{
		private const string LibraryName = "libgamenative.so";
		private static IntPtr sHandle;
		private static IntPtr sSoundUpdate, sLinkFrame;
		private static readonly TraceSink sTrace = line => EngineLoop.Trace(Marshal.PtrToStringUTF8(line));

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private delegate void TraceSink(IntPtr line);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private delegate void SetTraceFn(TraceSink sink);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private delegate int IntFn();

		[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		private delegate void TextSetFn(string text);

		private static string sLinkChannel;

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private delegate IntPtr TextFn(int id);

		/// <summary>Sets the resolver on every game assembly, loaded now or later.</summary>
		internal static void Install()
		{
			AppDomain.CurrentDomain.AssemblyLoad += (s, e) => SetResolver(e.LoadedAssembly);
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) SetResolver(a);
		}

		private static void SetResolver(Assembly a)
		{
			if (a.IsDynamic || a == typeof(Native).Assembly || a.GetName().Name.StartsWith("System") || a.GetName().Name.StartsWith("Microsoft")) return;
			try { NativeLibrary.SetDllImportResolver(a, Resolve); }
			catch (InvalidOperationException) { }
		}

		private static IntPtr Resolve(string name, Assembly assembly, DllImportSearchPath? path)
		{
			return name == "__Internal" ? Handle : IntPtr.Zero;
		}

		private static IntPtr Handle
		{
			get
			{
				if (sHandle == IntPtr.Zero)
				{
					sHandle = NativeLibrary.Load(Path.Combine(AppContext.BaseDirectory, LibraryName));
					Marshal.GetDelegateForFunctionPointer<SetTraceFn>(NativeLibrary.GetExport(sHandle, "StandIn_SetTrace"))(sTrace);
					sSoundUpdate = NativeLibrary.GetExport(sHandle, "SdSoundSystem_Update");
					sLinkFrame = NativeLibrary.GetExport(sHandle, "StandIn_LinkFrame");
					SetLinkChannel(sLinkChannel);
				}
				return sHandle;
			}
		}

		/// <summary>The local channel of the peer-to-peer plugin: a folder two hosts share.</summary>
		internal static void SetLinkChannel(string dir)
		{
			sLinkChannel = dir;
			if (sHandle != IntPtr.Zero) Marshal.GetDelegateForFunctionPointer<TextSetFn>(NativeLibrary.GetExport(sHandle, "StandIn_SetLinkChannel"))(dir);
		}

		/// <summary>
		/// The sound plugin's update timer fires once a frame, once the game uses it; the link's
		/// session reports a peer's close between frames.
		/// </summary>
		internal static void Tick()
		{
			if (sSoundUpdate != IntPtr.Zero) Marshal.GetDelegateForFunctionPointer<IntFn>(sSoundUpdate)();
			if (sLinkFrame != IntPtr.Zero) Marshal.GetDelegateForFunctionPointer<Action>(sLinkFrame)();
		}

		/// <summary>The text last rendered into a texture by the font plugin, for the screen dump.</summary>
		internal static string TextureText(int textureID)
		{
			if (sHandle == IntPtr.Zero) return null;
			return Marshal.PtrToStringUTF8(Marshal.GetDelegateForFunctionPointer<TextFn>(NativeLibrary.GetExport(sHandle, "StandIn_TextureText"))(textureID));
		}
	}
}
