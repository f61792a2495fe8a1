/*
 * Drives the win banner: Animar hides the listed objects and rocks the banner endlessly, while
 * PutPlayerName and PutPicoDolars fill its texts from localized format strings.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class CartelWin : MonoBehaviour {

		public int rotation = 1;
		public float time = 0.4f;
		public Text title;
		public Text picodollarsShower;
		public GameObject[] goToDisable;

	public void Animar() {
		if (goToDisable != null && goToDisable.Length > 0) {
			foreach (GameObject gObject in goToDisable) {
				gObject.SetActive(false);
			}
		}

		RectTransform rectTransform = GetComponent<RectTransform>();
		Sequence mySequence = DOTween.Sequence();
		// Pre-tilts to -rotation so the loop swings between -rotation and +rotation; with 1 and
		// 0.4 s each swing takes 0.4 s, repeated forever by SetLoops(-1).
		rectTransform.Rotate(new Vector3(0f,0f, -rotation));
		mySequence.Append(rectTransform.DORotate(new Vector3(0f,0f , rotation), time, RotateMode.Fast));
		mySequence.Append(rectTransform.DORotate(new Vector3(0f,0f , -rotation), time, RotateMode.Fast));
		mySequence.SetLoops(-1);
	}

	public void PutPlayerName(string name) {

		// An empty name selects the generic win text instead of the formatted one.
		if (name != string.Empty) {
			title.text = string.Format(DradaniaLocalizator.Instance.GetLocalizedString("pause.win"), name);
		} else {
			title.text = DradaniaLocalizator.Instance.GetLocalizedString("pause.winstandart"); 
		}

	}

	public void PutPicoDolars(int amount) {

		string localized = DradaniaLocalizator.Instance.GetLocalizedString("gameupdate.win");
		string winText = string.Format(localized, amount);

		picodollarsShower.text = winText;
	}
}
