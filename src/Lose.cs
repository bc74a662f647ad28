using UnityEngine;

public class lose : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void openLose()
    {
        GameHUD.Instance.openLoseObj();
    }
}
