using UnityEngine;

/// <summary>
/// A dialog line shown from DialogList by its text node.
/// </summary>
public class SpokenText : MonoBehaviour {

	public DialogList.TextNode textNode;

	public void Reset() {
		// TODO(issue 9): restart showing the text of textNode.
	}
}
