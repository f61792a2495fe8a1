/*
 * Holds inspector-assigned UI references, a sound clip and a self-destroy flag, with no behaviour
 * of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class CartaConfigurator : MonoBehaviour
{
    public Text         numero;
    public Text         titulo;
    public Text         descripcion;
    public Image        colorSuperior;
    public Image        imagen;
    public AudioClip    sound;
    public bool         autoDestruible;

}
