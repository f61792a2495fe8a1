/*
 * Holds the player's picodollar balance and owned items, keeps them on disk with ES2 and in the
 * cloud through AWSConnect, and raises monederoUpdated whenever the UI should refresh. Purchases
 * and top-ups change the fields, save them, then push the combined string to the dataset. After
 * each sync the wallet merges the cloud list with its own, keeps the winner, and pushes again only
 * if the cloud differs. One instance survives scene loads, and later copies destroy themselves.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public sealed class MonederoTienda : MonoBehaviour
{
   public static MonederoTienda Instance
    {
        get; private set;
    }

    public static event ValueUpdatedHandler monederoUpdated;
    public static event ItemBoughtHandler onItemBought;

    List<string> comprados;
    private int _picodolares;
    public int Picodolares
    {
        get
        {
            return _picodolares;
        }
    }   

    void SingletonCheck()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Debug.Log("Monedero tienda ya estaba instanciado. Eliminando este GameObject (copia)");
            Destroy(gameObject);
        }
    }

    void Awake()
    {
        //Singleton
        SingletonCheck();

        //Cargar monedero
        if (ES2.Exists("comprados"))
        {
            comprados = ES2.LoadList<string>("comprados");
            _picodolares = ES2.Load<int>("picodolares");
        }
        else
        {
            // A fresh install starts with 100 picodollars and one item.
            CreateInitialPacket();
        }       

        //Recibir llamada si solicitan reinicion de datos
        AWSConnect.onAWSInitialized += HandleonAWSInitialized;
        

        DontDestroyOnLoad(gameObject);
    }

    protected void CreateInitialPacket()
    {
        comprados = new List<string>()
        {
            "PUNTOS_BLANCO_ID"
        };

        _picodolares = 100;
    }

    void Start()
    {
        UpdateInterface();
    }
    
    void OnLevelWasLoaded()
    {
        Debug.Log("OOOOOOOOOOOOOOOOOOO");
        UpdateInterface();
    }

    void OnDestroy()
    {
        AWSConnect.onAWSInitialized -= HandleonAWSInitialized;
    }

    /// <summary>
    /// Subscribes only at this point, because dataset is null before InitCognito.
    /// </summary>
    void HandleonAWSInitialized()
    {
        Debug.Log("Monedero a recibido la orden de AWS inicializado");

        AWSConnect.Instance.dataset.OnSyncSuccess += HandleOnSyncSuccess;
    }

    //Cuando recibe la orden de guardar
    void HandleOnSyncSuccess(object sender, Amazon.CognitoSync.SyncManager.SyncSuccessEvent e)
    {
        //cargar datos de amazon
        Amazon.CognitoSync.SyncManager.Dataset changedDataset = sender as Amazon.CognitoSync.SyncManager.Dataset;

        Debug.Log("Monedero a recibido la orden de CONFLICTO: " + changedDataset.Get("items"));


        // Ties in GetNewerStringList go to the second argument, so an equal count and balance
        // keeps the local copy. If the winner differs from the cloud, SincronizarConAWS writes it
        // and syncs, which ends in this handler again. That second round sees equal strings and
        // only refreshes the UI.
        string currentListStringed = KDatasetUtils.MakeStringList(comprados, _picodolares);
        string newListStringed = KDatasetUtils.GetNewerStringList(changedDataset.Get("items"), currentListStringed);        

        if (newListStringed != currentListStringed)
            UpdateValues(newListStringed);

        //comprobar si no son los mismos que en la nube, para no sincronizar datos sin necesidad
        if (newListStringed != changedDataset.Get("items"))
            SincronizarConAWS();
        else
            UpdateInterface();
    }

    void UpdateValues(string stringlist)
    {        
        _picodolares = KDatasetUtils.GetPicoDolars(stringlist);
        string[] items = KDatasetUtils.GetItems(stringlist);
        // When the list holds only the balance, items is a single empty string, so comprados then
        // holds one empty entry.
        comprados = new List<string>(items);

        GuardarAlDiscoDuro();
    }

    void GuardarAlDiscoDuro()
    {
        ES2.Save<string>(comprados, "comprados");
        ES2.Save<int>(_picodolares, "picodolares");
    }

   

    /// <summary>
    /// Refreshes the UI first, so the display updates even when AWS is not initialized and nothing
    /// is uploaded.
    /// </summary>
    void SincronizarConAWS()
    {
        UpdateInterface();

        if (!AWSConnect.Instance.Initialized)
            return;


        AWSConnect.Instance.PutIntoDataset(KDatasetUtils.MakeStringList(comprados, _picodolares));
    }

    void UpdateInterface()
    {
        if (monederoUpdated != null)
            monederoUpdated(_picodolares, comprados);
    }

    //***************************
    //  PUBLIC FUNCTIONS
    //***************************
    //LLamar desde el php, fb, o cualquie otro, pasando como argumento
    public void InsertPicos(int picos)
    {
        _picodolares += picos;

        GuardarAlDiscoDuro();
        SincronizarConAWS();
    }

    //Insertar x items en la base de datos
    public void InsertarItem(ShopItemsAvaliables.VirtualGoods[] items, int precio)
    {
        // The price is subtracted once if at least one item is new. Nothing changes when all items
        // are already owned, and onItemBought receives the whole array.
        bool addedItem = false;

        foreach (var item in items)
        {
            if (!MonederoHaveVirtualGood(item))
            {
                comprados.Add(item.ToString());
                addedItem = true;
            }
        }

        if (addedItem)
        {
            _picodolares -= precio;

            if (onItemBought != null)
                onItemBought(items);

            GuardarAlDiscoDuro();
            SincronizarConAWS();
        }
    }

    bool MonederoHaveVirtualGood(ShopItemsAvaliables.VirtualGoods good)
    {
        // Each call scans the list, comparing stored text with the enum member's name.
        return comprados.Exists((obj) => (obj == good.ToString()));
    }

    //determina si todos los items que se han pasado en el array ya existen en el monedero
    public bool ItemsExist(ShopItemsAvaliables.VirtualGoods[] goods)
    {
        // A null array counts as not owned, while an empty array counts as owned because the loop
        // never runs.
        if (goods == null)
            return false;

        for (int i = 0; i < goods.Length; i++)
        {
            if (!MonederoHaveVirtualGood(goods[i]))
                    return false;
        }

        return true;
    }

    /// <summary>
    /// Resets local data to the starting packet, then removes the cloud list; the cloud step does
    /// nothing if AWS is not initialized.
    /// </summary>
    public void ReiniciarDatosUsuario()
    {
        Debug.Log("Reiniciando datos de usuario");
        CreateInitialPacket();
        GuardarAlDiscoDuro();
        UpdateInterface();
        AWSConnect.Instance.DeleteAllData();
    }

}
