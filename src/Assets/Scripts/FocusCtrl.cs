/*
 * Makes an object flicker while it is active by mirroring its scale on a random axis every 0.05
 * seconds. Enabling starts the loop and disabling stops it, so the effect follows the object's
 * active state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FocusCtrl : MonoBehaviour
{
    private void OnEnable()
    {
        StartCoroutine(FocusEffect());
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }

    IEnumerator FocusEffect()
    {
        while (this.gameObject.activeSelf)
        {
            // Random.Range with int arguments excludes the maximum, so r is 0, 1 or 2, which flips
            // X, Y or both axes.
            int r = Random.Range(0, 3);
            if (r == 0)
            {
                this.gameObject.transform.localScale = new Vector3(-this.gameObject.transform.localScale.x, this.gameObject.transform.localScale.y, this.gameObject.transform.localScale.z);
            }
            else if (r == 1)
            {
                this.gameObject.transform.localScale = new Vector3(this.gameObject.transform.localScale.x, -this.gameObject.transform.localScale.y, this.gameObject.transform.localScale.z);
            }
            else if (r == 2)
            {
                this.gameObject.transform.localScale = new Vector3(-this.gameObject.transform.localScale.x, -this.gameObject.transform.localScale.y, this.gameObject.transform.localScale.z);

            }

            yield return new WaitForSeconds(0.05f);
        }

    }

}
