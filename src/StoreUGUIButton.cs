using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

[RequireComponent(typeof(Button))]
// Un botón para comprar cosas en la tienda
public class StoreUGUIButton : MonoBehaviour {
	public Text description;
	// Ids que se compran cuando haces click en el botón.
	public ShopItemsAvaliables.VirtualGoods[] idsAComprar;
	// Precio del objeto(s)
	public int precio = 50;
	// Si está desabilitado ya, se desabilita completamente?
	public bool disableCompletely = false;
	private Candado candado;
	public GameObject objectToEnable;
	private bool playingAnimation = false;

	public void Start(){
		candado = GetComponentInChildren<Candado>();
	}

	/// <summary>
	/// Each subscription is paired with a removal in OnDisable, so static events never call an
	/// inactive button.
	/// </summary>
	void OnEnable() {
		MonederoTienda.monederoUpdated += ReloadStatus;
		MonederoTienda.onItemBought += ItemHasBeenBought;
	}

	void OnDisable() {
		MonederoTienda.monederoUpdated -= ReloadStatus;
		MonederoTienda.onItemBought -= ItemHasBeenBought;
	}

	public void BuyItem()
	{
		if (MonederoTienda.Instance.Picodolares >= precio) {

			// Funds are checked on click, not when Yes is pressed; the purchase itself runs only
			// inside the confirm callback.
			MyAlert.CreateAlertWithYesNo (" ", string.Format(DradaniaLocalizator.Instance.GetLocalizedString("shop.comprar"), description.text), ()=>{
				// El botón se desactiva cuando se compra
				MonederoTienda.Instance.InsertarItem(idsAComprar, precio);
				MenuSoundEffectPlayer.Instance.PlayCompraClip();
				GetComponent<Button>().enabled = false;
			});
		} else {
				MyAlert.CreateAlert("Ups...",string.Format( DradaniaLocalizator.Instance.GetLocalizedString("shop.insuficientespicodolares"), description.text), null);
		}
	}

	protected void ReloadStatus(int picos, System.Collections.Generic.List<string> items){
        if( playingAnimation ) {
            return;
        }

		bool activateObject = MonederoTienda.Instance.ItemsExist(idsAComprar);

        // Deactivating the object also runs OnDisable, which drops both event subscriptions until
        // it is enabled again.
        if ( disableCompletely ) {
		    gameObject.SetActive( ! activateObject  );
        }  else {
		    GetComponent<Button>().interactable = !activateObject;
        }


        if( objectToEnable != null ) {
		    objectToEnable.SetActive( activateObject);
        }
	}

	protected void ItemHasBeenBought(ShopItemsAvaliables.VirtualGoods[] itemPurchased){
		// Arrays compare by reference here, so this reacts only when the event passes this
		// button's own idsAComprar instance.
		if (itemPurchased == idsAComprar) {
			if (candado != null) {
				// While this flag is set, ReloadStatus returns early, so wallet updates cannot
				// hide or re-enable the button mid-animation.
				playingAnimation=true;
				// cute tweening here, playing the candado animation and Fadeout the button
				candado.UnLock ();
				CanvasGroup cg= GetComponent<CanvasGroup>();
				// Fades the CanvasGroup alpha from 1 to 0 over 3.5 seconds after a 1 second delay,
				// so the object needs a CanvasGroup.
				DOTween.To((x)=>{cg.alpha=x;	}, 1f,0,3.5f).OnComplete(()=>{
					// When animation is completed, we call reloadStatus to enable the button

					EndAnimation();
				}).SetDelay(1f);

			} else {
				ReloadStatus(MonederoTienda.Instance.Picodolares, null);
			}
		} 
	}

	private void EndAnimation(){
		playingAnimation = false;
		ReloadStatus(MonederoTienda.Instance.Picodolares, null);	
	}
}
