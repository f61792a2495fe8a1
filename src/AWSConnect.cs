/*
 * Links a Facebook login to an Amazon Cognito identity and stores the wallet's list in the Cognito
 * Sync dataset "oca" under the key "items". InitCognito does its setup only once: it builds EU
 * West 1 credentials, adds the Facebook token, opens the dataset, wires the sync handlers, raises
 * onAWSInitialized and then starts the first sync. PutIntoDataset and DeleteAllData then change
 * "items" and sync again, and do nothing before InitCognito has run.
 */
using UnityEngine;
using Facebook.Unity;
using Amazon.CognitoSync.SyncManager;
using Amazon.CognitoIdentity;
using Amazon;
using Amazon.CognitoSync;

public class AWSConnect
{
    private static AWSConnect _instance = null;
    public static event AWSInitializedHandler onAWSInitialized;

    internal static AWSConnect Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AWSConnect();
            }
            
            return _instance;
        }    
    }

    bool _initialized = false;
    public bool Initialized
    {
        get
        {
            return _initialized;
        }
    }

    public void InitCognito (AccessToken facebookToken)
    {
        if (_initialized)
            return;

        // The flag is set before the rest of the setup, so a repeated call, such as a second
        // LogIn, returns at the guard above instead of building another sync manager and dataset.
        _initialized = true;

        //Obtener credenciales
        CognitoAWSCredentials credentials = GetAWSCredentials();
        // Registers the Facebook access token with the Facebook login provider, so Cognito
        // resolves the identity from that account.
        credentials.AddLogin("graph.facebook.com", facebookToken.TokenString);

        //Iniciar sync client
        syncManager = InitializeCognitoSyncClient(credentials);

        //Abrir dataset
        dataset = syncManager.OpenOrCreateDataset("oca");

        //Establecer eventos para sincronización
        dataset.OnSyncSuccess += HandleOnSyncSuccess;
        dataset.OnSyncFailure += HandleOnSyncFailure; //aka: offline
        // OnSyncConflict is a single callback, so it is assigned rather than added.
        // onAWSInitialized is raised before Synchronize so that listeners can attach their own
        // OnSyncSuccess handlers to dataset in time for the first sync's result.
        dataset.OnSyncConflict = HandleSyncConflict; //aka: multidispositivo

        //Llamar a respectivos
        if (onAWSInitialized != null)
            onAWSInitialized();

        //Sincronizar datos
        dataset.Synchronize();
    }
    
    bool HandleSyncConflict(Dataset dataset, System.Collections.Generic.List<SyncConflict> conflicts)
    {
        Debug.Log("**** Conflict between two diferent datasets ****");

        if (dataset.Metadata != null)
            Debug.LogWarning("Sync conflict " + dataset.Metadata.DatasetName);
        else
            Debug.LogWarning("Sync conflict");

        System.Collections.Generic.List<Amazon.CognitoSync.SyncManager.Record> resolvedRecords = new System.Collections.Generic.List<Amazon.CognitoSync.SyncManager.Record>();

        foreach (var item in conflicts)
        {
            //conseguir numero de items de ambos conjuntos
            int localNumberOfItems = KDatasetUtils.GetNumberOfItems(item.LocalRecord.Value);
            // Each value is a list like "100,A,B", and the entry count includes the leading
            // balance. More entries wins. On an equal count the higher balance wins, and a full
            // tie keeps the remote record. Example: local "300,A" and remote "100,A" both count 2,
            // so local wins because 300 > 100.
            int remoteNumberOfItems = KDatasetUtils.GetNumberOfItems(item.RemoteRecord.Value);
            int localPicodolars = KDatasetUtils.GetPicoDolars(item.LocalRecord.Value);
            int remotePicodolars = KDatasetUtils.GetPicoDolars(item.RemoteRecord.Value);

            //elegir como resolverlo
            if (localNumberOfItems > remoteNumberOfItems)
            {
                Debug.Log("Conflicto resuelto: Local");
                resolvedRecords.Add(item.ResolveWithLocalRecord());
            }
            else if (localNumberOfItems < remoteNumberOfItems)
            {
                Debug.Log("Conflicto resuelto: Remoto");
                resolvedRecords.Add(item.ResolveWithRemoteRecord());
            }
            else if (localPicodolars > remotePicodolars)
            {
                resolvedRecords.Add(item.ResolveWithLocalRecord());
                Debug.Log("Conflicto resuelto: Local");
            }
            else //(remotePicodolars >= localPicodolars) 
            {
                resolvedRecords.Add(item.ResolveWithRemoteRecord());
                Debug.Log("Conflicto resuelto: Remoto");
            }           
        }

        dataset.Resolve(resolvedRecords);
        return true;
    }
    

    void HandleOnSyncFailure(object sender, SyncFailureEvent e)
    {
        Debug.Log("**** Sync failed ****");
        
    }

    void HandleOnSyncSuccess(object sender, SyncSuccessEvent e)
    {
        Debug.Log("**** Sync succeded ****");                
    }

    CognitoAWSCredentials GetAWSCredentials()
    {
        CognitoAWSCredentials credentials = new CognitoAWSCredentials(
            "eu-west-1:IDENTITY_POOL_ID_PLACEHOLDER",
            RegionEndpoint.EUWest1);

        return credentials;
    }
    CognitoSyncManager InitializeCognitoSyncClient(CognitoAWSCredentials credentials)
    {
        CognitoSyncManager client = new CognitoSyncManager(credentials,
            new AmazonCognitoSyncConfig
            {
                RegionEndpoint = RegionEndpoint.EUWest1
            });

        return client;
    }
    /// <summary>
    /// Public so the wallet can subscribe to its sync events once onAWSInitialized fires; it stays
    /// null until InitCognito runs.
    /// </summary>
    public Dataset dataset;
    CognitoSyncManager syncManager;

    //***** LLAMADAS ******
    public void PutIntoDataset(string databaseStringed)
    {
        if (!_initialized)
        {
            Debug.LogWarning("AWS not initialized and you're trying to push new content. Aborting...");
            return;
        }

        dataset.Put("items", databaseStringed);
        dataset.Synchronize();
    }

    public void DeleteAllData()
    {
        if (!_initialized)
            return;

        dataset.Remove("items");
        dataset.Synchronize();
    }
}
