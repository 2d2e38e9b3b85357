using UnityEngine;

public class GiftsNumberLabel : MonoBehaviour {
	private UILabel label;

	/// <summary>
	/// Caching in Awake lets ResetNumber refresh the label before Start runs.
	/// </summary>
	void Awake(){
		label = transform.GetComponent<UILabel> ();
	}

	// Use this for initialization
	void Start () {
		InitGiftsNumberLabel ();
	}

	public void InitGiftsNumberLabel(){
		int giftsNumber = FriendModel.Instance.giftsNumber;
		label.text = giftsNumber + string.Empty;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
