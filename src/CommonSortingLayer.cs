/*
 * Applies a serialized sorting layer name and order to the Renderers on this GameObject on Awake
 * and on each Inspector edit through OnValidate; [ExecuteInEditMode] lets Awake also run in the
 * editor.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Renderer))]
public class CommonSortingLayer : MonoBehaviour {
	[SerializeField] [SortingLayer] private string layerName = "Default";
	[SerializeField] private int orderInLayer;
	private Renderer _renderer;

	private void Awake() {
		LayerName = layerName;
		OrderInLayer = orderInLayer;
	}

	private void OnValidate() {
		LayerName = layerName;
		OrderInLayer = orderInLayer;
	}

	/// <summary>
	/// Getter/Setter for sorting layer name.
	/// </summary>
	public string LayerName {
		get {
			return layerName;
		}
		set {
			layerName = value;
			
			// Looks up all Renderers on each set instead of caching one, so every renderer on the
			// object gets the same layer.
			var renderers = this.GetComponents<Renderer>();
			foreach (var renderer in renderers) {
				renderer.sortingLayerName = layerName;
			}
		}
	}
	
	/// <summary>
	/// Getter/Setter for order in sorting layer.
	/// </summary>
	public int OrderInLayer {
		get {
			return orderInLayer;
		}
		set {
			orderInLayer = value;
			
			var renderers = this.GetComponents<Renderer>();
			foreach (var renderer in renderers) {
				renderer.sortingOrder = orderInLayer;
			}
		}
	}
}
