/*
 * Only holds three read-only string IDs for board variants.
 */
using UnityEngine;

public class TableroSelector : MonoBehaviour {

	public static readonly string tableroClassicID = "tableroClassicID";
	public static readonly string tableroEspacialID = "tableroEspacialID";
	public static readonly string tableroFallID = "tableroFallID";

}
