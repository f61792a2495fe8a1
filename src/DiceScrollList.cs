/*
 * Builds a horizontal scroll list of dice icons from the item IDs sent by the
 * MonederoTienda.monederoUpdated event, and remembers the chosen die between sessions. Each event
 * destroys the old content and loads one prefab per ID from the DiceIcons resources. It records in
 * diceIDs only the IDs whose prefab exists, and then scrolls back to the saved ID. The selection
 * is saved with ES2 under the GameObject's name whenever a drag ends, and is reloaded on Start and
 * after each refresh.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DiceScrollList : ScrollList {

    private List<string> storeItems;
    /// <summary>
    /// IDs whose prefab loaded, in icon order, so an index here lines up with Selected and with the
    /// child icons.
    /// </summary>
    private List<string> diceIDs;

    /// <summary>
    /// The lists are created here so that Start's TryToGoSaved can call IndexOf even before any
    /// event has arrived.
    /// </summary>
    private void Awake()
    {
        storeItems = new List<string>();
        diceIDs = new List<string>();
    }

    void Start () {
        TryToGoSaved();
    }

    private void OnEnable()
    {
        MonederoTienda.monederoUpdated += RefreshDices;
    }

    private void OnDisable()
    {
        MonederoTienda.monederoUpdated -= RefreshDices;
    }

    private void TryToGoSaved()
    {
        string selectedDice = LoadSelected();

        if(!string.IsNullOrEmpty(selectedDice)) {

            int savedSelected = diceIDs.IndexOf(selectedDice);
            // IndexOf returns -1 when the saved ID is no longer listed, so the list falls back to
            // the first icon.
            if (savedSelected < 0) savedSelected = 0;
            MoveToSelected(savedSelected);
            
        } else {
            MoveToSelected(0);
        }
    }

    public void RefreshDices(int picos, List<string> items)
    {
        storeItems = items;
        diceIDs.Clear();
        RemoveOldDiceIcons();
        PopulateScrollListWithIcons();
        TryToGoSaved();
    }

    private void RemoveOldDiceIcons()
    {
        Destroy(content.gameObject);
        // The reference is cleared because the destroyed grid must not be reused;
        // PopulateScrollListWithIcons assigns the new grid as content.
        content = null;
    }

    private void PopulateScrollListWithIcons()
    {
        string prefabPath = "DiceIcons/";
        GameObject virtualContent = new GameObject("virtualContent", typeof(GridLayoutGroup));

        GridLayoutGroup layoutGroup = virtualContent.GetComponent<GridLayoutGroup>();

        List<Object> prefabs = new List<Object>();

        //Load the prefab of every store item that exists in the resources.
        foreach(string item in storeItems)
        {
            Object prefab = Resources.Load(prefabPath + item, typeof(GameObject));
            if (prefab != null) { 
                prefabs.Add(prefab);
                diceIDs.Add(item);
            }
        }

        virtualContent.GetComponent<RectTransform>().pivot = new Vector2(0f, 0.5f);
        // Width is 100 per icon, so 4 dice give 400 by 70, matching the 100-wide cells and
        // ScrollList's cellSize; the left pivot lets the grid extend rightwards.
        virtualContent.GetComponent<RectTransform>().sizeDelta = new Vector2(100 * diceIDs.Count, 70f);
        layoutGroup.constraint = GridLayoutGroup.Constraint.FixedRowCount;
        layoutGroup.constraintCount = 1;
        layoutGroup.cellSize = new Vector2(100f, 70f);

        //Instantiate every loaded item
        foreach (Object prefab in prefabs)
        {
            GameObject icon = Instantiate(prefab) as GameObject;
            icon.transform.SetParent(virtualContent.transform, false);
        }


        virtualContent.transform.SetParent(transform);
        content = virtualContent.GetComponent<RectTransform>();
        // The new grid starts at the scroll view's own anchored position with unit scale, since
        // reparenting keeps world scale by default.
        content.anchoredPosition = GetComponent<RectTransform>().anchoredPosition;
        content.localScale = Vector3.one;

    }

    /// <summary>
    /// Gets the information of the selected dice. Returns null if has no dices in the scroll list (fail).
    /// </summary>
    /// <returns>The selected dice identifier.</returns>
    public string GetSelectedDiceID()
    {
        // Returns null when no icons loaded, which callers must handle.
        if(diceIDs == null || Selected > diceIDs.Count || diceIDs.Count == 0)
        {
            return null;
        }

        return diceIDs[Selected];
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        base.OnEndDrag(eventData);

        // Saves only when Selected indexes an existing ID, after the base class has already
        // snapped to a cell.
        if(diceIDs != null && diceIDs.Count > Selected)
        {
            SaveSelected(diceIDs[Selected]);
        }
    }

    public string LoadSelected() {
        // An empty string means nothing was saved, which TryToGoSaved treats as no selection.
        string selected = string.Empty;

        if (ES2.Exists(gameObject.name))
        {
            selected = ES2.Load<string>(gameObject.name);
        }
        

        return selected;
    }

    public void SaveSelected(string selected)
    {
        string saveKey = gameObject.name;

        // Save errors are logged and swallowed so ending a drag never throws.
        try
        {
            ES2.Save(selected, saveKey);
        } catch(System.Exception e)
        {
            Debug.Log(e.Message);
        }

    }
}
