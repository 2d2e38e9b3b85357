/*
 * Fills the gift grid once, at Start, from FriendModel's gift list. Later it refreshes the count
 * label and the exchange buttons without rebuilding the cells.
 */
using UnityEngine;

public class GriftsDragPanel : MonoBehaviour {
	public Transform itemPrefabs;
	private Transform m_tranform = null;

	// Use this for initialization
	void Awake () {
		m_tranform = transform;
	}

	void Start(){
		for (int i = 0; i < FriendModel.Instance.giftsDataList.Count; ++i) {
			generateGriftCell(FriendModel.Instance.giftsDataList[i]);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void generateGriftCell(GiftsData giftsData = null){

		// Unlike the friend tables, this copy keeps any UIPanel it has.
		Transform _griftsCell = (Transform)GameObject.Instantiate (itemPrefabs);
		
		_griftsCell.parent = m_tranform;
		
		_griftsCell.localPosition = new Vector3 (0,0,0);
		_griftsCell.localScale = new Vector3 (1,1,1);
		
		GiftsCell _griftsCellScr = _griftsCell.GetComponent<GiftsCell> ();
		_griftsCellScr.init ();
		_griftsCellScr.updateContent (giftsData);
	}

	public void ResetNumber(){
		// Expects a sibling named NumberLabel that carries GiftsNumberLabel.
		GiftsNumberLabel _giftsNumberLabel = m_tranform.parent.Find ("NumberLabel").GetComponent<GiftsNumberLabel> ();
		_giftsNumberLabel.InitGiftsNumberLabel ();

		ResetButtonStatus ();
	}

	/// <summary>
	/// Applies the same rule as GiftsCell.updateContent to each existing cell, using the cost each
	/// cell stored; every child must carry GiftsCell.
	/// </summary>
	public void ResetButtonStatus(){
		Transform _tmpGriftsCell;
		GiftsCell _griftsCellScr;

		for (int i = 0; i < m_tranform.childCount; ++i) {
			_tmpGriftsCell = m_tranform.GetChild(i);
			_griftsCellScr = _tmpGriftsCell.GetComponent<GiftsCell> ();

			int myGiftNumber = FriendModel.Instance.giftsNumber;
			if (myGiftNumber >= _griftsCellScr.number) {
				_griftsCellScr.buttonObject.SetActive (true);
			} else {
				_griftsCellScr.buttonObject.SetActive (false);
			}
		}
	}
}
