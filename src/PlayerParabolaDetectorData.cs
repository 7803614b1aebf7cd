/*
 * The mesh half of PlayerParabolaDetector. The jump is drawn as a chain of segments
 * (CapturedDataEntry), each a piece of a square tube along the flight: 4 corners where the
 * piece starts, 4 where it ends, and the 4 side faces between them as 8 triangles.
 * UpdateVertices on the first segment lays every segment of the chain along the parabola;
 * UpdateVerticesFromCapturedData copies the chain into _vertices and _triangles, the mesh data
 * that the gizmo draws.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public partial class PlayerParabolaDetector
{
    /// <summary>
    /// 所有跳跃段的顶点
    /// </summary>
    private List<Vector3> _vertices = new List<Vector3>();
    /// <summary>
    /// 所有跳跃段的三角形（顶点下标）
    /// </summary>
    private List<int> _triangles = new List<int>();

    /// <summary>
    /// 用跳跃段的数据重建顶点和三角形
    /// </summary>
    private void UpdateVerticesFromCapturedData()
    {
        _vertices.Clear();
        _triangles.Clear();
        int index = 0;
        for (CapturedDataEntry entry = _firstChild; entry != null; entry = entry.Next)
        {
            entry.SetVerticesAndTriangle(_vertices, index, CapturedDataEntry.Vertices, _triangles, index);
            _vertices.AddRange(CapturedDataEntry.Vertices);
            _triangles.AddRange(CapturedDataEntry.Triangles);
            index++;
        }
    }

    /// <summary>
    /// 一段跳跃轨迹
    /// </summary>
    public class CapturedDataEntry
    {
        /// <summary>
        /// 一个网格最多的顶点数
        /// </summary>
        public const int MaxVertices = 65000;

        private const int VertexCount = 8;
        private static readonly int[] SideTriangles = { 0, 4, 5, 0, 5, 1, 1, 5, 6, 1, 6, 2, 2, 6, 7, 2, 7, 3, 3, 7, 4, 3, 4, 0 };

        /// <summary>
        /// The vertices of the last segment set up, for the caller to append.
        /// </summary>
        public static Vector3[] Vertices = new Vector3[VertexCount];
        /// <summary>
        /// The triangles of the last segment set up, for the caller to append.
        /// </summary>
        public static int[] Triangles = new int[SideTriangles.Length];

        public CapturedDataEntry Next;

        private int _order;
        private Vector3[] _points = new Vector3[VertexCount];
        private List<Vector3> _meshVertices;
        private int _firstVertex;

        public CapturedDataEntry(CapturedDataEntry parent)
        {
            _order = parent == null ? 0 : parent._order + 1;
        }

        /// <summary>
        /// Unlinks this segment and every segment after it.
        /// </summary>
        public void DestroyAllChild()
        {
            CapturedDataEntry entry = this;
            while (entry != null)
            {
                CapturedDataEntry next = entry.Next;
                entry.Next = null;
                entry._meshVertices = null;
                entry = next;
            }
        }

        /// <summary>
        /// Fills Triangles with this segment's triangles, the segment being number index of the mesh.
        /// </summary>
        public void SetTriangle(List<int> triangles, int index)
        {
            int firstVertex = index * VertexCount;
            for (int i = 0; i < SideTriangles.Length; i++)
            {
                Triangles[i] = firstVertex + SideTriangles[i];
            }
        }

        /// <summary>
        /// Copies this segment's vertices into segmentVertices and its triangles into Triangles.
        /// The segment remembers where its vertices go in vertices, so that UpdateVertices moves them there.
        /// </summary>
        public void SetVerticesAndTriangle(List<Vector3> vertices, int vertexIndex, Vector3[] segmentVertices, List<int> triangles, int triangleIndex)
        {
            _meshVertices = vertices;
            _firstVertex = vertexIndex * VertexCount;
            Array.Copy(_points, segmentVertices, VertexCount);
            SetTriangle(triangles, triangleIndex);
        }

        /// <summary>
        /// Lays this segment and the ones after it along the jump. The jump leaves start at
        /// initialVelocity and comes back to start's height after duration; the chain shares
        /// duration equally. widthThickness.x is the tube's width, widthThickness.z its thickness.
        /// </summary>
        public void UpdateVertices(float duration, float initialVelocity, float gravity, Vector3 start, Vector3 widthThickness)
        {
            int count = _order;
            for (CapturedDataEntry entry = this; entry != null; entry = entry.Next)
            {
                count++;
            }

            float upSpeed = 0.5f * gravity * duration;
            float forwardSpeed = Mathf.Sqrt(Mathf.Max(0f, initialVelocity * initialVelocity - upSpeed * upSpeed));
            for (CapturedDataEntry entry = this; entry != null; entry = entry.Next)
            {
                entry.SetCorners(0, duration * entry._order / count, forwardSpeed, upSpeed, gravity, start, widthThickness);
                entry.SetCorners(4, duration * (entry._order + 1) / count, forwardSpeed, upSpeed, gravity, start, widthThickness);
                if (entry._meshVertices != null && entry._firstVertex + VertexCount <= entry._meshVertices.Count)
                {
                    for (int i = 0; i < VertexCount; i++)
                    {
                        entry._meshVertices[entry._firstVertex + i] = entry._points[i];
                    }
                }
            }
        }

        private void SetCorners(int first, float time, float forwardSpeed, float upSpeed, float gravity, Vector3 start, Vector3 widthThickness)
        {
            Vector3 position = start + Vector3.forward * (forwardSpeed * time) + Vector3.up * (upSpeed * time - 0.5f * gravity * time * time);
            Vector3 direction = Vector3.forward * forwardSpeed + Vector3.up * (upSpeed - gravity * time);
            Vector3 side = Vector3.right * (0.5f * widthThickness.x);
            Vector3 normal = Vector3.Cross(direction, Vector3.right).normalized * (0.5f * widthThickness.z);
            _points[first] = position - side - normal;
            _points[first + 1] = position + side - normal;
            _points[first + 2] = position + side + normal;
            _points[first + 3] = position - side + normal;
        }
    }
}
