/*
 * Pins the GameObject to where it started whenever the player is at or beyond a set distance. Each
 * frame it snaps back, so it can only move while the player is strictly closer than the radius.
 */
using UnityEngine;

public class ConfineBot : MonoBehaviour {

    private Vector3 initialPosition;
    private NPCBehaviour bot;
    public float canMoveWhenPlayerCloserThan = 100f;

    // Use this for initialization
    void Start()
    {
        bot = gameObject.GetComponent<NPCBehaviour>();
        // The position at startup is the home point that every later snap-back restores.
        initialPosition = gameObject.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (!PlayerIsNear(canMoveWhenPlayerCloserThan))
        {
            gameObject.transform.position = initialPosition;
        }
    }
    
    private bool PlayerIsNear(float radius)
    {
        // The comparison is strict, so at exactly the radius the bot counts as not near and is
        // pulled home.
        return Vector3.Distance(transform.position, PlayerController.Instance.gameObject.transform.position) < radius ? true : false;
    }
}
