/*
 * Gives each zombie's body and ragdoll the same material, with successive zombies stepping through
 * the material list in turn.
 */
using UnityEngine;

public class MaterialController : MonoBehaviour {
	public SkinnedMeshRenderer meshRendrer;
	public SkinnedMeshRenderer meshRendrerRagdoll;
	public Material[] zombieMaterials;
	/// <summary>
	/// Static, so the counter is shared by every instance.
	/// </summary>
	static int matId = 0;


	void Start () {
		meshRendrer.material = zombieMaterials[matId];
		meshRendrerRagdoll.material = zombieMaterials[matId];
		matId++;
		// Wraps the index around: with 3 materials it goes 0, 1, 2, 0.
		matId = matId % zombieMaterials.Length;
	}
	
}
