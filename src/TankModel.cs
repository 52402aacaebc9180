/*
 * Holds references to tank parts, a RocketController, a material and a texture, with no behaviour.
 */
using UnityEngine;

public class TankModel : MonoBehaviour {
	public GameObject Turret;
    public GameObject cannon;
	public RocketController FireController;
	public Material mat;
	public Texture EnemyTxture;
}
