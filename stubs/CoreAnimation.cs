// Stand-in for the Apple platform's CoreAnimation CATransform3D, laid out as the native struct:
// sixteen nfloat values, row by row.
namespace CoreAnimation {

	public struct CATransform3D {
		public nfloat m11, m12, m13, m14;
		public nfloat m21, m22, m23, m24;
		public nfloat m31, m32, m33, m34;
		public nfloat m41, m42, m43, m44;
	}
}
