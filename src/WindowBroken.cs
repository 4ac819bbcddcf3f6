/*
 * Swaps a window from its intact look to its broken one when something on the "bullet" layer hits
 * it, playing a glass particle effect at particlePos.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZendaRa;

public class WindowBroken : MonoBehaviour
{
    public GameObject particlePos;
    public GameObject normalObj;
    public GameObject brokenObj;
    void Start()
    {

    }

    void Update()
    {

    }

    public void OnCollisionEnter2D(Collision2D collision)//过去子弹会触发这里 frame 1
    {
        // The collision path shows the effect and the broken sprite but keeps the colliders
        // enabled, so later bullet hits play the effect again.
        if (collision.gameObject.layer == LayerMask.NameToLayer("bullet"))
        {
            Singleton<ParticleManager>.Instance.PlayEffect("Glass2/Glass2", particlePos.transform.position, transform, 1, false);
            brokenObj.SetActive(true);
            normalObj.GetComponent<SpriteRenderer>().enabled = false;
        }
    }
    public void OnTriggerEnter2D(Collider2D collision)//过去子弹会触发这里 frame 1
    {
        // The trigger path also picks a slow or normal break sound from the main character's
        // isSlowTime and disables every Collider2D on this object, so it breaks only once.
        if (collision.gameObject.layer == LayerMask.NameToLayer("bullet"))
        {
            Singleton<ParticleManager>.Instance.PlayEffect("Glass2/Glass2", particlePos.transform.position, transform, 1, false);
            if (CustomData.Instance.dataUnion.mainCharacter.isSlowTime)
            {
                AudioManager.Instance.PlayTone("BrokenWindowSlow");
            }
            else 
            {
                AudioManager.Instance.PlayTone("BrokenWindow");
            }
            brokenObj.SetActive(true);
            normalObj.GetComponent<SpriteRenderer>().enabled = false;
            Collider2D[] cliders = GetComponents<Collider2D>();
            foreach (var clider in cliders)
            {
                clider.enabled = false;
            }
        }
    }
    public IEnumerator DelayDestroy()
    {
        // Waits one frame before destroying the object.
        yield return null;
        Destroy(gameObject);
    }
}
