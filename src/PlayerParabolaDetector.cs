/*
 * Builds a chain of linked segments tracing a parabolic jump from a start point to the target of a
 * LineCollider, and uses the segments' vertices for a mesh and for editor gizmos. UpdateStates
 * records the start, computes the target from the LineCollider and works out the flight time with
 * CalculateTrajectory. It then creates the segment chain on first use and has the first segment
 * update the vertices along the chain. ApplyChanges repeats that vertex update and refreshes the
 * data built from the segments, so it needs an earlier UpdateStates. Reset clears the chain so the
 * next UpdateStates rebuilds it.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 玩家跳跃注册点
/// </summary>
[RequireComponent(typeof(LineCollider))]
public partial class PlayerParabolaDetector : DisposableObject
{
    /// <summary>
    /// 抛物线运动的轨迹
    /// </summary>
    public class TrajectoryData
    {
        /// <summary>
        /// Signed flight time, negative when the target lies behind the LineCollider's forward
        /// direction.
        /// </summary>
        public float Duration;//持续时间
        public int Segment;//跳跃段数
    }

    /// <summary>
    /// 跳跃状态信息
    /// </summary>
    public class StateInfo
    {
        /// <summary>
        /// 开始跳跃的位置
        /// </summary>
        public Vector3 JumpStartPosition;
        /// <summary>
        /// 链接点之间的问题
        /// </summary>
        public Vector3 ConnectionOpposite;
    }

    //构造函数
	public PlayerParabolaDetector()
    {
        // Created in the constructor so Reset and the segment builders can use them before OnInit.
        _holder = new List<CapturedDataEntry>();
        _cachedStatus = new StateInfo();
    }

    #region Field & Property
    /// <summary>
    /// 跳跃段数
    /// </summary>
    public int Segment;

    /// <summary>
    /// 重力加速度
    /// </summary>
    public float Gravity = 9.8f;
    /// <summary>
    /// 跳跃速度
    /// </summary>
    public float InitialVelocity = 15.0f;
    /// <summary>
    /// 跳跃段数
    /// </summary>
    private List<CapturedDataEntry> _holder;
    /// <summary>
    /// 跳跃第一段数据
    /// </summary>
    private CapturedDataEntry _firstChild;
    /// <summary>
    /// 轨迹数据
    /// </summary>
    private TrajectoryData _trajectoryData;
    /// <summary>
    /// 状态数据
    /// </summary>
    private StateInfo _cachedStatus;
    #endregion

    private LineCollider _lineContainer;
    private Vector3 _singleWidthThickness;
    private MaterialPropertyBlock _materialTuner;

    protected override void OnInit()
    {
        _lineContainer = GetComponent<LineCollider>();

		Renderer renderer = GetComponent<Renderer>();
		if (renderer) {
			_materialTuner = new MaterialPropertyBlock ();
			// Starts from the renderer's current property block rather than an empty one.
			renderer.GetPropertyBlock (_materialTuner);
		}
    }

    /// <summary>
    /// 状态重置
    /// </summary>
    public void Reset()
    {
        // Clearing _holder together with destroying the chain lets the builders start again at
        // index 0.
        _holder.Clear();
        if (_firstChild != null)
        {
			_firstChild.DestroyAllChild();
			_firstChild = null;
        }
        UpdateVerticesFromCapturedData();
    }

    /// <summary>
    /// 更新起始点和目标点的状态
    /// </summary>
    /// <param name="jumpStartPosition">跳跃的起始点</param>
    public void UpdateStates(Vector3 jumpStartPosition)
    {
        _cachedStatus.JumpStartPosition = jumpStartPosition;
        // Target = start's local position + targetOffset + the LineCollider's world position;
        // OnDrawGizmosSelected uses the same sum.
        _cachedStatus.ConnectionOpposite = _lineContainer.start.localPosition + _lineContainer.targetOffset + _lineContainer.transform.position;
		_trajectoryData = CalculateTrajectory(_cachedStatus.JumpStartPosition, _cachedStatus.ConnectionOpposite);
        _singleWidthThickness = new Vector3(_lineContainer.width, 0, _lineContainer.thickness);
        if (_firstChild == null)
        {
            // The chain is built only once; later calls reuse it, even if Segment has changed,
            // until Reset.
            CreateCapturedDataSegmentWithNoVertices(_trajectoryData.Segment);
        }
        _firstChild.UpdateVertices(_trajectoryData.Duration, InitialVelocity, Gravity, _cachedStatus.JumpStartPosition, _singleWidthThickness);
    }

    /// <summary>
    /// 应用更改
    /// </summary>
    public void ApplyChanges()
    {
		_firstChild.UpdateVertices(_trajectoryData.Duration, InitialVelocity, Gravity, _cachedStatus.JumpStartPosition, _singleWidthThickness);
        UpdateVerticesFromCapturedData();
    }

    /// <summary>
    /// 计算跳跃的轨迹
    /// </summary>
    /// <param name="startPosition">起始点</param>
	/// <param name="last">最后一个注册点</param>
    /// <returns></returns>
	public TrajectoryData CalculateTrajectory(Vector3 startPosition, Vector3 last)
    {
		TrajectoryData result = new TrajectoryData();
		Vector3 offset = last - startPosition;
        startPosition.y = 0;
        offset.y = 0;
        // Finds the launch angle θ from the range formula d = v² sin 2θ / g, using only the
        // horizontal distance d. g·d / v² must not exceed 1: at the defaults (9.8, 15) that allows
        // d up to about 22.96, and beyond that Asin returns NaN.
        float halfAngle = 0.5f * Mathf.Asin((Gravity * offset.magnitude) / (InitialVelocity * InitialVelocity));
        // This recomputes the range, which equals d.
        float amplitude = InitialVelocity * InitialVelocity * Mathf.Sin(2 * halfAngle) / Gravity;
        float offsetOfV = Vector3.Dot(offset.normalized, _lineContainer.transform.forward);
        // Time to cover the forward component of d at horizontal speed v·cos θ. Example: d = 10
        // straight ahead gives 9.8 × 10 / 225 = 0.4356, θ ≈ 0.2253 rad and v·cos θ ≈ 14.62, so
        // about 0.684 s.
        float period = Mathf.Abs(amplitude * offsetOfV / (InitialVelocity * Mathf.Cos(halfAngle)));
        if (offsetOfV < 0)
        {
            period = -period;
        }

        result.Duration = period;
        result.Segment = Segment;
        return result;
    }

    #region Checkpoints
    /// <summary>
    /// 创建新的注册点
    /// </summary>
    /// <param name="number">注册点的数量</param>
    public void CreateCapturedDataSegment(int number)
    {
		// Counts below 1 are raised to 1 with a warning.
		if (number < 1) {
			Debug.LogWarning("Non-positive number is not allowed. Input number was auto-converted to 1.");
			number = 1;
		}

        for (int i = 0; i < number; i++)
        {
            //dynamically create triangle
            CapturedDataEntry parent = i <= 0 ? null : _holder[i - 1];

            // Each entry is linked to the previous one in both directions: parent through the
            // constructor, Next below. Parents come from _holder[i - 1], so the chain is
            // consistent only when _holder starts empty, as after Reset.
            var entry = new CapturedDataEntry(parent);
            _holder.Add(entry);
            if (i == 0)
            {
                _firstChild = entry;
            }
            if (parent != null)
            {
                parent.Next = entry;
            }

            int offset = 0;
            if (i > 0)
            {
                offset++;
            }
            //dynamically create mesh container
            int index = 0;
            if (offset > 0)
            {
                // For i > 0 the index is _holder.Count - 1, which equals i when _holder started
                // empty. The entry receives that index into the shared lists before its own
                // vertices and triangles are appended.
                index = _holder.Count - 1;
            }
            entry.SetVerticesAndTriangle(_vertices, index, CapturedDataEntry.Vertices, _triangles, index);
            _vertices.AddRange(CapturedDataEntry.Vertices);
            _triangles.AddRange(CapturedDataEntry.Triangles);
        }
    }

    /// <summary>
    /// 构建新的链条
    /// </summary>
    /// <param name="number">链条的数量</param>
    public void CreateCapturedDataSegmentWithNoVertices(int number)
    {
		if (number < 1)
        {
            Debug.LogWarning("Non-positive number is not allowed. Input number was auto-converted to 1.");
            number = 1;
        }

        for (int i = 0; i < number; i++)
        {
            //dynamically create triangle
			CapturedDataEntry parent = i <= 0 ? null : _holder[i - 1];

            var entry = new CapturedDataEntry(parent);
            _holder.Add(entry);
            if (i == 0)
            {
                _firstChild = entry;
            }
            if (parent != null)
            {
                parent.Next = entry;
            }
            //dynamically create mesh container
            int index = 0;
            if (i > 0)
            {
                index = _holder.Count - 1;
            }
            // Same chain building as CreateCapturedDataSegment, but only triangles are appended;
            // vertices are left to UpdateVertices.
            entry.SetTriangle(_triangles, index);
            _triangles.AddRange(CapturedDataEntry.Triangles);
        }
    }
    #endregion

    #region Gizmos
    void OnDrawGizmosSelected()
    {
        if (_lineContainer == null)
        {
            return;
        }
        _singleWidthThickness = new Vector3(_lineContainer.width, 0, _lineContainer.thickness);

        if (_holder == null || _holder.Count == 0)
        {
            // Mathf.Clamp(Segment, 1, Segment) returns 1 when Segment is below 1, so the editor
            // preview builds at least one segment.
            CreateCapturedDataSegment(Mathf.Clamp(Segment, 1, Segment));
        }

        // Uses this object's own position as the jump start and a local StateInfo, leaving
        // _cachedStatus untouched.
        var states = new StateInfo
        {
            JumpStartPosition = transform.position,
            ConnectionOpposite = _lineContainer.start.localPosition + _lineContainer.targetOffset + _lineContainer.transform.position,
        };
		
		var data = CalculateTrajectory(states.JumpStartPosition, states.ConnectionOpposite);
        if (_firstChild == null)
        {
            CreateCapturedDataSegmentWithNoVertices(data.Segment);
        }
		_firstChild.UpdateVertices(data.Duration, InitialVelocity, Gravity, states.JumpStartPosition, _singleWidthThickness);

		drawVertices(_vertices);
    }

    private void drawVertices(List<Vector3> vertices)
    {
		// Draws at most CapturedDataEntry.MaxVertices points.
		int maxCount = vertices.Count <= CapturedDataEntry.MaxVertices? vertices.Count : CapturedDataEntry.MaxVertices;
        for (int index = 0; index < maxCount; index++)
        {
            Gizmos.DrawSphere(vertices[index], 0.1f);
            // The colour switches after the middle index: with 10 points, index 5 triggers it, so
            // points 6 to 9 are drawn red.
            if (index == maxCount / 2f)
            {
                Gizmos.color = Color.red;
            }
        }
        UpdateVerticesFromCapturedData();
    }
    #endregion
}
