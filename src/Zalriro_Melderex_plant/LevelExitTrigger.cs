using UnityEngine;

public class LevelExitTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	    if(Input.GetKeyDown(KeyCode.Space)){
			Application.LoadLevel("title");
		}
		else if(Input.GetKeyDown(KeyCode.Return)){
			Application.LoadLevel("title");
		}
		else if(Input.GetButtonDown("Fire1")) {
			Application.LoadLevel("title");
		}
	}
}
