/*
 * Shrinks this object to 80% scale and calls the fight scene's jump delegate, if one is set, when
 * a pointer enters; exit restores full scale.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchButtonNew : MonoBehaviour, IEventSystemHandler, IPointerEnterHandler, IPointerExitHandler
{

    public void OnPointerExit(PointerEventData eventData)
    {
        transform.localScale = Vector3.one;
    }

    void Awake()
    {

    }
    void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData)
    {
        if (FightSceneView.Instance.jump != null)
        {
            FightSceneView.Instance.jump();
        }
        transform.localScale = Vector3.one * 0.8f;
    }
}
