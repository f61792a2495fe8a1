/*
 * Spawns alert popups from the Alert or AlertYesNo resource prefabs under the scene object named
 * Canvas and fills in their texts and callback. Each popup plays a punch-scale when it appears.
 * The OK handler runs the callback if one was given and then destroys the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MyAlert : MonoBehaviour
{
    public Text title;
    public Text description;

    public System.Action okAction;

    public static void CreateAlert(string title, string description, System.Action okAction = null)
    {
        InstantiateAlert("Alert", title, description, okAction);
    }

    public static void CreateAlertWithYesNo(string title, string description, System.Action okAction)
    {
        InstantiateAlert("AlertYesNo", title, description, okAction);
    }

    public static void InstantiateAlert(string alertType, string title, string description, System.Action okAction)
    {
        Canvas mainCanvas = GameObject.Find("Canvas").GetComponent<Canvas>();

        // Configure runs before the alert is placed on the canvas, so the texts and callback are
        // set before Start plays the punch animation.
        GameObject alert = Instantiate((GameObject)Resources.Load(alertType));

        alert.GetComponent<MyAlert>().Configure(title, description, okAction);

        RectTransform alertRect = alert.GetComponent<RectTransform>();

        alert.transform.SetParent(mainCanvas.transform);
        // Scale is reset after reparenting because SetParent keeps world scale by default; the
        // alert is then centred on the canvas.
        alert.transform.localScale = Vector3.one;
        alertRect.anchoredPosition = new Vector2(0, 0);
 
    }

    void Start()
    {
        transform.DOPunchScale(Vector2.one * 0.1f, 0.3f);
    }

    void Configure(string title, string description, System.Action okAction)
    {
        this.title.text = title;
        this.description.text = description;
        this.okAction = okAction;
    }

    public void DoOKAction()
    {
        if (okAction != null){
            okAction();
        }else {
            Debug.LogError("Not available action to do.");
        }

        DestroyAlert();
    }

    public void DestroyAlert()
    {
        Destroy(gameObject);
    }
}
