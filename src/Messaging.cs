/*
 * Declares typed P/Invoke entry points into the Objective-C runtime so managed code can send
 * messages to native objects. Each method binds to one of four runtime functions: objc_msgSend,
 * objc_msgSendSuper, or one of their _stret forms. The methods differ only in the managed
 * signature they present. Each name gives the return type first, then the entry point, then the
 * argument types in order. The runtime trampoline passes the caller's registers and stack through
 * unchanged to the target method, so a caller must pick the declaration whose signature exactly
 * matches the native method's.
 */
using System;
using System.Runtime.InteropServices;

using OpenGLES;

using CoreGraphics;
using CoreAnimation;
using CoreFoundation;
using CoreVideo;
using ObjCRuntime;

namespace ApiDefinition {

	/// <summary>
	/// Every member is static. The class is internal, so these raw bindings can be reached only
	/// from inside this assembly.
	/// </summary>
	internal class Messaging {
		/// <summary>
		/// Absolute path of the Objective-C runtime library on Apple platforms. Every DllImport
		/// below resolves its entry point from this single library, so changing it redirects all
		/// the bindings at once.
		/// </summary>
		const string LIBOBJC_DYLIB = "/usr/lib/libobjc.dylib";
		
		/// <summary>
		/// Takes no method arguments and returns an object pointer. Receiver must be a native
		/// object handle and selector a registered selector handle; neither is checked here. Under
		/// the runtime's nil-messaging rule, sending to a zero receiver returns zero.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static IntPtr IntPtr_objc_msgSend (IntPtr receiver, IntPtr selector);

		/// <summary>
		/// In every Super variant, receiver is not the object itself. It must point to an
		/// objc_super structure that holds the real receiver and the class whose superclass starts
		/// the method lookup. A plain object handle would make the runtime read that memory as such
		/// a structure.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static IntPtr IntPtr_objc_msgSendSuper (IntPtr receiver, IntPtr selector);
		
		/// <summary>
		/// arg1 becomes the method's first explicit argument, placed after the implicit self and
		/// selector that the runtime always receives.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static IntPtr IntPtr_objc_msgSend_IntPtr (IntPtr receiver, IntPtr selector, IntPtr arg1);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static IntPtr IntPtr_objc_msgSendSuper_IntPtr (IntPtr receiver, IntPtr selector, IntPtr arg1);
		
		/// <summary>
		/// Same entry point declared with a void return, for native methods that return nothing.
		/// Whatever is left in the return register is ignored.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static void void_objc_msgSend_IntPtr (IntPtr receiver, IntPtr selector, IntPtr arg1);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static void void_objc_msgSendSuper_IntPtr (IntPtr receiver, IntPtr selector, IntPtr arg1);

		/// <summary>
		/// The int and long pairs let a caller match a native 32-bit or 64-bit integer return
		/// exactly. Picking the wrong width misreads the value.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static int int_objc_msgSend (IntPtr receiver, IntPtr selector);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static int int_objc_msgSendSuper (IntPtr receiver, IntPtr selector);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static long Int64_objc_msgSend (IntPtr receiver, IntPtr selector);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static long Int64_objc_msgSendSuper (IntPtr receiver, IntPtr selector);

		/// <summary>
		/// Setter form that passes a 32-bit integer. The Int64 declaration below covers native
		/// parameters that are 64 bits wide.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static void void_objc_msgSend_int (IntPtr receiver, IntPtr selector, int arg1);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static void void_objc_msgSendSuper_int (IntPtr receiver, IntPtr selector, int arg1);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static void void_objc_msgSend_Int64 (IntPtr receiver, IntPtr selector, long arg1);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static void void_objc_msgSendSuper_Int64 (IntPtr receiver, IntPtr selector, long arg1);

		/// <summary>
		/// nfloat matches CGFloat: it is 32 bits on 32-bit targets and 64 bits on 64-bit targets.
		/// This return therefore follows the floating-point width of the platform the code runs on.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static nfloat nfloat_objc_msgSend (IntPtr receiver, IntPtr selector);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static nfloat nfloat_objc_msgSendSuper (IntPtr receiver, IntPtr selector);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static void void_objc_msgSend_nfloat (IntPtr receiver, IntPtr selector, nfloat arg1);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static void void_objc_msgSendSuper_nfloat (IntPtr receiver, IntPtr selector, nfloat arg1);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static bool bool_objc_msgSend (IntPtr receiver, IntPtr selector);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static bool bool_objc_msgSendSuper (IntPtr receiver, IntPtr selector);

		/// <summary>
		/// The Boolean setter pairs with the getter above. Both use the default managed bool
		/// marshalling for the value.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static void void_objc_msgSend_bool (IntPtr receiver, IntPtr selector, bool arg1);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static void void_objc_msgSendSuper_bool (IntPtr receiver, IntPtr selector, bool arg1);

		/// <summary>
		/// Returns CGSize directly as the call result. On architectures that return a struct of
		/// this size through memory, the _stret form below is required instead, and the caller must
		/// choose between the two.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static CGSize CGSize_objc_msgSend (IntPtr receiver, IntPtr selector);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static CGSize CGSize_objc_msgSendSuper (IntPtr receiver, IntPtr selector);

		/// <summary>
		/// For the _stret entry point, the runtime writes the struct into caller-provided storage
		/// whose address comes first in the native call. The out retval parameter supplies that
		/// address, followed by receiver and selector, so a call fills retval with the width and
		/// height rather than returning them.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend_stret")]
		public extern static void CGSize_objc_msgSend_stret (out CGSize retval, IntPtr receiver, IntPtr selector);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper_stret")]
		public extern static void CGSize_objc_msgSendSuper_stret (out CGSize retval, IntPtr receiver, IntPtr selector);

		/// <summary>
		/// Passes the whole CGSize by value. Its two fields follow the same platform width rule as
		/// nfloat.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static void void_objc_msgSend_CGSize (IntPtr receiver, IntPtr selector, CGSize arg1);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static void void_objc_msgSendSuper_CGSize (IntPtr receiver, IntPtr selector, CGSize arg1);

		/// <summary>
		/// nint is pointer-sized, so this getter reads a 32-bit result on 32-bit targets and a
		/// 64-bit result on 64-bit targets.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static nint nint_objc_msgSend (IntPtr receiver, IntPtr selector);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static nint nint_objc_msgSendSuper (IntPtr receiver, IntPtr selector);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static void void_objc_msgSend_nint (IntPtr receiver, IntPtr selector, nint arg1);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static void void_objc_msgSendSuper_nint (IntPtr receiver, IntPtr selector, nint arg1);

		/// <summary>
		/// Passes a CGRect by value and returns an object pointer. The rectangle is four nfloat
		/// fields: origin x and y, then width and height.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static IntPtr IntPtr_objc_msgSend_CGRect (IntPtr receiver, IntPtr selector, CGRect arg1);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static IntPtr IntPtr_objc_msgSendSuper_CGRect (IntPtr receiver, IntPtr selector, CGRect arg1);

		/// <summary>
		/// Two arguments in native order: an nfloat, then a double. The double is always 64 bits,
		/// whatever the platform width of nfloat.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static void void_objc_msgSend_nfloat_Double (IntPtr receiver, IntPtr selector, nfloat arg1, double arg2);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static void void_objc_msgSendSuper_nfloat_Double (IntPtr receiver, IntPtr selector, nfloat arg1, double arg2);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static void void_objc_msgSend_nint_Double (IntPtr receiver, IntPtr selector, nint arg1, double arg2);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static void void_objc_msgSendSuper_nint_Double (IntPtr receiver, IntPtr selector, nint arg1, double arg2);

		/// <summary>
		/// Passes a pointer-sized integer followed by a Boolean, in that positional order.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static void void_objc_msgSend_nint_bool (IntPtr receiver, IntPtr selector, nint arg1, bool arg2);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static void void_objc_msgSendSuper_nint_bool (IntPtr receiver, IntPtr selector, nint arg1, bool arg2);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static IntPtr IntPtr_objc_msgSend_nint (IntPtr receiver, IntPtr selector, nint arg1);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static IntPtr IntPtr_objc_msgSendSuper_nint (IntPtr receiver, IntPtr selector, nint arg1);

		/// <summary>
		/// Takes an object pointer and returns a pointer-sized integer.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static nint nint_objc_msgSend_IntPtr (IntPtr receiver, IntPtr selector, IntPtr arg1);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static nint nint_objc_msgSendSuper_IntPtr (IntPtr receiver, IntPtr selector, IntPtr arg1);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static nfloat nfloat_objc_msgSend_nint (IntPtr receiver, IntPtr selector, nint arg1);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static nfloat nfloat_objc_msgSendSuper_nint (IntPtr receiver, IntPtr selector, nint arg1);

		/// <summary>
		/// Passes a CGPoint, two nfloat fields, by value and returns an object pointer.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static IntPtr IntPtr_objc_msgSend_CGPoint (IntPtr receiver, IntPtr selector, CGPoint arg1);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static IntPtr IntPtr_objc_msgSendSuper_CGPoint (IntPtr receiver, IntPtr selector, CGPoint arg1);

		/// <summary>
		/// No arguments and no result, for calls made only for the method's side effect.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static void void_objc_msgSend (IntPtr receiver, IntPtr selector);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static void void_objc_msgSendSuper (IntPtr receiver, IntPtr selector);

		/// <summary>
		/// The three arguments map by position to the native parameters. Swapping the order of the
		/// declared types would send the integer where a pointer is expected.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static IntPtr IntPtr_objc_msgSend_IntPtr_nint_IntPtr (IntPtr receiver, IntPtr selector, IntPtr arg1, nint arg2, IntPtr arg3);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static IntPtr IntPtr_objc_msgSendSuper_IntPtr_nint_IntPtr (IntPtr receiver, IntPtr selector, IntPtr arg1, nint arg2, IntPtr arg3);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static void void_objc_msgSend_IntPtr_bool (IntPtr receiver, IntPtr selector, IntPtr arg1, bool arg2);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static void void_objc_msgSendSuper_IntPtr_bool (IntPtr receiver, IntPtr selector, IntPtr arg1, bool arg2);

		/// <summary>
		/// Boolean result from a pointer argument and a pointer-sized integer argument.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static bool bool_objc_msgSend_IntPtr_nint (IntPtr receiver, IntPtr selector, IntPtr arg1, nint arg2);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static bool bool_objc_msgSendSuper_IntPtr_nint (IntPtr receiver, IntPtr selector, IntPtr arg1, nint arg2);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static void void_objc_msgSend_IntPtr_nint (IntPtr receiver, IntPtr selector, IntPtr arg1, nint arg2);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static void void_objc_msgSendSuper_IntPtr_nint (IntPtr receiver, IntPtr selector, IntPtr arg1, nint arg2);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static nfloat nfloat_objc_msgSend_IntPtr (IntPtr receiver, IntPtr selector, IntPtr arg1);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static nfloat nfloat_objc_msgSendSuper_IntPtr (IntPtr receiver, IntPtr selector, IntPtr arg1);

		/// <summary>
		/// Returns CATransform3D by value. It is a matrix of sixteen nfloat fields, large enough
		/// that architectures using the _stret convention for big structs must call the twin below
		/// instead.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static CATransform3D CATransform3D_objc_msgSend_IntPtr_nfloat_CATransform3D (IntPtr receiver, IntPtr selector, IntPtr arg1, nfloat arg2, CATransform3D arg3);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static CATransform3D CATransform3D_objc_msgSendSuper_IntPtr_nfloat_CATransform3D (IntPtr receiver, IntPtr selector, IntPtr arg1, nfloat arg2, CATransform3D arg3);

		/// <summary>
		/// Stret twin of the transform call. The out retval storage comes first, then receiver,
		/// selector and the three arguments in the same order as above.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend_stret")]
		public extern static void CATransform3D_objc_msgSend_stret_IntPtr_nfloat_CATransform3D (out CATransform3D retval, IntPtr receiver, IntPtr selector, IntPtr arg1, nfloat arg2, CATransform3D arg3);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper_stret")]
		public extern static void CATransform3D_objc_msgSendSuper_stret_IntPtr_nfloat_CATransform3D (out CATransform3D retval, IntPtr receiver, IntPtr selector, IntPtr arg1, nfloat arg2, CATransform3D arg3);

		/// <summary>
		/// The int and Int64 forms differ only in the width of the middle argument, which must
		/// match the native parameter's size.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static nfloat nfloat_objc_msgSend_IntPtr_int_nfloat (IntPtr receiver, IntPtr selector, IntPtr arg1, int arg2, nfloat arg3);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static nfloat nfloat_objc_msgSendSuper_IntPtr_int_nfloat (IntPtr receiver, IntPtr selector, IntPtr arg1, int arg2, nfloat arg3);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static nfloat nfloat_objc_msgSend_IntPtr_Int64_nfloat (IntPtr receiver, IntPtr selector, IntPtr arg1, long arg2, nfloat arg3);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static nfloat nfloat_objc_msgSendSuper_IntPtr_Int64_nfloat (IntPtr receiver, IntPtr selector, IntPtr arg1, long arg2, nfloat arg3);

		/// <summary>
		/// Static reference to the assembly that defines Messaging. It is evaluated once, when the
		/// type is initialized.
		/// </summary>
		internal static System.Reflection.Assembly this_assembly = typeof (Messaging).Assembly;
	}
}
