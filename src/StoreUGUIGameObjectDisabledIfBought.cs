using UnityEngine;
using System.Collections.Generic;

// Objeto deactivado si la tienda esta comprado.
public class StoreUGUIGameObjectDisabledIfBought : MonoBehaviour {
	// Ids que se comprueban si están comprados
	public ShopItemsAvaliables.VirtualGoods[] itemsId; 
	// Objeto que se desactiva si todos los ids de itemsId estan comprados
	public GameObject gOToDisable;
	// Objeto que se activa si todos los ids de itemsId están comprados
	public GameObject gOToEnable;

	protected void ReloadStatus(){
		// One ItemsExist result sets both objects to opposite states; unassigned targets are
		// skipped.
		bool desactivar=MonederoTienda.Instance.ItemsExist(itemsId);
		if (gOToDisable != null) {
			gOToDisable.SetActive(!desactivar);
		}

		if (gOToEnable != null) {
			gOToEnable.SetActive(desactivar);
		}
	}

	/// <summary>
	/// Status refreshes only on wallet updates, not on enable, so objects keep their scene state
	/// until the first update.
	/// </summary>
	protected void OnEnable(){
		MonederoTienda.monederoUpdated+=HandlemonederoUpdated;
	}

	protected void OnDisable(){
		MonederoTienda.monederoUpdated-=HandlemonederoUpdated;
	}

	private void HandlemonederoUpdated (int picosUpdated, List<string> itemsBought)
	{
		ReloadStatus();
	}
}
