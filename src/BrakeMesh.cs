/*
 * Shatters this object's mesh into separately simulated triangle shards when a Bullet-tagged
 * object hits it or when brakeMeshByForce is called. SplitMesh spawns the shards, hides the
 * original renderer, and destroys the original object 0.4 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class BrakeMesh : MonoBehaviour {
	/// <summary>
	/// Set before splitting so that later bullet hits do not start SplitMesh again.
	/// </summary>
	bool isCollided;
	void Start() {
	}
	public void brakeMeshByForce()
	{
		isCollided = true;
		StartCoroutine(SplitMesh());
	}
	void OnCollisionEnter(Collision collisionInfo)
	{
		Debug.Log(collisionInfo.gameObject.name);
		if (collisionInfo.gameObject.tag == "Bullet" && !isCollided) {
			isCollided = true;
			StartCoroutine(SplitMesh());
			GameManager.Instance.ChangeState(GameManager.SoundState.GLASS_BREAKING_SOUND);
		}
	}
	private IEnumerator SplitMesh() {
		MeshFilter MF = GetComponent<MeshFilter>();
		MeshRenderer MR = GetComponent<MeshRenderer>();
		Mesh M = MF.mesh;
		Vector3[] verts = M.vertices;
		Vector3[] normals = M.normals;
		Vector2[] uvs = M.uv;
		for (int submesh = 0; submesh < M.subMeshCount; submesh++) {

			int[] indices = M.GetTriangles(submesh);
			// Steps 24 indices (eight triangles), so only every eighth triangle becomes a shard;
			// 96 indices give shards at i = 0, 24, 48 and 72.
			for (int i = 0; i < indices.Length; i += 24) {
				Vector3[] newVerts = new Vector3[3];
				Vector3[] newNormals = new Vector3[3];
				Vector2[] newUvs = new Vector2[3];
				for (int n = 0; n < 3; n++) {
					int index = indices[i + n];
					newVerts[n] = verts[index];
					newUvs[n] = uvs[index];
					newNormals[n] = normals[index];
				}
				Mesh mesh = new Mesh();
				mesh.vertices = newVerts;
				mesh.normals = newNormals;
				mesh.uv = newUvs;
				// Both windings of the same triangle, so the shard renders from either side.
				mesh.triangles = new int[] { 0, 1, 2, 2, 1, 0 };
				GameObject GO = new GameObject("Triangle " + (i / 3));
				GO.transform.position = transform.position;
				GO.transform.rotation = transform.rotation;
				GO.transform.localScale = transform.localScale; 
				GO.AddComponent<MeshRenderer>().material = MR.materials[submesh];
				GO.AddComponent<MeshFilter>().mesh = mesh;
				GO.AddComponent<BoxCollider>();
				Rigidbody rg1 = GO.AddComponent<Rigidbody>();
				rg1.AddExplosionForce(10, transform.position, 30);
				float life = 1 + Random.Range(0.0f, 3.0f);
				// Each shard and its mesh last between 1 and 4 seconds.
				Destroy(GO, life);
				Destroy(mesh, life);
			}
		}
		MR.enabled = false;
		yield return new WaitForSeconds(0.4f);
		Time.timeScale = 1;
		Destroy(gameObject);
	}
}
