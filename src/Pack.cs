/*
 * Passes pointer down, drag and up events to the ScrollRect on the object named "LevelScroll", so
 * drags that begin on a pack item scroll the list. Start finds both references by name.
 */
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.NiceVibrations;
using UnityEngine.EventSystems;

public class Pack : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    public int PackIndex;
    
    private ScrollRect _parentScroll;
    
    private UIManager UIStateManager;
    
    public void Start()
    {
        UIStateManager = GameObject.Find("UIManager").GetComponent<UIManager>();
        _parentScroll = GameObject.Find("LevelScroll").GetComponent<ScrollRect>();
    }
    
    public void OnPointerDown(PointerEventData eventData)
    {
        _parentScroll.OnBeginDrag(eventData);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        _parentScroll.OnEndDrag(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        _parentScroll.OnDrag(eventData);
    }
}
