// Registers a class Counter and its subclass Doubler on the stand-in runtime, then sends them messages
// through Messaging with the two numbers given: dotnet run --project example -- 3 4
using System;
using System.Runtime.InteropServices;
using ApiDefinition;
using CoreAnimation;
using CoreGraphics;

/// <summary>
/// Root class answering step:, setSize:, size and scale:by:of:; Doubler inherits all of them except
/// step:.
/// </summary>
static class Counter {
	/// <summary>
	/// One static value shared by every instance of both classes: setSize: writes it and size reads
	/// it back.
	/// </summary>
	static CGSize stored;

	[UnmanagedCallersOnly]
	public static nfloat step_ (IntPtr self, IntPtr selector, nint n) => n + 1;

	[UnmanagedCallersOnly]
	public static void setSize_ (IntPtr self, IntPtr selector, CGSize value) => stored = value;

	[UnmanagedCallersOnly]
	public static CGSize size (IntPtr self, IntPtr selector) => stored;

	[UnmanagedCallersOnly]
	public static CATransform3D scale_by_of_ (IntPtr self, IntPtr selector, IntPtr other, nfloat by, CATransform3D of)
	{
		// Only the first three diagonal entries scale, so identity scaled by 4 gives the diagonal
		// 4 4 4 1.
		of.m11 *= by;
		of.m22 *= by;
		of.m33 *= by;
		return of;
	}
}

static class Doubler {
	[UnmanagedCallersOnly]
	public static nfloat step_ (IntPtr self, IntPtr selector, nint n) => n * 2;
}

static class Program {
	static unsafe int Main (string [] args)
	{
		if (args.Length != 2 || !nint.TryParse (args [0], out nint a) || !nint.TryParse (args [1], out nint b)) {
			Console.WriteLine ("usage: dotnet run --project example -- A B   (two whole numbers)");
			return 2;
		}
		// This is the first use of ObjCHost, and its static constructor sets the resolver that
		// Messaging binds through, so it must run before any Messaging call.
		IntPtr counter = ObjCHost.RegisterClass ("Counter", IntPtr.Zero, typeof (Counter));
		// Counter is Doubler's superclass, so the instance takes step: from Doubler and every
		// other method from Counter.
		IntPtr obj = ObjCHost.class_createInstance (ObjCHost.RegisterClass ("Doubler", counter, typeof (Doubler)), 0);
		// The buffer holds the receiver, then the class where lookup starts, so a send through it
		// runs Counter's step: on obj: 3 gives 4, where a plain send gives 6.
		IntPtr* super = stackalloc IntPtr [] { obj, counter };

		IntPtr step = ObjCHost.sel_registerName ("step:");
		Console.WriteLine ($"Doubler step: {a} -> {Messaging.nfloat_objc_msgSend_nint (obj, step, a)}");
		Console.WriteLine ($"Counter step (super): {a} -> {Messaging.nfloat_objc_msgSendSuper_nint ((IntPtr) super, step, a)}");

		// Doubler has no setSize:, so this reaches Counter's, which stores a x b in the shared
		// field for the next line to read.
		Messaging.void_objc_msgSend_CGSize (obj, ObjCHost.sel_registerName ("setSize:"), new CGSize { Width = a, Height = b });
		CGSize size = Messaging.CGSize_objc_msgSend (obj, ObjCHost.sel_registerName ("size"));
		Console.WriteLine ($"size: {size.Width} x {size.Height}");

		// CATransform3D comes back through a buffer that .NET passes first on x86_64, in x8 on aarch64
		var identity = new CATransform3D { m11 = 1, m22 = 1, m33 = 1, m44 = 1 };
		IntPtr scale = ObjCHost.sel_registerName ("scale:by:of:");
		CATransform3D t;
		if (RuntimeInformation.ProcessArchitecture == Architecture.X64)
			Messaging.CATransform3D_objc_msgSend_stret_IntPtr_nfloat_CATransform3D (out t, obj, scale, IntPtr.Zero, b, identity);
		else
			t = Messaging.CATransform3D_objc_msgSend_IntPtr_nfloat_CATransform3D (obj, scale, IntPtr.Zero, b, identity);
		Console.WriteLine ($"identity scaled by {b}: diagonal {t.m11} {t.m22} {t.m33} {t.m44}");
		return 0;
	}
}
