/*
 * A tab that also tweens its size: to 200 by 150 when activated, or back to the size captured in
 * Start otherwise.
 */
using UnityEngine;
using DG.Tweening;

public class Pestanya_player : PestanyaOtros
{

	public float animationTime = 0.5f;
	Ease ease = Ease.InSine;


	public override void SetActivated (bool valor)
	{
		base.SetActivated (valor);

		if (valor)
			gui_Transform.DOSizeDelta (new Vector2 (200, 150), animationTime).SetEase (ease);
		
		else
			gui_Transform.DOSizeDelta (originaDeltaSize, animationTime).SetEase (ease);
	}


}
