#region Imports

using System;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace QuaneniaSoftware.WinUICore {

	/// <summary>
	/// Provides the members of an element that a <see cref="UIControl"/> lays out, paints and sends mouse input to.
	/// </summary>
	/// <remarks>
	/// An element is not a window: it draws on its control and receives the control's mouse events,
	/// in the control's client coordinates, while the pointer is over its <see cref="Bounds"/> or it was pressed.
	/// </remarks>
	public interface IUIElement {

		/// <summary>
		/// Gets the bounds of the element, in the client coordinates of its control.
		/// </summary>
		Rectangle Bounds { get; }

		/// <summary>
		/// Returns the element at a point inside this element: one of its own parts, or the element itself.
		/// </summary>
		/// <param name="hitTestParameters">The point to test.</param>
		/// <returns>A <see cref="PointHitTestResult"/> naming the element that was hit.</returns>
		PointHitTestResult HitTest(PointHitTestParameters hitTestParameters);

		/// <summary>
		/// Paints the element. The graphics are clipped to the element's <see cref="Bounds"/>.
		/// </summary>
		/// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
		void Render(PaintEventArgs e);

		/// <summary>
		/// Occurs when a mouse button is pressed over the element. <see cref="MouseEventArgs.Clicks"/> is 2 for a double click.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		void OnMouseDown(MouseEventArgs e);

		/// <summary>
		/// Occurs when the mouse moves over the element, or anywhere while a button pressed over it is held.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		void OnMouseMove(MouseEventArgs e);

		/// <summary>
		/// Occurs when a mouse button that was pressed over the element is released.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		void OnMouseUp(MouseEventArgs e);

		/// <summary>
		/// Occurs when the mouse leaves the element.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		void OnMouseLeave(EventArgs e);

	}

}
