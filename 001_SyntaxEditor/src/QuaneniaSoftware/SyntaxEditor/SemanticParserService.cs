#region Imports

using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

#endregion

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Runs semantic parses on a background thread: each request is parsed by its language and the result is handed
	/// to its target.
	/// </summary>
	public static class SemanticParserService {

		private static readonly List<SemanticParserServiceRequest> pendingRequests = new List<SemanticParserServiceRequest>();
		private static Thread thread;

		/// <summary>
		/// Invokes a method on the thread of a control.
		/// </summary>
		/// <param name="control">The control.</param>
		/// <param name="method">The method.</param>
		/// <param name="args">The arguments of the method.</param>
		/// <param name="wait">Whether to wait until the method returns.</param>
		public static void InvokeOnUIThread(Control control, Delegate method, object[] args, bool wait) {
			if (!control.InvokeRequired)
				method.DynamicInvoke(args);
			else if (wait)
				control.Invoke(method, args);
			else
				control.BeginInvoke(method, args);
		}

		/// <summary>
		/// Queues a request, replacing a pending request with the same key.
		/// </summary>
		/// <param name="request">The request.</param>
		public static void Parse(SemanticParserServiceRequest request) {
			lock (pendingRequests) {
				pendingRequests.RemoveAll(pending => pending.ParseHashKey == request.ParseHashKey);
				pendingRequests.Add(request);
				if (thread == null) {
					thread = new Thread(Run);
					thread.IsBackground = true;
					thread.Priority = ThreadPriority.BelowNormal;
					thread.Start();
				}
				Monitor.Pulse(pendingRequests);
			}
		}

		/// <summary>
		/// Removes the pending requests with a key.
		/// </summary>
		/// <param name="parseHashKey">The key, as returned by <see cref="SemanticParserServiceRequest.GetParseHashKey"/>.</param>
		public static void RemovePendingRequests(string parseHashKey) {
			lock (pendingRequests)
				pendingRequests.RemoveAll(pending => pending.ParseHashKey == parseHashKey);
		}

		private static void Run() {
			while (true) {
				SemanticParserServiceRequest request;
				lock (pendingRequests) {
					while (pendingRequests.Count == 0)
						Monitor.Wait(pendingRequests);
					request = pendingRequests[0];
					pendingRequests.RemoveAt(0);
				}
				request.Language.PerformSemanticParse(request);
				request.Target.NotifySemanticParseComplete(request);
			}
		}

	}
}
