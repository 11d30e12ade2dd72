// Stand-in for the host program that loads the binding on the Apple platform, shared by the example and
// the tests: its first use points Messaging's runtime library at the trampolines of objc_msgSend.S, and
// it registers classes with Debian's GNU Objective-C runtime, libobjc4.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace ApiDefinition {

	internal static class ObjCHost {
		const string LIBOBJC = "libobjc.so.4";

		static ObjCHost ()
		{
			NativeLibrary.SetDllImportResolver (Messaging.this_assembly, (name, assembly, path) =>
				name == "/usr/lib/libobjc.dylib" ? NativeLibrary.Load (Path.Combine (AppContext.BaseDirectory, "libobjc_msgSend.so")) : IntPtr.Zero);
		}

		[DllImport (LIBOBJC)]
		public extern static IntPtr sel_registerName (string name);

		[DllImport (LIBOBJC)]
		extern static IntPtr objc_allocateClassPair (IntPtr superclass, string name, nint extraBytes);

		[DllImport (LIBOBJC)]
		extern static bool class_addMethod (IntPtr cls, IntPtr selector, IntPtr imp, string types);

		[DllImport (LIBOBJC)]
		extern static void objc_registerClassPair (IntPtr cls);

		[DllImport (LIBOBJC)]
		public extern static IntPtr class_createInstance (IntPtr cls, nint extraBytes);

		/// <summary>
		/// Registers a class, once per name, with each public [UnmanagedCallersOnly] method of
		/// <paramref name="methods"/> under its name read with '_' as ':' (scale_by_ answers scale:by:).
		/// The type string only has to be there: nothing reads it.
		/// </summary>
		public static IntPtr RegisterClass (string name, IntPtr superclass, Type methods)
		{
			IntPtr cls = objc_allocateClassPair (superclass, name, 0);
			foreach (var method in methods.GetMethods ())
				if (method.IsDefined (typeof (UnmanagedCallersOnlyAttribute), false))
					class_addMethod (cls, sel_registerName (method.Name.Replace ('_', ':')), method.MethodHandle.GetFunctionPointer (), "@@:");
			objc_registerClassPair (cls);
			return cls;
		}
	}
}
