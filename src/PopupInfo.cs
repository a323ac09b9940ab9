/*
 * Shows a text message that stays fully opaque for show_time seconds, then fades out over
 * flash_time and hides the object. Calling Show again stops any fade in progress and starts over
 * with the new text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupInfo : MonoBehaviour {
    public Text label;
    public float show_time;
    public float flash_time;

    public void Show (string text) {
        gameObject.SetActive(true);
        // Without stopping the earlier run, an older fade could hide the object while the new
        // message is still showing.
        StopAllCoroutines();
        label.text = text;
        StartCoroutine("cr_Show");
    }

    IEnumerator cr_Show() {
        Color col = Color.white;

        float t = flash_time;

        label.color = col;

        yield return new WaitForSeconds(show_time);
        while (t > 0) {
            yield return null;
            t -= Time.deltaTime;
            // Alpha falls linearly from 1 to 0; with flash_time 2, after 0.5 s it is 0.75.
            col.a = t / flash_time;

            label.color = col;
        }
        gameObject.SetActive(false);
    }
}
