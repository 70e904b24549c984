#region Imports

using System;
using System.Drawing;
using System.Windows.Forms;
using QuaneniaSoftware.Drawing;

#endregion

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// A tip popup that shows a text, wrapped at a maximum width: the parameter info tip and the member list's description tip.
	/// </summary>
	internal class ParameterInfoPopup : IntelliPromptPopup {
		private const int TextMargin = 3;

		private int maximumWidth = int.MaxValue;
		private string text = string.Empty;

		/// <summary>
		/// Initializes a new instance of the <see cref="ParameterInfoPopup"/> class.
		/// </summary>
		/// <param name="intelliPrompt">The <see cref="IntelliPrompt"/> that owns the popup.</param>
		internal ParameterInfoPopup(IntelliPrompt intelliPrompt) : base(intelliPrompt) {
			this.BackColor = SystemColors.Info;
			this.ForeColor = SystemColors.InfoText;
		}

		/// <summary>
		/// Sizes the popup to its text.
		/// </summary>
		internal void MeasureAndResize() {
			using (Graphics g = this.CreateGraphics()) {
				SizeF size = g.MeasureString(this.text, this.Font, Math.Max(1, this.maximumWidth - 2 * TextMargin - 2));
				this.Size = new Size((int)Math.Ceiling(size.Width) + 2 * TextMargin + 2, (int)Math.Ceiling(size.Height) + 2 * TextMargin);
			}
		}

		/// <summary>
		/// Paints the text and the border.
		/// </summary>
		/// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
		protected override void OnPaint(PaintEventArgs e) {
			e.Graphics.Clear(this.BackColor);
			using (StringFormat format = DrawingHelper.GetStringFormat(StringAlignment.Near, StringAlignment.Near, StringTrimming.None, true, false))
				DrawingHelper.DrawString(e.Graphics, this.text, this.Font, this.ForeColor, new Rectangle(TextMargin, TextMargin, this.Width - 2 * TextMargin, this.Height - 2 * TextMargin), format);
			base.OnPaint(e);
		}

		/// <summary>
		/// Sets the width that the text wraps at, in pixels, including the border.
		/// </summary>
		/// <param name="maximumWidth">The maximum width.</param>
		internal void SetMaximumWidth(int maximumWidth) {
			this.maximumWidth = maximumWidth;
		}

		/// <summary>
		/// Sets the text shown.
		/// </summary>
		/// <param name="text">The text.</param>
		internal void SetText(string text) {
			this.text = (text != null ? text : string.Empty);
		}
	}

}
