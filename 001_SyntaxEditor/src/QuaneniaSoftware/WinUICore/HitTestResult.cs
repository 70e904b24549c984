#region Imports

using System.Drawing;

#endregion

namespace QuaneniaSoftware.WinUICore {

	/// <summary>
	/// Represents the result of a hit test.
	/// </summary>
	public class HitTestResult {

		private IUIElement element;

		/// <summary>
		/// Initializes a new instance of the <see cref="HitTestResult"/> class.
		/// </summary>
		/// <param name="element">The element that was hit; <c>null</c> if none.</param>
		public HitTestResult(IUIElement element) {
			this.element = element;
		}

		/// <summary>
		/// Gets the element that was hit; <c>null</c> if none.
		/// </summary>
		public IUIElement Element {
			get { return element; }
		}

	}

	/// <summary>
	/// Represents the result of a hit test at a point.
	/// </summary>
	public class PointHitTestResult : HitTestResult {

		/// <summary>
		/// Initializes a new instance of the <see cref="PointHitTestResult"/> class.
		/// </summary>
		/// <param name="element">The element that was hit; <c>null</c> if none.</param>
		public PointHitTestResult(IUIElement element) : base(element) {
		}

	}

	/// <summary>
	/// Represents the point a hit test is made at.
	/// </summary>
	public class PointHitTestParameters {

		private Point point;

		/// <summary>
		/// Initializes a new instance of the <see cref="PointHitTestParameters"/> class.
		/// </summary>
		/// <param name="point">The point, in client coordinates.</param>
		public PointHitTestParameters(Point point) {
			this.point = point;
		}

		/// <summary>
		/// Gets the point, in client coordinates.
		/// </summary>
		public Point Point {
			get { return point; }
		}

	}

}
