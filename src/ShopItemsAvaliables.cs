/*
 * Declares the PackMonedas and VirtualGoods enums used by the shop.
 */
using UnityEngine;

public class ShopItemsAvaliables
{
    public enum PackMonedas
    {
        pack100picos,
        pack250picos,
        pack500picos,
        pack1000picos
    }

    /// <summary>
    /// The wallet stores these by name through ToString(), so renaming a member changes which saved
    /// entries match it.
    /// </summary>
    public enum VirtualGoods
    {
        TableroDelEspacio,
        TableroAutumm,
        DadoColorVerde,
        DadoColorAzul,
        DadoColorRojo,
        DadoColorRosa,
        DadoEstacionSummer,
        DadoEstacionWinter,
        DadoEstacionSpring,
        DadoEstacionFall,
        DadoBasicoNegroPuntos,
        DadoBasicoNegroNumeros,
        DadoBasicoBlancoNumeros,
        DadoBasicoNumerosRomanos,
        DadoLoco,
        DadoAlien,
        PuestoJugadorRosa,
        PuestoJugadorVerde
    }
}
