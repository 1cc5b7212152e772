/*
 * Keeps one instance across scene loads: the first to start is stored and kept, and later copies
 * destroy themselves.
 */
using UnityEngine;

public class Forever : MonoBehaviour {

    public static Forever forever;
	void Start () {

        if (forever == null)
        {
            forever = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }
	}	
	
	void Update () {
	
	}

    
}
