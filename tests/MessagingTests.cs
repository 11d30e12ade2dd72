/*
 * Registers a base class and a subclass that overrides some of its methods, then checks
 * Messaging's entry points against them. Each method returns a value that encodes its arguments,
 * or stores them in Last, so an argument in the wrong place or of the wrong width shows up as a
 * wrong number. Super sends pass a two-pointer buffer holding the receiver and the class where
 * lookup starts.
 */
using System;
using System.Runtime.InteropServices;
using ApiDefinition;
using CoreAnimation;
using CoreGraphics;
using Xunit;

// One class, so the tests run one at a time: the void methods leave what they were given in Last.
public unsafe class MessagingTests {
	/// <summary>
	/// The value is boxed, so each assertion on it must name the exact type stored, such as
	/// (IntPtr) 42 or a tuple of nfloat and double.
	/// </summary>
	static object Last;

	public static class Base {
		[UnmanagedCallersOnly] public static IntPtr self (IntPtr self, IntPtr sel) => self;
		/// <summary>
		/// Base answers 1 and Derived answers 2, which shows whether a send ran the override or the
		/// superclass method.
		/// </summary>
		[UnmanagedCallersOnly] public static IntPtr who (IntPtr self, IntPtr sel) => 1;
		/// <summary>
		/// Each argument is weighted by a power of ten, so 1, 2, 3 give 123 and any swap gives a
		/// different number.
		/// </summary>
		[UnmanagedCallersOnly] public static nint join_at_to_ (IntPtr self, IntPtr sel, IntPtr a, nint n, IntPtr b) => a * 100 + n * 10 + b;
		[UnmanagedCallersOnly] public static void keep_ (IntPtr self, IntPtr sel, IntPtr a) => Last = a;
		/// <summary>
		/// Takes the result buffer as its first argument, which is where the _stret entry points
		/// hand it over.
		/// </summary>
		[UnmanagedCallersOnly] public static void sizeInto (CGSize* ret, IntPtr self, IntPtr sel) => *ret = new CGSize { Width = 1, Height = 2 };
		[UnmanagedCallersOnly] public static CGSize size (IntPtr self, IntPtr sel) => new CGSize { Width = 1.5f, Height = 2.5f };
		/// <summary>
		/// Each of the sixteen values becomes value times by plus add, while Derived's override
		/// returns its input, so plain and super sends give different results.
		/// </summary>
		[UnmanagedCallersOnly] public static CATransform3D scale_by_of_ (IntPtr self, IntPtr sel, IntPtr add, nfloat by, CATransform3D of)
		{
			var values = (nfloat*) &of;
			for (int i = 0; i < 16; i++)
				values [i] = values [i] * by + add;
			return of;
		}
		/// <summary>
		/// Bit 32 is set along with the low value 5, so a 32-bit read gives 5 and a 64-bit read
		/// gives the whole value.
		/// </summary>
		[UnmanagedCallersOnly] public static long wide (IntPtr self, IntPtr sel) => 0x1_0000_0005;
		[UnmanagedCallersOnly] public static nfloat add_int_f_ (IntPtr self, IntPtr sel, IntPtr a, int b, nfloat c) => a + b + c;
		[UnmanagedCallersOnly] public static nfloat add_long_f_ (IntPtr self, IntPtr sel, IntPtr a, long b, nfloat c) => a + b + c;
		[UnmanagedCallersOnly] public static void keepFloat_double_ (IntPtr self, IntPtr sel, nfloat a, double b) => Last = (a, b);
		[UnmanagedCallersOnly] public static void keepNint_double_ (IntPtr self, IntPtr sel, nint a, double b) => Last = (a, b);
		[UnmanagedCallersOnly] public static void keepNint_flag_ (IntPtr self, IntPtr sel, nint a, byte b) => Last = (a, b);
		[UnmanagedCallersOnly] public static byte yes (IntPtr self, IntPtr sel) => 1;
		[UnmanagedCallersOnly] public static byte same_as_ (IntPtr self, IntPtr sel, IntPtr a, nint b) => (byte) (a == b ? 1 : 0);
		[UnmanagedCallersOnly] public static IntPtr rect_ (IntPtr self, IntPtr sel, CGRect r) => (nint) (r.Origin.X * 1000 + r.Origin.Y * 100 + r.Size.Width * 10 + r.Size.Height);
		[UnmanagedCallersOnly] public static IntPtr point_ (IntPtr self, IntPtr sel, CGPoint p) => (nint) (p.X * 10 + p.Y);
		[UnmanagedCallersOnly] public static void keepSize_ (IntPtr self, IntPtr sel, CGSize s) => Last = s;
	}

	// overrides, that a send to the superclass must pass by
	public static class Derived {
		[UnmanagedCallersOnly] public static IntPtr who (IntPtr self, IntPtr sel) => 2;
		[UnmanagedCallersOnly] public static void sizeInto (CGSize* ret, IntPtr self, IntPtr sel) => *ret = new CGSize { Width = 3, Height = 4 };
		[UnmanagedCallersOnly] public static CATransform3D scale_by_of_ (IntPtr self, IntPtr sel, IntPtr add, nfloat by, CATransform3D of) => of;
	}

	/// <summary>
	/// Static initialisers run in textual order, so BaseClass exists before TestDerived is
	/// registered under it.
	/// </summary>
	static readonly IntPtr BaseClass = ObjCHost.RegisterClass ("TestBase", IntPtr.Zero, typeof (Base));
	static readonly IntPtr DerivedClass = ObjCHost.RegisterClass ("TestDerived", BaseClass, typeof (Derived));
	/// <summary>
	/// xUnit builds a new test-class instance for each test, so each test sends to a fresh
	/// TestDerived object.
	/// </summary>
	readonly IntPtr obj = ObjCHost.class_createInstance (DerivedClass, 0);

	static IntPtr Sel (string name) => ObjCHost.sel_registerName (name);

	[Fact]
	public void SendRunsTheReceiversMethodWithItsArguments ()
	{
		Assert.Equal (obj, Messaging.IntPtr_objc_msgSend (obj, Sel ("self")));
		Assert.Equal (2, Messaging.IntPtr_objc_msgSend (obj, Sel ("who")));
		Assert.Equal (123, Messaging.IntPtr_objc_msgSend_IntPtr_nint_IntPtr (obj, Sel ("join:at:to:"), 1, 2, 3));
		Messaging.void_objc_msgSend_IntPtr (obj, Sel ("keep:"), 42);
		Assert.Equal ((IntPtr) 42, Last);
	}

	[Fact]
	public void SendToNilReturnsZero ()
	{
		Assert.Equal (IntPtr.Zero, Messaging.IntPtr_objc_msgSend (IntPtr.Zero, Sel ("self")));
		// the float argument would come back as the result if nothing zeroed the register
		Assert.Equal (0, Messaging.nfloat_objc_msgSend_IntPtr_int_nfloat (IntPtr.Zero, Sel ("add:int:f:"), 1, 2, 2.5f));
	}

	[Fact]
	public void SuperSendRunsTheSuperclassMethodOnTheReceiver ()
	{
		// The receiver comes first, then the class where method lookup starts.
		IntPtr* super = stackalloc IntPtr [] { obj, BaseClass };
		// Base's who runs even though TestDerived overrides it, while self still returns obj.
		Assert.Equal (1, Messaging.IntPtr_objc_msgSendSuper ((IntPtr) super, Sel ("who")));
		Assert.Equal (obj, Messaging.IntPtr_objc_msgSendSuper ((IntPtr) super, Sel ("self")));
		// Base's sizeInto fills in 1 x 2, not Derived's 3 x 4.
		Messaging.CGSize_objc_msgSendSuper_stret (out CGSize size, (IntPtr) super, Sel ("sizeInto"));
		Assert.Equal (new CGSize { Width = 1, Height = 2 }, size);
	}

	[Fact]
	public void StructsComeBackInRegistersOrThroughTheCallersBuffer ()
	{
		Assert.Equal (new CGSize { Width = 1.5f, Height = 2.5f }, Messaging.CGSize_objc_msgSend (obj, Sel ("size")));
		Messaging.CGSize_objc_msgSend_stret (out CGSize size, obj, Sel ("sizeInto"));
		Assert.Equal (new CGSize { Width = 3, Height = 4 }, size);
	}

	// .NET passes the buffer for a CATransform3D first on x86_64 and in x8 on aarch64
	static CATransform3D Transform (IntPtr receiver, IntPtr add, nfloat by, CATransform3D of, bool super)
	{
		IntPtr sel = Sel ("scale:by:of:");
		CATransform3D t;
		if (RuntimeInformation.ProcessArchitecture == Architecture.X64) {
			if (super)
				Messaging.CATransform3D_objc_msgSendSuper_stret_IntPtr_nfloat_CATransform3D (out t, receiver, sel, add, by, of);
			else
				Messaging.CATransform3D_objc_msgSend_stret_IntPtr_nfloat_CATransform3D (out t, receiver, sel, add, by, of);
		} else
			t = super ? Messaging.CATransform3D_objc_msgSendSuper_IntPtr_nfloat_CATransform3D (receiver, sel, add, by, of)
				: Messaging.CATransform3D_objc_msgSend_IntPtr_nfloat_CATransform3D (receiver, sel, add, by, of);
		return t;
	}

	/// <summary>
	/// Copies the struct's sixteen nfloats into an array in field order, so assertions compare them
	/// element by element.
	/// </summary>
	static nfloat [] Values (CATransform3D t) => new ReadOnlySpan<nfloat> (&t, 16).ToArray ();

	[Fact]
	public void TransformComesBackThroughTheEntryPointThatFitsTheMachine ()
	{
		CATransform3D of;
		var values = (nfloat*) &of;
		for (int i = 0; i < 16; i++)
			values [i] = i + 1;
		IntPtr* super = stackalloc IntPtr [] { obj, BaseClass };
		// A plain send reaches Derived's override, which returns the transform unchanged.
		Assert.Equal (Values (of), Values (Transform (obj, 1, 2, of, false)));
		// The super send runs Base's method, so with add 1 and by 2 the first value 1 becomes 3
		// and the last value 16 becomes 33.
		Assert.Equal (Array.ConvertAll (Values (of), v => v * 2 + 1), Values (Transform ((IntPtr) super, 1, 2, of, true)));
	}

	[Fact]
	public void IntegersKeepTheirWidth ()
	{
		// int keeps only the low 32 bits, while Int64 and nint get the full value; the nint
		// assertion holds only where nint is 64 bits.
		Assert.Equal (5, Messaging.int_objc_msgSend (obj, Sel ("wide")));
		Assert.Equal (0x1_0000_0005, Messaging.Int64_objc_msgSend (obj, Sel ("wide")));
		Assert.Equal (0x1_0000_0005, Messaging.nint_objc_msgSend (obj, Sel ("wide")));
		// The negative int checks that its sign survives: 100 - 7 + 0.5 is 93.5.
		Assert.Equal (93.5, Messaging.nfloat_objc_msgSend_IntPtr_int_nfloat (obj, Sel ("add:int:f:"), 100, -7, 0.5f));
		Assert.Equal (0x100_0000_0000 + 100.5, Messaging.nfloat_objc_msgSend_IntPtr_Int64_nfloat (obj, Sel ("add:long:f:"), 100, 0x100_0000_0000, 0.5f));
	}

	[Fact]
	public void FloatingAndIntegerArgumentsArriveInOrder ()
	{
		Messaging.void_objc_msgSend_nfloat_Double (obj, Sel ("keepFloat:double:"), 1.5f, 2.25);
		Assert.Equal (((nfloat) 1.5f, 2.25), Last);
		Messaging.void_objc_msgSend_nint_Double (obj, Sel ("keepNint:double:"), nint.MaxValue, 2.5);
		Assert.Equal ((nint.MaxValue, 2.5), Last);
	}

	[Fact]
	public void BoolMeetsObjectiveCBool ()
	{
		Assert.True (Messaging.bool_objc_msgSend (obj, Sel ("yes")));
		// 5 and 5 give byte 1, read as true; 5 and 6 give 0, read as false.
		Assert.True (Messaging.bool_objc_msgSend_IntPtr_nint (obj, Sel ("same:as:"), 5, 5));
		Assert.False (Messaging.bool_objc_msgSend_IntPtr_nint (obj, Sel ("same:as:"), 5, 6));
		Messaging.void_objc_msgSend_nint_bool (obj, Sel ("keepNint:flag:"), 9, true);
		Assert.Equal (((nint) 9, (byte) 1), Last);
	}

	[Fact]
	public void StructArgumentsPassByValue ()
	{
		var rect = new CGRect { Origin = new CGPoint { X = 1, Y = 2 }, Size = new CGSize { Width = 3, Height = 4 } };
		// Origin 1, 2 and size 3, 4 are weighted into 1234, and a point of 5, 6 gives 56.
		Assert.Equal (1234, Messaging.IntPtr_objc_msgSend_CGRect (obj, Sel ("rect:"), rect));
		Assert.Equal (56, Messaging.IntPtr_objc_msgSend_CGPoint (obj, Sel ("point:"), new CGPoint { X = 5, Y = 6 }));
		Messaging.void_objc_msgSend_CGSize (obj, Sel ("keepSize:"), new CGSize { Width = 7, Height = 8 });
		Assert.Equal (new CGSize { Width = 7, Height = 8 }, Last);
	}

	[Fact]
	public void EveryEntryPointBindsThroughTheResolverSetOnThisAssembly ()
	{
		// Binds every Messaging entry point now, through the resolver ObjCHost has set, so one
		// that fails to bind throws here.
		Marshal.PrelinkAll (typeof (Messaging));
	}
}
