/*
 * Removes the GameObject at startup unless the current mission level equals levelNumber.
 */
using UnityEngine;

public class DestroyIfLevelDoesntMatch : MonoBehaviour {

    public int levelNumber;
    
	// Use this for initialization
	void Start () {

        if (StaticData.MissionLevel != levelNumber)
        {
            Destroy(gameObject);
        }
        
    }
}
