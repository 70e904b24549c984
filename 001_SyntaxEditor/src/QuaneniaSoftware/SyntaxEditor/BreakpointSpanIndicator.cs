using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using QuaneniaSoftware.Drawing;
using QuaneniaSoftware.SyntaxEditor;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Represents a SpanIndicator that shows a red circled glyph.
	/// </summary>
	public class BreakpointSpanIndicator : SpanIndicator {
		private System.Drawing.Color backColor;
		private bool enabled = true;
		private System.Drawing.Color foreColor;

		/// <summary>
		/// Initializes a new instance of the <see cref="BreakpointSpanIndicator"/> class.
		/// </summary>
		public BreakpointSpanIndicator() : this(DefaultName, Color.White, Color.Maroon) {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BreakpointSpanIndicator"/> class.
		/// </summary>
		public BreakpointSpanIndicator(string name, Color foreColor, Color backColor) : base(name) {
			this.foreColor = foreColor;
			this.backColor = backColor;
		}

		/// <summary>
		/// Notifies the span indicator that it should apply any highlighting style colors that it specifies to the resolver.
		/// </summary>
		/// <param name="resolver">A <see cref="HighlightingStyleResolver"/>.</param>
		protected internal override void ApplyHighlightingStyleColors(HighlightingStyleResolver resolver) {

			// Apply colors
			resolver.SetBackColor(backColor);
			resolver.SetForeColor(foreColor);
		}

		/// <summary>
		/// Gets or sets the back Color.
		/// </summary>
		/// <value>The back Color.</value>
		public Color BackColor {
			get { return backColor;}
			set { backColor = value;}
		}

		/// <summary>
		/// Gets the default name.
		/// </summary>
		/// <value>A string containing the default name.</value>
		public static string DefaultName {
			get { return "Breakpoint";}
		}

		/// <summary>
		/// Represents the method that performs custom indicator drawing.
		/// </summary>
		/// <param name="e">The System.Windows.Forms.PaintEventArgs.</param>
		/// <param name="bounds">The bounds to draw the indicator within.</param>
		public override void DrawGlyph(PaintEventArgs e, System.Drawing.Rectangle bounds) {
		
			// Get bounds
			int diameter = Math.Min(bounds.Width - 3, bounds.Height - 2);
			System.Drawing.Rectangle ellipseBounds = new System.Drawing.Rectangle(bounds.Left + (bounds.Width - diameter) / 2, bounds.Top + (bounds.Height - diameter) / 2, diameter, diameter);
			
			// Get old smoothing mode
			SmoothingMode oldSmoothingMode = e.Graphics.SmoothingMode;
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			
			// Draw simple ellipse for current look
			Pen pen = new Pen(backColor);
			e.Graphics.DrawEllipse(pen, ellipseBounds);
			pen.Dispose();
			
			// Fill with gradient for different styles
			if (enabled) {
				
				GraphicsPath graphicsPath = new GraphicsPath();
				graphicsPath.AddEllipse(ellipseBounds);
				PathGradientBrush brush = new PathGradientBrush(graphicsPath);
				brush.CenterColor = UIColor.FromMix(ControlPaint.Light(backColor), Color.White, 0.7f).ToColor();
				brush.SurroundColors = new Color[]{UIColor.FromMix(backColor, Color.White, 0.2f).ToColor()};
				brush.CenterPoint = new System.Drawing.Point(ellipseBounds.X + ellipseBounds.Width / 3, ellipseBounds.Y + ellipseBounds.Height / 3);
				e.Graphics.FillEllipse(brush, ellipseBounds);
				brush.Dispose();
				graphicsPath.Dispose();
			}
			
			// Restore the smoothing mode
			e.Graphics.SmoothingMode = oldSmoothingMode;
		}

		/// <summary>
		/// Gets or sets a value indicating whether the breakpoint is enabled.
		/// </summary>
		/// <value>
		/// <c>true</c> if the breakpoint is enabled; otherwise, <c>false</c>.
		/// </value>
		public bool Enabled {
			get { return enabled;}
			set {enabled = value;}
		}

		/// <summary>
		/// Gets or sets the foreground color.
		/// </summary>
		/// <value>The foreground color.</value>
		public Color ForeColor {
			get { return this.foreColor;}
			set {this.foreColor = value;}
		}

		/// <summary>
		/// Gets a value indicating whether the indicator specifies a font change.
		/// </summary>
		/// <value>
		/// <c>true</c> if the indicator specifies a font change; otherwise, <c>false</c>.
		/// </value>
		public override bool HasFontChange {
			get { return false;}
		}

		/// <summary>
		/// Gets a value indicating whether this indicator supports a glyph.
		/// </summary>
		/// <value>
		/// <c>true</c> if this indicator supports a glyph; otherwise, <c>false</c>.
		/// </value>
		public override bool HasGlyph {
			get { return true;}
		}
	}
	
	/// <summary>
	/// Represents a span indicator that adornments text with a wave underline.
	/// </summary>
	public class WaveLineSpanIndicator : SpanIndicator {
		private Color underlineColor;

		/// <summary>
		/// Initializes a new instance of the <see cref="WaveLineSpanIndicator"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="underlineColor">The underline Color.</param>
		public WaveLineSpanIndicator(string name, Color underlineColor) : base(name) {
			this.underlineColor = underlineColor;	
		}

		/// <summary>
		/// Notifies the indicator that it should apply any adornments they specify to the resolver.
		/// </summary>
		/// <param name="resolver">A <see cref="HighlightingStyleResolver"/>.</param>
		protected internal override void ApplyHighlightingStyleAdornments(HighlightingStyleResolver resolver) {
			resolver.ApplyUnderline(underlineColor, HighlightingStyleLineStyle.Wave, HighlightingStyleLineWeight.Single);
		}
		
		/// <summary>
		/// Gets a value indicating whether the indicator specifies a font change.
		/// </summary>
		/// <value>
		/// <c>true</c> if the indicator specifies a font change; otherwise, <c>false</c>.
		/// </value>
		public override bool HasFontChange {
			get { return false;}
		}
		
		/// <summary>
		/// Gets or sets the underline Color.
		/// </summary>
		/// <value>The underline Color.</value>
		public Color UnderlineColor {
			get { return this.underlineColor;}
			set { this.underlineColor = value;}
		}
	}
	
	/// <summary>
	/// Represents a WaveLineSpanIndicator for compiler errors.
	/// </summary>
	public class CompilerErrorSpanIndicator : WaveLineSpanIndicator {
		
		/// <summary>
		/// Initializes a new instance of the <see cref="CompilerErrorSpanIndicator"/> class.
		/// </summary>
		public CompilerErrorSpanIndicator() : base(DefaultName, Color.Blue) {
		}
		
		/// <summary>
		/// Gets the default name.
		/// </summary>
		/// <value>A string containing the default name.</value>
		public static string DefaultName {
			get { return "Compiler Error";}
		}
	}
	
	/// <summary>
	/// Represents a WaveLineSpanIndicator for syntax errors.
	/// </summary>
	public class SyntaxErrorSpanIndicator : WaveLineSpanIndicator {
		
		/// <summary>
		/// Initializes a new instance of the <see cref="SyntaxErrorSpanIndicator"/> class.
		/// </summary>
		public SyntaxErrorSpanIndicator() : base(DefaultName, Color.Red) {
		}
		
		/// <summary>
		/// Gets the default name.
		/// </summary>
		/// <value>A string containing the default name.</value>
		public static string DefaultName {
			get { return "Syntax Error";}
		}
	}
	
	/// <summary>
	/// Represents a WaveLineSpanIndicator for spelling errors.
	/// </summary>
	public class SpellingErrorSpanIndicator : WaveLineSpanIndicator {
		
		/// <summary>
		/// Initializes a new instance of the <see cref="SpellingErrorSpanIndicator"/> class.
		/// </summary>
		public SpellingErrorSpanIndicator() : base(DefaultName, Color.Blue) {
		}
		
		/// <summary>
		/// Gets the default name.
		/// </summary>
		/// <value>A string containing the default name.</value>
		public static string DefaultName {
			get { return "Spelling Error";}
		}
	}

	/// <summary>
	/// Represents a WaveLineSpanIndicator for grammar errors.
	/// </summary>
	public class GrammarErrorSpanIndicator : WaveLineSpanIndicator {
		
		/// <summary>
		/// Initializes a new instance of the <see cref="GrammarErrorSpanIndicator"/> class.
		/// </summary>
		public GrammarErrorSpanIndicator() : base(DefaultName, Color.Green) {
		}
		
		/// <summary>
		/// Gets the default name.
		/// </summary>
		/// <value>A string containing the default name.</value>
		public static string DefaultName {
			get { return "Grammar Error";}
		}
	}

	/// <summary>
	/// Represents a span indicator that uses a highlighting style.
	/// </summary>
	public class HighlightingStyleSpanIndicator : SpanIndicator {
		private HighlightingStyle highlightingStyle;

		/// <summary>
		/// Initializes a new instance of the <see cref="HighlightingStyleSpanIndicator"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="highlightingStyle">The highlighting style to render.</param>
		public HighlightingStyleSpanIndicator(string name, HighlightingStyle highlightingStyle) : base(name) {
			this.highlightingStyle = highlightingStyle;
		}
		
		/// <summary>
		/// Notifies the indicator that it should apply any adornments they specify to the resolver.
		/// </summary>
		/// <param name="resolver">A <see cref="HighlightingStyleResolver"/>.</param>
		protected internal override void ApplyHighlightingStyleAdornments(HighlightingStyleResolver resolver) {
			if (highlightingStyle.HasAdornments)
				resolver.ApplyHighlightingStyleAdornments(highlightingStyle);
		}

		/// <summary>
		/// Notifies the span indicator that it should apply any highlighting style colors that it specifies to the resolver.
		/// </summary>
		/// <param name="resolver">A <see cref="HighlightingStyleResolver"/>.</param>
		protected internal override void ApplyHighlightingStyleColors(HighlightingStyleResolver resolver) {
			resolver.ApplyHighlightingStyleColors(highlightingStyle);
		}

		/// <summary>
		/// Notifies the indicator that it should apply any font changes it specifies to the resolver.
		/// </summary>
		/// <param name="resolver">A <see cref="HighlightingStyleResolver"/>.</param>
		protected internal override void ApplyHighlightingStyleFont(HighlightingStyleResolver resolver) {
			if (highlightingStyle.HasFontChange)
				resolver.ApplyHighlightingStyleFont(highlightingStyle);
		}

		/// <summary>
		/// Gets a value indicating whether the indicator specifies a font change.
		/// </summary>
		/// <value>
		/// <c>true</c> if the indicator specifies a font change; otherwise, <c>false</c>.
		/// </value>
		public override bool HasFontChange {
			get { return highlightingStyle.HasFontChange;}
		}

		/// <summary>
		/// Gets or sets the <see cref="HighlightingStyle"/> to use.
		/// </summary>
		/// <value>A <see cref="HighlightingStyle"/>.</value>
		public HighlightingStyle HighlightingStyle {
			get { return highlightingStyle;}
			set { highlightingStyle = value; }
		}
	}
	
	/// <summary>
	/// Represents a SpanIndicator for read-only document areas.
	/// </summary>
	public class ReadOnlySpanIndicator : SpanIndicator {
		private Color backColor;

		/// <summary>
		/// Initializes a new instance of the <see cref="ReadOnlySpanIndicator"/> class.
		/// </summary>
		public ReadOnlySpanIndicator() : this(DefaultName, SystemColors.Control) {
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="ReadOnlySpanIndicator"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="backColor">The background color.</param>
		public ReadOnlySpanIndicator(string name, Color backColor) : base(name) {
			this.backColor = backColor;	
		}

		/// <summary>
		/// Notifies the indicator that it should apply any highlighting style colors that it specifies to the resolver.
		/// </summary>
		/// <param name="resolver">A <see cref="HighlightingStyleResolver"/>.</param>
		protected internal override void ApplyHighlightingStyleColors(HighlightingStyleResolver resolver) {
			resolver.SetBackColor(backColor);
		}
		
		/// <summary>
		/// Gets the default name.
		/// </summary>
		/// <value>A string containing the default name.</value>
		public static string DefaultName {
			get { return "Read Only";}
		}
		
		/// <summary>
		/// Gets a value indicating whether the indicator specifies a font change.
		/// </summary>
		/// <value>
		/// <c>true</c> if the indicator specifies a font change; otherwise, <c>false</c>.
		/// </value>
		public override bool HasFontChange {
			get { return false;}
		}
	}
}
