/*
 * Every frame, in the editor as well, converts this object's RectTransform offsets into anchors,
 * keeping the same rectangle inside its parent with zero offsets.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RectTransformTools : MonoBehaviour
{
 
	void Start()
	{
		

	}
 
	void adjustRectTransform(GameObject gameObject)
	{
		RectTransform rectTransform = gameObject.GetComponent<RectTransform>();
 
		if (rectTransform == null || rectTransform.parent == null)
			return;
 
		var bounds = rectTransform.parent.GetComponent<RectTransform>().rect;
		Vector2 parentSize = new Vector2(bounds.size.x, bounds.size.y);
 
 
		// For a 200×100 parent, anchorMin (0,0) and offsetMin (20,10) give the corner (20,10), so
		// the new anchorMin is (0.1,0.1); the opposite corner works the same way.
		Vector2 anchorMin = new Vector2(parentSize.x * rectTransform.anchorMin.x, parentSize.y * rectTransform.anchorMin.y);
		Vector2 anchorMax = new Vector2(parentSize.x * rectTransform.anchorMax.x, parentSize.y * rectTransform.anchorMax.y);
		anchorMin += rectTransform.offsetMin;
		anchorMax += rectTransform.offsetMax;
 
		anchorMin = new Vector2(anchorMin.x / bounds.size.x, anchorMin.y / bounds.size.y);
		anchorMax = new Vector2(anchorMax.x / bounds.size.x, anchorMax.y / bounds.size.y);
 
		rectTransform.anchorMin = anchorMin;
		rectTransform.anchorMax = anchorMax;
		rectTransform.offsetMin = Vector2.zero;
		rectTransform.offsetMax = Vector2.zero;
	}
 
	void Update()
	{
		adjustRectTransform(this.gameObject);
	}
}
