/*
 * Parses and builds the comma-separated wallet string shared with the cloud dataset. Its first
 * entry is the picodollar balance and the remaining entries are owned item names. The sync code
 * uses these helpers both to read a list and to pick the newer of two lists.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class KDatasetUtils : MonoBehaviour {
    
    /// <summary>
    /// Returns null for null or empty input, and drops empty entries, as in "100,,A".
    /// </summary>
    public static string[] SeparateList(string stringList)
    {
        if (string.IsNullOrEmpty(stringList))
            return null;

        return stringList.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
    }
    
    /// <summary>
    /// The count includes the leading balance entry, so "100,A,B" gives 3.
    /// </summary>
    public static int GetNumberOfItems(string stringList)
    {
        if (string.IsNullOrEmpty(stringList))
            return 0;

        string[] arrayItems = SeparateList(stringList);
        return arrayItems.Length;
    }

    public static int GetPicoDolars(string stringList)
    {
        if (string.IsNullOrEmpty(stringList))
            return 0;

        string[] arrayItems = SeparateList(stringList);

        if (arrayItems.Length < 1)
            return 0;

        // The first entry must be an integer, or int.Parse throws.
        return int.Parse(arrayItems[0]);
    }

    public static string[] GetItems(string stringList)
    {
        if (string.IsNullOrEmpty(stringList))
            return null;

        // With only the balance entry, such as "100", the result is a one-element array holding an
        // empty string rather than an empty array.
        string[] arrayItems = SeparateList(stringList);

        //si no existen items comprados, devler nuevo array de 0
        if (arrayItems.Length <= 1)
            return new string[] {string.Empty};

        //obtener length - 1 y rellenar array a partir de 1
        string[] newItemsArray = new string[arrayItems.Length - 1];

        for (int i = 0; i < newItemsArray.Length; i++)
        {
            newItemsArray[i] = arrayItems[i + 1];
        }

        return newItemsArray;
    }
  
    /// <summary>
    /// Puts the balance first: items A and B with 250 give "250,A,B".
    /// </summary>
    public static string MakeStringList(List<string> items, int picoDollars)
    {
        string newString = picoDollars.ToString();

        foreach (var item in items)
        {
            newString += "," + item;
        }

        return newString;
    }

    public static string GetNewerStringList(string stringlistA, string stringlistB)
    {
        //comprobar nullos
        if (string.IsNullOrEmpty(stringlistA) && string.IsNullOrEmpty(stringlistB))
            return null;

        if (string.IsNullOrEmpty(stringlistA))
            return stringlistB;

        if (string.IsNullOrEmpty(stringlistB))
            return stringlistA;

        //conseguir numero de items de ambos conjuntos
        int localNumberOfItems = KDatasetUtils.GetNumberOfItems(stringlistA);
        int remoteNumberOfItems = KDatasetUtils.GetNumberOfItems(stringlistB);
        int localPicodolars = KDatasetUtils.GetPicoDolars(stringlistA);
        int remotePicodolars = KDatasetUtils.GetPicoDolars(stringlistB);

        //elegir como resolverlo
        if (localNumberOfItems > remoteNumberOfItems)
        {
            return stringlistA;
        }
        else if (localNumberOfItems < remoteNumberOfItems)
        {
            return stringlistB;
        }
        else if (localPicodolars > remotePicodolars)
        {
            return stringlistA;
        }
        //(remotePicodolars >= localPicodolars) 
        else
        {            
            return stringlistB;
        }           
    }
}
