using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Player card on the board: name, turn wheel, highlight colour and at most one kept event card.
/// </summary>
public class TarjetaJugador : MonoBehaviour
{
    
    const int prefabInitialPositionOffset = -70; //Señala el offset en el eje X desde donde sale la carta. El final será el offset en Y de la carta destruida.
    const int finalPrefabY = 50;                 //La posición Y hasta donde la carta emergerá.

    public Text playerName;
    public RectTransform cartaPos;
    public Rueda rueda;
    GameObject cartaAsignada;

    [Space(10)]
    public Image colorete;
    public Color colorEsperando;
    public Color colorJugando;

    /* ANIMACIONES */
    public void IniciarAnimacionCarta(GameThemePack.Cards cartaID, int numeroCasilla)
    {
        
        //Creamos la instancia de la carta
        GameObject carta = Instantiate(GameThemePack.GetCarta(cartaID));
        // false keeps the prefab's local layout values.
        carta.transform.SetParent(gameObject.transform, false);

        CartaConfigurator config = carta.GetComponent<CartaConfigurator>();
        config.numero.text = numeroCasilla.ToString();

        //Damos sonido a la carta
        MyAudioManager.Instance.PlaySoundEffect(config.sound, 0.8f);

        //En principio la colocamos en la posición de la rueda para que salga de ahí
        RectTransform cartaRT = carta.GetComponent<RectTransform>();
        // The card starts 70 units left of the wheel's card slot.
        cartaRT.anchoredPosition = cartaPos.anchoredPosition + new Vector2(prefabInitialPositionOffset, 0);
        cartaRT.localRotation = Quaternion.Euler(new Vector3(0f, 0f, -3f));

        //Creamos la secuencia de destrucción y aparición de la carta
        Sequence sequence = DOTween.Sequence();

        // The card rises to local Y 50, shakes, then waits before leaving or settling, about 5.9 s
        // in all.
        sequence.Append(cartaRT.DOLocalMoveY(finalPrefabY, 0.4f).SetEase(Ease.InCirc));

        sequence.Append(cartaRT.DOPunchPosition(new Vector3(3f,3f,0), 2f));

        sequence.AppendInterval(2.5f);

        //Se selecciona en función de si la carta es autoDestruible o no.
        if (config.autoDestruible)
        {
            // OnComplete is attached to the sequence, so the card is destroyed only after the full
            // run, ending 70 below the slot.
            sequence.Append(cartaRT.DOLocalMoveY(cartaPos.anchoredPosition.y + prefabInitialPositionOffset, 1f)).OnComplete(() => Destroy(carta));
        }
        else
        {
            sequence.Append(cartaRT.DOLocalMoveY(cartaPos.anchoredPosition.y, 1f));
            // Only the latest kept card is tracked. It leaves when the wheel reaches zero turns.
            cartaAsignada = carta;
        }
    }

    /// <summary>
    /// Actualiza el estado de la rueda en función de los turnos que faltan para jugar
    /// </summary>
    /// <param name="turnosSinJugar"></param>
    public void UpdateRuedaJugador(int turnosSinJugar)
    {
        if (rueda != null)
        {
            rueda.RotateToElement(turnosSinJugar);
            
            // The wheel always rotates, but a kept card is removed only when no turns remain.
            if(turnosSinJugar == 0 && cartaAsignada != null)
            {
                EliminarCartaAsignada();
            }
        }
    }

    void EliminarCartaAsignada()
    {
        Sequence sequence = DOTween.Sequence();
        GameObject carta = cartaAsignada;

        sequence.Append(carta.transform.DOLocalMoveY(cartaPos.anchoredPosition.y + prefabInitialPositionOffset, 2f).SetEase(Ease.InOutExpo)).OnComplete(() => Destroy(carta));
    }

    /* COLORETE */
    public void SetColorInstantly(bool activado)
    {
        colorete.color = activado ? colorJugando : colorEsperando;
    }

    public void SetColorWithFade(bool activado, float time, System.Action completion)
    {
        Color newColor = activado ? colorJugando : colorEsperando;

        if (completion != null)
        {
            // Completion runs when the fade ends. With a callback the ease is InCirc, without one
            // OutCirc.
            colorete.DOColor(newColor,time).OnComplete(()=> { completion(); }).SetEase(Ease.InCirc);
        }
        else
        {
            
            colorete.DOColor(newColor, time).SetEase(Ease.OutCirc);
        }
    }
}
