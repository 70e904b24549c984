namespace QuaneniaSoftware.Win32 {

	/// <summary>
	/// Provides the window message numbers that the mouse hook reports.
	/// </summary>
	internal class WinApi {

		/// <summary>The left button was pressed over the client area.</summary>
		public const int WM_LBUTTONDOWN = 0x0201;
		/// <summary>The right button was pressed over the client area.</summary>
		public const int WM_RBUTTONDOWN = 0x0204;
		/// <summary>The middle button was pressed over the client area.</summary>
		public const int WM_MBUTTONDOWN = 0x0207;
		/// <summary>The left button was pressed over the non-client area.</summary>
		public const int WM_NCLBUTTONDOWN = 0x00A1;
		/// <summary>The right button was pressed over the non-client area.</summary>
		public const int WM_NCRBUTTONDOWN = 0x00A4;
		/// <summary>The middle button was pressed over the non-client area.</summary>
		public const int WM_NCMBUTTONDOWN = 0x00A7;

	}

}
