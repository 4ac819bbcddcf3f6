using System.Collections;
using UnityEngine;
using ZendaRa;

public class ShellCase : PoolObject
{
    public float returnTime = 1;
    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
        // Stop a countdown left from a previous use so a reused casing gets the full returnTime.
        StopAllCoroutines();
        StartCoroutine("ReturnToPool");
    }

    // Update is called once per frame
    private void Update()
    {

    }
    public IEnumerator ReturnToPool()
    {
        yield return new WaitForSeconds(returnTime);
        ResourceManager.Instance.ReturnObjectToPool(gameObject, false);
    }
}
