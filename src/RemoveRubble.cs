/*
 * Once the first sword icon is visible, turns this rubble into a plain tile. It stops colliding,
 * moves to the Default layer, is untagged, and triggers a rescan of the A* grid graph so paths can
 * cross it. It then disables itself so the scan runs once.
 */
using UnityEngine;
using UnityEngine.UI;
using Pathfinding;


public class RemoveRubble : MonoBehaviour {
	public Sprite regularTile;
	private void Update() {
		if (GameObject.Find ("Sword1 UI").GetComponent<Image> ().enabled == true) {
			gameObject.GetComponent<SpriteRenderer> ().sprite = regularTile;
			gameObject.GetComponent<BoxCollider> ().enabled = false;
			gameObject.layer = LayerMask.NameToLayer ("Default");
			gameObject.tag = "Untagged";
			GridGraph graph = AstarPath.active.data.gridGraph;
			AstarPath.active.Scan(graph); 
			enabled = false;
		}
	}
}
