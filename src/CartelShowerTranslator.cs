/*
 * Stores a title key and a description key on an object that must also carry a CartelShower
 * component.
 */
using UnityEngine;

[RequireComponent(typeof(CartelShower))]
public class CartelShowerTranslator : MonoBehaviour
{
    public string tituloKey;
    public string descriptionKey;
   
    void Start()
    {
    }
}
