using UnityEngine;

public class GiftsButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The panel refresh comes from OnRequestSuccess when the reply carries userGiftsNum.
	/// </summary>
	void OnClick(){
		GiftsCell _cell = transform.parent.GetComponent<GiftsCell> ();
		FriendModelEvent.Instance.Exchange (_cell.id);
	}
}
