/*
 * Removes the pickup at start when GameData.kaiguan_6 is 0 or the current level has more than one
 * star. When a Player-tagged collider touches it, it pauses the level, calls
 * Libao.Instance.openLibao10 and destroys itself, so this fires once.
 */
using UnityEngine;

public class Treasure : MonoBehaviour {
	

    private void Start() {
        if (GameData.kaiguan_6 == 0) {
            Destroy(gameObject);
            return;
        }
        if (GameBean.levelBean[GameData.guanID].star > 1) {
            Destroy(gameObject);
        }
    }

	void OnTriggerEnter(Collider other)
	{
		if(other.transform.tag=="Player")
		{
			LevelControl._Instance.isPause = true;
            Libao.Instance.openLibao10();
            Destroy(gameObject);
		}
	}
}
