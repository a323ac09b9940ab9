/*
 * When the mission level equals levelNumber, moves the object named "Player" to startPosition's
 * position and rotation at startup; otherwise does nothing.
 */
using UnityEngine;

public class PlayerStartPosition : MonoBehaviour {

    public Transform startPosition;
    public int levelNumber;
    private GameObject player;

    
	// Use this for initialization
	void Start () {

        if (StaticData.MissionLevel == levelNumber)
        {
            player = GameObject.Find("Player");
            player.transform.position = startPosition.position;
            player.transform.rotation = startPosition.rotation;
        }
        
    }
}
