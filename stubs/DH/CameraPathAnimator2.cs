// Stand-in for the DH camera-path plug-in (CameraPathAnimator2): moves a target along a named path's
// points over a time, facing the path's focus object, then calls back. Not the plug-in's code.
using System;
using System.Collections;
using UnityEngine;

namespace DH
{
	[Serializable]
	public class CameraPath
	{
		public string name;
		public Transform[] points;
		public Transform FocusObject;
	}

	public class CameraPathAnimator2 : MonoBehaviour
	{
		public static CameraPathAnimator2 Instance;
		public CameraPath[] cameraPaths;

		void Awake()
		{
			Instance = this;
		}

		public void Animate(string pathName, Transform target, float seconds, bool forward, Action onDone)
		{
			CameraPath path = Array.Find(cameraPaths, p => p.name == pathName);
			if (path == null) { Debug.LogError("No camera path named " + pathName); return; }
			StartCoroutine(Move(path, target, seconds, forward, onDone));
		}

		IEnumerator Move(CameraPath path, Transform target, float seconds, bool forward, Action onDone)
		{
			Transform[] points = (Transform[])path.points.Clone();
			if (!forward) Array.Reverse(points);
			float length = 0;
			for (int i = 1; i < points.Length; i++) length += Vector3.Distance(points[i - 1].position, points[i].position);
			for (float t = 0; ; t += Time.deltaTime)
			{
				float along = Mathf.Clamp01(t / seconds) * length;
				int i = 1;
				float d = 0;
				while (i < points.Length - 1 && along > Vector3.Distance(points[i - 1].position, points[i].position))
				{
					along -= Vector3.Distance(points[i - 1].position, points[i].position);
					i++;
				}
				if (points.Length == 1) target.position = points[0].position;
				else
				{
					d = Vector3.Distance(points[i - 1].position, points[i].position);
					target.position = Vector3.Lerp(points[i - 1].position, points[i].position, d > 0 ? along / d : 1);
				}
				if (path.FocusObject != null) target.LookAt(path.FocusObject);
				if (t >= seconds) break;
				yield return null;
			}
			if (onDone != null) onDone();
		}
	}
}
