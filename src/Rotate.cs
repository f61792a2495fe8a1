/*
 * Spins the object endlessly, one full turn every 2 s, while the Preloader target scene loads
 * asynchronously.
 */
using UnityEngine;
using DG.Tweening;

public class Rotate : MonoBehaviour
{
		void Start ()
		{
				gameObject.transform.DORotate (new Vector3 (0f, 0f, -360f), 2f, RotateMode.WorldAxisAdd).SetEase (Ease.Linear).SetLoops (-1);
				Application.LoadLevelAsync (Preloader.SceneToLoad);
		}
}
