/*
 * Launches a dust particle with a random scale, an upward force with random sideways drift and an
 * iTween spin, then stops the tween and deactivates it after two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DustCtrl : MonoBehaviour
{
    public void Jump()
    {
        float size = Random.Range(0.5f, 1.5f);
        this.gameObject.transform.localScale = new Vector3(size, size, 0.0f);

        Vector2 jumpPower = new Vector2(Random.Range(-1.0f, 1.0f), Random.Range(1.0f, 3.0f));
        float power = Random.Range(400f, 800f);
        this.gameObject.GetComponent<Rigidbody2D>().AddForce(jumpPower * power);

        StartCoroutine(Remove(2.0f));

        iTween.RotateBy(this.gameObject, new Vector3(0, 0, Random.Range(-1000.0f, 1000.0f)), 10);
    }

    IEnumerator Remove(float t)
    {
        yield return new WaitForSeconds(t);
        // The spin lasts ten seconds, longer than the two-second lifetime, so it is cut off here.
        iTween.Stop(this.gameObject);
        this.gameObject.SetActive(false);
    }
}
