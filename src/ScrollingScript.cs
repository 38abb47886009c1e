/*
 * Loops child tiles endlessly along one axis as the camera moves. Start collects the children that
 * have a Renderer once. Each frame, when the camera passes an end of the strip, the tile at the
 * other end is moved beyond it and the list is rotated. The list order (first tile behind, last
 * tile ahead) is what lets each check look only at the two ends.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class ScrollingScript : MonoBehaviour {
	public bool isHorizontal = true;
	private List<Transform> backgroundPart;

	private void Start() {
		backgroundPart = new List<Transform>();
		for (int i = 0; i < this.transform.childCount; i++) {
			Transform child = this.transform.GetChild (i);
			if (child.GetComponent<Renderer> () != null)
				backgroundPart.Add (child);
		}
		backgroundPart = backgroundPart.OrderBy (t => isHorizontal ? t.position.x : t.position.y).ToList ();
	}

	private void Update() {
		// An empty list makes Update do nothing.
		Transform firstChild = backgroundPart.FirstOrDefault ();
		if (firstChild != null) {
			Transform lastChild = backgroundPart.LastOrDefault ();
			float lastChildPos = (isHorizontal) ? lastChild.transform.position.x : lastChild.transform.position.y, camPos = (isHorizontal) ? Camera.main.transform.position.x : Camera.main.transform.position.y, firstChildPos = (isHorizontal) ? firstChild.transform.position.x : firstChild.transform.position.y;
			// When the camera reaches the last tile, the first tile jumps ahead of it. For
			// example, last tile at x 10 and 20 wide gives x 29.9, overlapping by 0.1 so no seam
			// shows.
			if (lastChildPos <= camPos) {
				var pos = lastChild.transform.position;
				var size = lastChild.GetComponent<Renderer>().bounds.max - lastChild.GetComponent<Renderer>().bounds.min;
				float xPos = (isHorizontal) ? (pos.x + size.x - 0.1f) : firstChild.position.x;
				float yPos = (isHorizontal) ? firstChild.position.y : (pos.y + size.y);
				firstChild.position = new Vector3(xPos, yPos, firstChild.position.z);
				// Moving the tile to the end of the list keeps the order matching the positions.
				backgroundPart.Remove(firstChild);
				backgroundPart.Add(firstChild);
			}
			else if (firstChildPos > camPos) {
				// If the camera falls behind the first tile, the last tile goes before it and
				// becomes index 0. At most one tile moves per frame.
				var pos = firstChild.transform.position;
				var size = firstChild.GetComponent<Renderer>().bounds.max - firstChild.GetComponent<Renderer>().bounds.min;
				float xPos = (isHorizontal) ? (pos.x - size.x) : lastChild.position.x;
				float yPos = (isHorizontal) ? lastChild.position.y : (pos.y - size.y);
				lastChild.position = new Vector3(xPos, yPos, lastChild.position.z);
				backgroundPart.Remove(lastChild);
				backgroundPart.Insert(0, lastChild);
			}
		}
	}
}
