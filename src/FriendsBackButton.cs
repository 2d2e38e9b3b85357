using UnityEngine;

public class FriendsBackButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The parent must carry a FriendsContainer.
	/// </summary>
	void OnClick(){
		FriendsContainer _container = transform.parent.GetComponent<FriendsContainer> ();
		_container.OnBackButtonClicked ();
	}
}
