// Stand-in for the Apple platform's CoreGraphics types that Messaging's signatures use,
// laid out as the native structs.
namespace CoreGraphics {

	public struct CGPoint {
		public nfloat X;
		public nfloat Y;
	}

	public struct CGSize {
		public nfloat Width;
		public nfloat Height;
	}

	public struct CGRect {
		public CGPoint Origin;
		public CGSize Size;
	}
}
