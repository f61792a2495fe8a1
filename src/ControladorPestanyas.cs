/*
 * Keeps at most one tab activated by switching off every other registered tab.
 */
using UnityEngine;

public class ControladorPestanyas : MonoBehaviour
{

	public PestanyaOtros[] pestanyas;


	public void SetActive (PestanyaOtros pestanya)
	{
		foreach (var p in pestanyas) {
			if (p != pestanya) {
				p.SetActivated (false);
			}
		}
	}
}
