/*
 * Wires up quest hooks at startup: an eaten Food is reported to the task controller and its object
 * destroyed. An NPC is initialised and reported to BotController when it dies.
 */
using UnityEngine;

public class QuestItem : MonoBehaviour {

    void Start() {
        Food food = GetComponent<Food>();
        if(food != null) {
            food.OnEat += (obj) => {
                MainConroller.Instance.task_controller.ItemEated(food);
                Destroy(gameObject);
            };
        }

        NPCBehaviour npc = GetComponent<NPCBehaviour>();
        if(npc != null) {
            npc.Init();
            npc.OnDeath += (obj) => {
                BotController.Instance.OnNPCDie(npc);
            };
        }
    } 
    	

}
