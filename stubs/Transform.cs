// Stand-in for Unity's Transform (UnityEngine.dll): the hierarchy, local and world placement.
using System.Collections;
using System.Collections.Generic;
using N = System.Numerics;

namespace UnityEngine
{
	public sealed class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		// Keeps the world position and rotation, as Unity's parent setter does.
		public Transform parent
		{
			get => parentTransform;
			set
			{
				var p = position;
				var r = rotation;
				SetParent(value);
				position = p;
				rotation = r;
			}
		}

		internal void SetParent(Transform value)
		{
			parentTransform?.children.Remove(this);
			parentTransform = value;
			value?.children.Add(this);
		}

		N.Matrix4x4 localToWorld => N.Matrix4x4.CreateScale(localScale) * N.Matrix4x4.CreateFromQuaternion(localRotation)
			* N.Matrix4x4.CreateTranslation(localPosition) * (parent?.localToWorld ?? N.Matrix4x4.Identity);

		public Vector3 position
		{
			get => parent == null ? localPosition : N.Vector3.Transform(localPosition, parent.localToWorld);
			set
			{
				if (parent == null) localPosition = value;
				else
				{
					N.Matrix4x4.Invert(parent.localToWorld, out var worldToParent);
					localPosition = N.Vector3.Transform(value, worldToParent);
				}
			}
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : N.Quaternion.Inverse(parent.rotation) * (N.Quaternion)value;
		}

		public Vector3 eulerAngles
		{
			// Only a setter here; Unity's eulerAngles can also be read.
			set => rotation = Quaternion.Euler(value);
		}

		public int childCount => children.Count;
		public IEnumerator GetEnumerator() => children.GetEnumerator();

		public void Translate(Vector3 translation)
		{
			position = position + rotation * translation;
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			localRotation = localRotation * Quaternion.Euler(new Vector3(xAngle, yAngle, zAngle));
		}

		public void LookAt(Transform target)
		{
			rotation = Quaternion.LookRotation(target.position - position);
		}
	}
}
