/*
 * Starts an endless DOTween loop chosen by MoveType that jitters local X position, X rotation, or
 * scale around starting values. Each tween's OnComplete starts the next one. Halo has no case and
 * does not animate.
 */
using UnityEngine;

using DG.Tweening;

public class FlickerPosition : MonoBehaviour {

	public Vector3 _startRotation;
	public enum Type{
		Position,
		Rotate,
		Scale,
		Halo
	}
	private Vector3 _startScale;

	public Type MoveType;

	void Awake()
	{
		transform.localRotation =  Quaternion.Euler(_startRotation);
		_startScale = transform.localScale;

	}

	void Start () {

		

		switch(MoveType){
		case Type.Position:
			DoRandomMove ();
			break;
		case Type.Rotate:

			DoRandomRotation();
			break;
		case Type.Scale:
			DoRandomScale();
			break;
		}
		
		
		
	}

	void DoRandomMove()
	{

		transform.DOLocalMoveX(UnityEngine.Random.Range(0.89f, 8), UnityEngine.Random.Range(.1f, 1f)).OnComplete(DoRandomMove);
	}


	void DoRandomRotation()
	{

	
		// Rotates up to one degree either side of the starting X angle.
		transform.DOLocalRotate(new Vector3(_startRotation.x + UnityEngine.Random.Range(-1f,1f), _startRotation.y, _startRotation.z), UnityEngine.Random.Range(.05f, .2f)).OnComplete(DoRandomRotation);
		
	}

	void DoRandomScale()
	{

		// Integer Range gives a whole number from -5 to 4, which is added equally to each axis of
		// the starting scale.
		float randomScale = UnityEngine.Random.Range(-5,5);

		transform.DOScale(new Vector3(_startScale.x + randomScale, _startScale.y+randomScale, _startScale.z + randomScale), UnityEngine.Random.Range(.1f, 1f)).OnComplete(DoRandomScale);
		
	}



}
