/*
 * Keeps the GameObject at its starting position each frame unless the player is strictly closer
 * than a radius. Whatever moved it during the frame is undone while the player is far.
 */
using UnityEngine;

public class NPCDontMove : MonoBehaviour {

    private Vector3 initialPosition;
    public float canMoveWhenPlayerCloserThan = 100f;

    // Use this for initialization
    void Start()
    {
        initialPosition = gameObject.transform.position;
    }

    // Update is called once per frame
    void Update()
    {

        if (!PlayerIsNear(canMoveWhenPlayerCloserThan))
        {
            // This overwrites movement from other components, so the object only leaves its home
            // point while the player is near.
            gameObject.transform.position = initialPosition;
                
        }
    }
    

    private bool PlayerIsNear(float radius)
    {
        return Vector3.Distance(transform.position, PlayerController.Instance.gameObject.transform.position) < radius ? true : false;
    }
}
