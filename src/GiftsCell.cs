/*
 * Shows one exchangeable gift and shows its button only when the player holds enough gifts.
 */
using UnityEngine;

public class GiftsCell : MonoBehaviour {
	private UISprite iconSprite;
	public GameObject buttonObject;
	private UILabel descLabel;
	public int number;
	public int id;

	/// <summary>
	/// Must run before updateContent, which uses the children looked up here.
	/// </summary>
	public void init(){
		iconSprite = transform.Find ("Icon").GetComponent<UISprite> ();
		buttonObject = transform.Find ("Button").gameObject;
		descLabel = transform.Find ("Label").GetComponent<UILabel> ();
	}

	public void updateContent(GiftsData giftsData = null){
		iconSprite.spriteName = giftsData.icon;
		descLabel.text = giftsData.description;
		number = giftsData.number;
		id = giftsData.id;

		int myGiftNumber = FriendModel.Instance.giftsNumber;
		// Example: holding 5 gifts with a cost of 3 shows the button; a cost of 6 hides it.
		if (myGiftNumber >= number) {
			buttonObject.SetActive (true);
		} else {
			buttonObject.SetActive (false);
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
