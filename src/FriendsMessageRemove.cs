using UnityEngine;

public class FriendsMessageRemove : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The parent must carry a FriendsMessageCell.
	/// </summary>
	void OnClick(){
		FriendsMessageCell _cell = transform.parent.GetComponent<FriendsMessageCell> ();
		_cell.DeleteMessage ();
	}
}
