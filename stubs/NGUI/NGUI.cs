// Small working replacement for the NGUI widgets that src/ uses: labels, sprites, panels and grids.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text = string.Empty;
}

public class UISprite : MonoBehaviour {
	public string spriteName = string.Empty;
}

public class UIPanel : MonoBehaviour {
	public Vector4 clipRange;
}

public class UIGrid : MonoBehaviour {
	public int maxPerLine = 3;
	public float cellWidth = 160f;
	public float cellHeight = 160f;

	/// <summary>
	/// Lays the active children out in rows of fixed cells, maxPerLine a row.
	/// </summary>
	public void Reposition () {
		int index = 0;
		for (int i = 0; i < transform.childCount; ++i) {
			Transform child = transform.GetChild (i);
			if (!child.gameObject.activeSelf)
				continue;
			child.localPosition = new Vector3 (cellWidth * (index % maxPerLine), -cellHeight * (index / maxPerLine), 0);
			++index;
		}
	}
}
