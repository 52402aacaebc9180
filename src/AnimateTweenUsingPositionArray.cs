using UnityEngine;

/// <summary>
/// Slides a menu panel between Positions[0], off screen, and Positions[1], shown. The panel stays
/// active either way.
/// </summary>
public class AnimateTweenUsingPositionArray : MonoBehaviour {
	public Vector3[] Positions = new Vector3[2];
	public float Duration = 0.3f;

	public void InAnimation () {
		LeanTween.cancel (gameObject);
		LeanTween.moveLocal (gameObject, Positions[1], Duration);
	}

	public void OutAnimation () {
		LeanTween.cancel (gameObject);
		LeanTween.moveLocal (gameObject, Positions[0], Duration);
	}
}
