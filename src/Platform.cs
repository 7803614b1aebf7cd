using UnityEngine;
using Fennerel.InfiniteRunner;
using System.Collections.Generic;

public class Platform : MonoBehaviour
{
    [SerializeField]
    public bool IsRightTurn;
    [SerializeField]
    public bool IsLeftTurn;
    [SerializeField]
    public bool RequireLinkedScene;

    [SerializeField]
    public List<PlatformUnitsStyle> Styles;

    [SerializeField]
    public bool IsCurved;
    [SerializeField]
    public Transform InnerPoint;
    [SerializeField]
    public Transform OuterPoint;
    [SerializeField]
    public List<Transform> BezierControlPoints;

    [SerializeField]
    public Fennerel.InfiniteRunner.Environment Enviroment;
    [SerializeField]
    public EnvironmentTransition Transition;


    private List<Vector3> _bezierPoints;
    private LevelComponent _levelComponent;
    private Vector3 _currentDirection;
    private float _length;

    private Vector3 _currentCurvePoint;
    private Vector3 _nextCurvePoint;
    private Vector3 _nextNextCurvePoint;
    private int _currentCurvePointIndex;

    private List<LevelComponent> _unitsOnPlatform;
    private List<float> _probabilities;
    private Randomizer<PlatformUnitsStyle> _elementsRandomizer;


    public Vector3 CurrentDirection
    {
        get { return _currentDirection; }
    }

    /// <summary>
    /// Set in Awake and fetched lazily if still null, so reads before Awake also work.
    /// </summary>
    public LevelComponent LevelComponent
    {
        get
        {
            if (_levelComponent == null)
            {
                _levelComponent = GetComponent<LevelComponent>();
            }
            return _levelComponent;
        }
    }

    /// <summary>
    /// InfiniteLevelModel.Turn uses this to decide whether the top piece becomes the pending turn
    /// piece.
    /// </summary>
    public bool IsTurnComponent
    {
        get
        {
            return (IsLeftTurn || IsRightTurn);
        }
    }

    public bool IsBothTurnComponent
    {
        get
        {
            return (IsLeftTurn && IsRightTurn);
        }
    }

    public float Length
    {
        get
        {
            return _length;
        }
    }

    //-----------------------------
    public void Reset()
    {
        // Before Awake the list is null and nothing happens.
        if (_unitsOnPlatform != null)
            _unitsOnPlatform.Clear();
    }

    //-----------------------------
    public Vector3 GetOffsetToCurrentLaneSegment(ObjectLocation lane, Vector3 position)
    {
        // Curved pieces measure from the current sample point along the current segment, straight
        // ones from InnerPoint; the result is the flat offset from position to the chosen lane
        // line.
        Ray laneRay = IsCurved ? GetLaneRay(lane, _currentCurvePoint, _currentDirection) :
                                 GetLaneRay(lane, InnerPoint.position, _currentDirection);
        return GetVectorToLane(laneRay, position);
    }

    //-----------------------------
    public void OnPlayerEnter()
    {
        if (IsCurved)
        {
            // Rebuilds the samples from the control points' current world positions before
            // restarting at the first segment.
            InitCurvePointsAndComputeLength();
            SetCurrentCurvePointIndex(0);
        }
        UpdateCurrentDirection();
    }

    //-----------------------------
    public void OnPlayerMoveForward(Vector3 position)
    {
        if (IsCurved)
        {
            int index = _currentCurvePointIndex;
            position.y = 0.0f;
            while (index < _bezierPoints.Count - 2)
            {
                Vector3 currentCurve = _currentCurvePoint,
                        nextCurve = _nextCurvePoint,
                        nextNextCurve = _nextNextCurvePoint;
                currentCurve.y = nextCurve.y = nextNextCurve.y = 0.0f;
                // Seen from the next point, if the player lies more toward the point after next
                // than back toward the current one, tracking moves on a segment. Several samples
                // can be skipped in one call, and the loop stops one short of the last point.
                if (Vector3.Dot(position - nextCurve, currentCurve - nextCurve) < Vector3.Dot(position - nextCurve, nextNextCurve - nextCurve))
                    SetCurrentCurvePointIndex(++index);
                else
                    break;
            }
            UpdateCurrentDirection();
        }
    }

    //-----------------------------
    public Vector3 GetOuterDirection()
    {
        return OuterPoint.forward;
    }


    //-----------------------------
    public void RemoveUnit(LevelComponent unit)
    {
        _unitsOnPlatform.Remove(unit);
    }


    public void SpawnUnit(LevelComponent unit)
    {
        _unitsOnPlatform.Add(unit);
    }

    public List<LevelComponent> GetUnitsOnPlatform()
    {
        return _unitsOnPlatform;
    }


    /// <summary>
    /// Indices at or past the last point are ignored; on the final segment the after-next point
    /// keeps its old value.
    /// </summary>
    private void SetCurrentCurvePointIndex(int index)
    {
        if(index < _bezierPoints.Count - 1)
        {
            _currentCurvePointIndex = index;
            _currentCurvePoint = _bezierPoints[index];
            _nextCurvePoint = _bezierPoints[index + 1];
            if(index < _bezierPoints.Count - 2)
                _nextNextCurvePoint = _bezierPoints[index + 2];
        }
    }


    private void UpdateCurrentDirection()
    {
        if (IsCurved)
        {
            // Height is zeroed after normalizing, so a sloped piece gives a horizontal vector
            // shorter than 1.
            _currentDirection = (_nextCurvePoint - _currentCurvePoint).normalized;
            _currentDirection.y = 0.0f;
        }
        else
        {
            _currentDirection = (OuterPoint.position - InnerPoint.position).normalized;
            _currentDirection.y = 0.0f;
        }
    }

    //-----------------------------
    private void Awake()
    {
        _levelComponent = GetComponent<LevelComponent>();
        _unitsOnPlatform = new List<LevelComponent>();
        _bezierPoints = new List<Vector3>();
        UpdateCurrentDirection();
        ComputePlatformLength();
    }

    //-----------------------------
    private void ComputePlatformLength()
    {
        _length = IsCurved ? InitCurvePointsAndComputeLength() : Vector3.Distance(OuterPoint.position, InnerPoint.position);
    }

    //-----------------------------
    private float InitCurvePointsAndComputeLength()
    {
        // With N control points this builds N-2 quadratic segments of 70 samples each after the
        // first point, so N = 4 gives 141 points. Segments start at point 0 and end at point N-1,
        // with inner joins at midpoints of neighbouring control points, so the curve passes
        // through only the end points. Length sums straight distances between samples, and fewer
        // than 3 control points give length 0.
        if (_bezierPoints == null)
            _bezierPoints = new List<Vector3>();
        _bezierPoints.Clear();

        if (BezierControlPoints.Count > 0)
        {
            _bezierPoints.Add(BezierControlPoints[0].position);
            float length = 0.0f;
            for (int i = 0; i < BezierControlPoints.Count - 2; i++)
            {
                Vector3 point0 = (i == 0) ? BezierControlPoints[i].position :   //第一个轨迹点 是起点
                                      (BezierControlPoints[i].position + BezierControlPoints[i + 1].position) / 2.0f;
                Vector3 point1 = BezierControlPoints[i + 1].position;
                Vector3 point2 = (i + 2 == BezierControlPoints.Count - 1) ? //最后一个轨迹点 是端点
                                      BezierControlPoints[i + 2].position :
                                      (BezierControlPoints[i + 1].position + BezierControlPoints[i + 2].position) / 2.0f;
                float t = 0.0f, subLength = 0.0f;
                Vector3 prevPoint = CalculateBezierPoint(point0, point1, point2, t);
                for (int j = 1; j <= 70; j++)
                {
                    t = j / 70.0f;
                    Vector3 nextPoint = CalculateBezierPoint(point0, point1, point2, t);
                    _bezierPoints.Add(nextPoint);
                    subLength += Vector3.Distance(prevPoint, nextPoint);
                    prevPoint = nextPoint;
                }
                length += subLength;
            }
            return length;
        }
        return 0.0f;
    }

    //-----------------------------
    private Vector3 CalculateBezierPoint(Vector3 point0, Vector3 point1, Vector3 point2, float t)
    {
        float u = 1.0f - t;
        // Quadratic Bézier: (1-t)²·P0 + 2t(1-t)·P1 + t²·P2.
        return u * u * point0 + 2.0f * t * u * point1 + t * t * point2;
    }

    //-----------------------------
    private void OnDrawGizmos()
    {
        Color prevColor = Gizmos.color;
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(InnerPoint.position, 0.3f);
        Gizmos.color = Color.blue;
        Gizmos.DrawSphere(OuterPoint.position, 0.3f);
        Gizmos.color = Color.yellow;
        Gizmos.DrawRay(new Ray(OuterPoint.position, OuterPoint.forward));
        Gizmos.color = Color.white;
        if (IsCurved)
        {
            // Samples are rebuilt on every gizmo draw from the control points' current positions.
            InitCurvePointsAndComputeLength();
            if (_bezierPoints != null)
            {
                for (int i = 0; i < _bezierPoints.Count - 1; i++)
                {
                    DrawLanes(_bezierPoints[i], _bezierPoints[i + 1]); //把多条平行线画出来
                }
            }
        }
        else
        {
            DrawLanes(InnerPoint.position, OuterPoint.position);  //把多条平行线画出来
        }
        Gizmos.color = prevColor;
    }

    //-----------------------------
    private void DrawLanes(Vector3 point1, Vector3 point2)  //画出多条平行线
    {
        Vector3 laneOffset = GetLaneOffset(ObjectLocation.Left, (point2 - point1).normalized);
        Gizmos.DrawLine(point1, point2);
        Gizmos.DrawLine(point1 + laneOffset, point2 + laneOffset);
        Gizmos.DrawLine(point1 - laneOffset, point2 - laneOffset);
    }


    public Vector3 GetVectorToLane(Ray laneRay, Vector3 position)
    {
        // The part of the difference along the lane is removed, leaving the perpendicular from
        // position to the lane line, and the height is then dropped. A lane through (0,0,0) along
        // +Z with position (3,0,5) gives diff (-3,0,-5), along-part -5 and result (-3,0,0).
        Vector3 diff = laneRay.origin - position;
        Vector3 forward = laneRay.direction.normalized;

        Vector3 lanePosition = diff - Vector3.Dot(diff, forward) * forward;
        return new Vector3(lanePosition.x, 0.0f, lanePosition.z);
    }

    //-----------------------------
    private Vector3 GetLaneOffset(ObjectLocation lane)
    {
        if (lane == ObjectLocation.Left)
            return Vector3.left * 4.0f;
        if (lane == ObjectLocation.Right)
            return Vector3.right * 4.0f;
        return Vector3.zero;
    }

    //-----------------------------
    private static Vector3 GetLaneOffset(ObjectLocation lane, Vector3 direction)
    {
        // For direction +Z the side axis is (-1,0,0), so Left gives (-4,0,0) and Right (4,0,0); a
        // vertical direction gives a zero axis.
        Vector3 axis = Vector3.Cross(direction, Vector3.up).normalized;
        if (lane == ObjectLocation.Left)
            return axis * 4.0f;
        if (lane == ObjectLocation.Right)
            return -axis * 4.0f;
        return Vector3.zero;
    }

    private Ray GetLaneRay(ObjectLocation lane, Vector3 origin, Vector3 direction) //获取轨道射线
    {
        return new Ray(origin + GetLaneOffset(lane, direction), direction);
    }
}
