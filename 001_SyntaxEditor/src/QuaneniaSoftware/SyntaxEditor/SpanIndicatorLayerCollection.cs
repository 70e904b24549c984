#region Imports

using System;
using System.Collections;
using System.Collections.Generic;

#endregion

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the span indicator layers of a <see cref="Document"/>, in order of priority.
	/// </summary>
	public class SpanIndicatorLayerCollection : IEnumerable {

		private Document document;
		private List<SpanIndicatorLayer> layers = new List<SpanIndicatorLayer>();
		private object syncRoot = new object();

		/// <summary>
		/// Initializes a new instance of the <c>SpanIndicatorLayerCollection</c> class.
		/// </summary>
		/// <param name="document">The document that owns the layers.</param>
		public SpanIndicatorLayerCollection(Document document) {
			this.document = document;
		}

		/// <summary>
		/// Adds a layer; <see cref="Document.IndicatorAdded"/> is raised for each indicator it holds.
		/// </summary>
		/// <param name="layer">The layer to add.</param>
		public void Add(SpanIndicatorLayer layer) {
			int index = 0;
			while ((index < layers.Count) && (layers[index].Priority <= layer.Priority))
				index++;
			layers.Insert(index, layer);
			layer.Document = document;
			for (int i = 0; i < layer.Count; i++)
				document.OnIndicatorAdded(new IndicatorEventArgs(layer[i]));
		}

		/// <summary>Gets the number of layers.</summary>
		public int Count => layers.Count;

		/// <summary>
		/// Returns an enumerator over the layers.
		/// </summary>
		public IEnumerator GetEnumerator() => layers.GetEnumerator();

		/// <summary>Gets the layer at the specified index.</summary>
		public SpanIndicatorLayer this[int index] => layers[index];

		/// <summary>Gets the layer with the specified key, or <c>null</c> if there is none.</summary>
		public SpanIndicatorLayer this[string key] => layers.Find(layer => layer.Key == key);

		/// <summary>
		/// Removes a layer; <see cref="Document.IndicatorRemoved"/> is raised for each indicator it holds.
		/// </summary>
		/// <param name="layer">The layer to remove.</param>
		public void Remove(SpanIndicatorLayer layer) {
			if (!layers.Remove(layer))
				return;
			layer.Document = null;
			for (int i = 0; i < layer.Count; i++)
				document.OnIndicatorRemoved(new IndicatorEventArgs(layer[i]));
		}

		/// <summary>Gets an object that synchronizes access to the layers.</summary>
		public object SyncRoot => syncRoot;

		/// <summary>
		/// Moves the indicators of all layers with a modification.
		/// </summary>
		/// <param name="modification">The modification that was applied.</param>
		internal void ApplyModification(DocumentModification modification) {
			foreach (SpanIndicatorLayer layer in layers)
				layer.ApplyModification(modification);
		}

	}
}
