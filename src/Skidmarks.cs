/*
 * Draws tyre tracks as one mesh built from a fixed ring of maxMarks sections. Callers chain
 * sections by passing the number AddSkidMark returned last time as lastIndex, or -1 to start a new
 * track. numMarks keeps counting and is reduced modulo maxMarks to pick a slot, so the oldest
 * sections are overwritten. LateUpdate rebuilds the whole mesh only on frames after a mark was
 * added, making one quad per section whose predecessor is still in the ring.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof (MeshFilter))]
[RequireComponent(typeof (MeshRenderer))]
public class Skidmarks : MonoBehaviour
{
	public int maxMarks = 1024;

	public float groundOffset = .02f;

	public float minDistance = .1f;

	private int indexShift;

	private int numMarks = 0;

	private markSection[] skidmarks;

	private bool updated = false;

	public virtual void Awake()
	{
		skidmarks = new markSection[this.maxMarks];
		int i = 0;
		while (i < this.maxMarks)
		{
			skidmarks[i] = new markSection();
			i++;
		}
		MeshFilter meshFilter = (MeshFilter)GetComponent(typeof (MeshFilter));
		if (meshFilter.mesh == null)
		meshFilter.mesh = new Mesh();
	}

	/// <summary>
	/// Returns -1 for negative intensity without storing anything, and callers can pass that back
	/// to start a new track.
	/// </summary>
	public virtual int AddSkidMark(Vector3 pos, Vector3 normal, float intensity, float width, int lastIndex)
	{
		if (intensity > 1)
		intensity = 1;
		if (intensity < 0)
		return -1;
		markSection markSection = this.skidmarks[this.numMarks % this.maxMarks];
		markSection.pos = pos + normal * this.groundOffset;
		markSection.normal = normal;
		markSection.intensity = intensity;
		markSection.lastIndex = lastIndex;
		if (lastIndex != -1)
		{
			markSection markSection2 = this.skidmarks[lastIndex % this.maxMarks];
			// The edge direction is the cross of the travel step and the surface normal, so the
			// edges lie across the track, half the width on each side.
			Vector3 lhs = markSection.pos - markSection2.pos;
			Vector3 vector = Vector3.Cross(lhs, normal).normalized;
			markSection.posl = markSection.pos + vector * width * .5f;
			markSection.posr = markSection.pos - vector * width * .5f;
			markSection.tangent = new Vector4(vector.x, vector.y, vector.z, 1);
			// A track's first section has no direction of its own, so it takes this section's
			// tangent and edge points.
			if (markSection2.lastIndex == -1)
			{
				markSection2.tangent = markSection.tangent;
				markSection2.posl = markSection.pos + vector * width * .5f;
				markSection2.posr = markSection.pos - vector * width * .5f;
			}
		}
		this.numMarks++;
		this.updated = true;
		return this.numMarks - 1;
	}

	public virtual void LateUpdate()
	{
		if (!updated)
		return;
		MeshFilter meshFilter = (MeshFilter)GetComponent(typeof (MeshFilter));
		Mesh mesh = meshFilter.mesh;
		this.updated = false;
		mesh.Clear();
		int i;
		int num = 0;
		i = 0;
		while (i < this.numMarks && i < this.maxMarks)
		{
			// A predecessor is still valid only if its number is above numMarks - maxMarks; with
			// maxMarks 1024 and numMarks 1500, lastIndex must exceed 476, otherwise its slot has
			// been reused.
			if (skidmarks[i].lastIndex != -1 && skidmarks[i].lastIndex > this.numMarks - this.maxMarks)
			num++;
			i++;
		}
		// The first pass counted quads so these arrays are sized exactly: four vertices and six
		// indices per quad.
		Vector3[] vertices = new Vector3[num * 4];
		Vector3[] normals = new Vector3[num * 4];
		Vector4[] tangents = new Vector4[num * 4];
		Color[] colors = new Color[num * 4];
		Vector2[] uv = new Vector2[num * 4];
		int[] triangles = new int[num * 6];
		num = 0;
		i = 0;
		while (i < this.numMarks && i < this.maxMarks)
		{
			if (this.skidmarks[i].lastIndex != -1 && this.skidmarks[i].lastIndex > this.numMarks - this.maxMarks)
			{
				markSection markSection = this.skidmarks[i];
				markSection markSection2 = this.skidmarks[markSection.lastIndex % this.maxMarks];
				vertices[num * 4 + 0] = markSection2.posl;
				vertices[num * 4 + 1] = markSection2.posr;
				vertices[num * 4 + 2] = markSection.posl;
				vertices[num * 4 + 3] = markSection.posr;
				normals[num * 4 + 0] = markSection2.normal;
				normals[num * 4 + 1] = markSection2.normal;
				normals[num * 4 + 2] = markSection.normal;
				normals[num * 4 + 3] = markSection.normal;
				tangents[num * 4 + 0] = markSection2.tangent;
				tangents[num * 4 + 1] = markSection2.tangent;
				tangents[num * 4 + 2] = markSection.tangent;
				tangents[num * 4 + 3] = markSection.tangent;
				// Fades older quads: with numMarks 1500 and maxMarks 1024 the range is 476 to 988,
				// so lastIndex 732 gives a factor of 0.5 and anything from 988 up gives 1.
				float num2 = Mathf.InverseLerp(this.numMarks - this.maxMarks, this.numMarks - this.maxMarks / 2, markSection.lastIndex);
				colors[num * 4 + 0] = new Color(0, 0, 0, markSection2.intensity * num2);
				colors[num * 4 + 1] = new Color(0, 0, 0, markSection2.intensity * num2);
				colors[num * 4 + 2] = new Color(0, 0, 0, markSection.intensity * num2);
				colors[num * 4 + 3] = new Color(0, 0, 0, markSection.intensity * num2);
				uv[num * 4 + 0] = new Vector2(0, 0);
				uv[num * 4 + 1] = new Vector2(1, 0);
				uv[num * 4 + 2] = new Vector2(0, 1);
				uv[num * 4 + 3] = new Vector2(1, 1);
				// Indices form triangles (0,2,1) and (2,3,1) over previous-left, previous-right,
				// current-left and current-right.
				triangles[num * 6 + 0] = num * 4 + 0;
				triangles[num * 6 + 2] = num * 4 + 1;
				triangles[num * 6 + 1] = num * 4 + 2;
				triangles[num * 6 + 3] = num * 4 + 2;
				triangles[num * 6 + 5] = num * 4 + 1;
				triangles[num * 6 + 4] = num * 4 + 3;
				num++;
			}
			i++;
		}
		mesh.vertices = vertices;
		mesh.normals = normals;
		mesh.tangents = tangents;
		mesh.triangles = triangles;
		mesh.colors = colors;
		mesh.uv = uv;
	}
}

/// <summary>
/// One entry of the Skidmarks ring: the centre and both edges of the track at this point, and
/// the running number of the section before it, or -1 where a track starts.
/// </summary>
[Serializable]
public class markSection
{
	public Vector3 pos;

	public Vector3 normal;

	public Vector4 tangent;

	public Vector3 posl;

	public Vector3 posr;

	public float intensity;

	public int lastIndex;
}
