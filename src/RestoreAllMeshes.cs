/*
 * Editor helper. Ticking Execute runs RestoreMeshes once on the next gizmo draw. It copies shared
 * meshes from Source onto same-named renderer objects under Destination.
 */
using UnityEngine;

using System.Collections.Generic;

using DG.Tweening;

public class RestoreAllMeshes : MonoBehaviour
{
	public Transform Source;

	public Transform Destination;

	public bool Execute;

	private List<Transform> AllChilds = new List<Transform>();

	private void Start()
	{
	}

	private void OnDrawGizmos()
	{
		if (Execute)
		{
			Execute = false;
			RestoreMeshes();
		}
	}

	private void RestoreMeshes()
	{
		BuildRendererChildsList(Destination);
		for (int i = 0; i < AllChilds.Count; i++)
		{
			Transform child = AllChilds[i];
			// The first same-named MeshFilter under Source wins. If none matches, Find returns
			// null and reading sharedMesh throws.
			Mesh sharedMesh = System.Array.Find(Source.GetComponentsInChildren<MeshFilter>(), m => m.name == child.name).sharedMesh;
			child.GetComponent<MeshFilter>().sharedMesh = sharedMesh;
		}
	}

	/// <summary>
	/// Depth-first walk that adds every descendant with a Renderer, but not parent itself.
	/// </summary>
	public void BuildRendererChildsList(Transform parent)
	{
		int childCount = parent.childCount;
		for (int i = 0; i < childCount; i++)
		{
			Transform child = parent.GetChild(i);
			if (child.GetComponent<Renderer>())
			{
				AllChilds.Add(child);
			}
			if (child.childCount > 0)
			{
				BuildRendererChildsList(child);
			}
		}
	}

	private void Update()
	{
	}
}
