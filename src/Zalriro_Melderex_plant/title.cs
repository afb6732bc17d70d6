/*
 * Each frame, a press of Space, Return or the Fire1 button loads the scene named maingame.
 */
using UnityEngine;

public class title : MonoBehaviour {

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Space)){
			Application.LoadLevel("maingame");
		}
		else if(Input.GetKeyDown(KeyCode.Return)){
			Application.LoadLevel("maingame");
		}
		else if(Input.GetButtonDown("Fire1")) {
			Application.LoadLevel("maingame");
		}
	}
}
