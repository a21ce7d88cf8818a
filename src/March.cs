/*
 * Draws one march on the kingdom map and moves its sprite in a straight line from the start grid
 * cell to the finish cell over the cached real time. Movement slows by forestSlowFactor inside a
 * circle of radius WarZoneRadius around the war zone center of the start kingdom. SetMarch stores
 * the cache and splits the trip into timed stages. It also draws the line and picks the sprite,
 * animator and facing. StartMarch then turns the march on, and each UpdateMarch call advances
 * elapsed time and places the sprite until the time runs out. MarchCompleted then snaps the sprite
 * to the finish. The static helpers sort a path by how it meets the forest circle and estimate a
 * trip's duration before it is sent.
 */
using SimpleJson;
using System;
using UnityEngine;

public partial class March : MonoBehaviour
{
    public SpriteRenderer marchSpriteRenderer;
    public SpriteRenderer haloSpriteRenderer;
    public BoxCollider marchCollider;
    public MarchLine marchLine;
    public MarchCacheResource cacheResource;
    /// <summary>
    /// The animator's transform is the part that moves. The March root stays at local position (0,
    /// 0, -10) under its parent.
    /// </summary>
    public Animator animator;
    public Direction direction;

    private bool m_IsActive = false;
    private float m_TimePassed = 0.0f;
    /// <summary>
    /// Filled once per SetMarch by ComputeMarchDetails and read every frame by GetTraveledDistance.
    /// It is a struct field, so its members are written in place.
    /// </summary>
    private MarchDetails m_MarchDetails;

    /// <summary>
    /// Speed inside the forest circle is the normal speed times this factor, so a forest stretch
    /// takes eight times as long as the same distance outside.
    /// </summary>
    private static float forestSlowFactor = 0.125f;

    public bool IsActive
    {
        get { return m_IsActive; }
    }
    /// <summary>
    /// RealTime minus elapsed time. It reads the full RealTime again after MarchCompleted resets
    /// the elapsed time to zero.
    /// </summary>
    public float TimeLeft
    {
        get { return cacheResource.RealTime - m_TimePassed; }
    }
    public float TotalTime
    {
        get { return cacheResource.RealTime; }
    }
    public void SetMarch(Transform parent, MarchCacheResource marchCacheResource)
    {
        // Must be set first: ComputeMarchDetails, TotalTime and SetAnimator all read
        // cacheResource.
        cacheResource = marchCacheResource;
        this.transform.parent = parent;
        this.transform.localScale = new Vector3(1, 1, 1);
        this.transform.localPosition = new Vector3(0.0f, 0.0f, -10.0f);
        ComputeMarchDetails(Game.Instance.WarZoneRadius);
        marchLine.SetLine(cacheResource.CoordInitMarch, cacheResource.CoordFinish, marchCacheResource.MarchType);
        animator.transform.localPosition = GridHelperClass.Instance.GridToWorld(cacheResource.CoordInitMarch);
        // The direction is worked out before SetAnimator, because SetAnimator passes it to the
        // animator.
        direction = TranslateToDirections(cacheResource.CoordInitMarch, cacheResource.CoordFinish);
        SetAnimator();
    }

    /// <summary>
    /// Picks the sprite and animator controller by march type and sets the facing. The early
    /// returns cover OnEnable running before SetMarch has given this march a cache.
    /// </summary>
    void SetAnimator()
    {
        if(cacheResource == null)
        {
            return;
        }

        if(this.animator == null)
        {
            return;
        }

        // Types with no case, such as None or RallyStart, keep whatever sprite and controller were
        // set before, but still get the Direction value below.
        switch (cacheResource.MarchType)
        {
            case March.Type.Attack:
            case March.Type.AttackMonster:
            case March.Type.ReturningAttack:
            case March.Type.ReturningAttackMonster:
                this.marchSpriteRenderer.sprite = GameManager.Instance.uiAnimations.armyMarchSpriteRenderer;
                this.animator.runtimeAnimatorController = GameManager.Instance.uiAnimations.armyMarchAnimator;
                break;
            case March.Type.Scout:
            case March.Type.ScoutReturn:                
                this.marchSpriteRenderer.sprite = GameManager.Instance.uiAnimations.scoutSpriteRenderer;
                this.animator.runtimeAnimatorController = GameManager.Instance.uiAnimations.scoutAnimator;
                break;
            case March.Type.Gather:
            case March.Type.ReturningTrade:
            case March.Type.Trade:
                this.marchSpriteRenderer.sprite = GameManager.Instance.uiAnimations.gatherMarchSpriteRenderer;
                this.animator.runtimeAnimatorController = GameManager.Instance.uiAnimations.gatherMarchAnimator;
                break;
                
            case March.Type.Reinforce:
            case March.Type.RallyJoin:
            case March.Type.ReturningReinforce:
                this.marchSpriteRenderer.sprite = GameManager.Instance.uiAnimations.armyMarchSpriteRenderer;
                this.animator.runtimeAnimatorController = GameManager.Instance.uiAnimations.armyMarchAnimator;
                break;
            case March.Type.Rally:
                this.marchSpriteRenderer.sprite = GameManager.Instance.uiAnimations.rallyMarchSpriteRenderer;
                this.animator.runtimeAnimatorController = GameManager.Instance.uiAnimations.rallyMarchAnimator;
                break;
            case March.Type.Return:
                this.marchSpriteRenderer.sprite = GameManager.Instance.uiAnimations.gatherMarchSpriteRenderer;
                this.animator.runtimeAnimatorController = GameManager.Instance.uiAnimations.gatherMarchAnimator;
                break;
        }
        // The animator receives the enum's declared integer value (South = 0 through NorthEast =
        // 7), not its index in the array used by TranslateToDirections.
        this.animator.SetInteger("Direction", (int)direction);
    }

    /// <summary>
    /// Puts the sprite back at the start cell and lets MarchManager's per-frame loop begin calling
    /// UpdateMarch.
    /// </summary>
    public void StartMarch()
    {
        animator.transform.localPosition = GridHelperClass.Instance.GridToWorld(cacheResource.CoordInitMarch);
        m_IsActive = true;
    }

    /// <summary>
    /// Turns the start-to-end vector into an angle in degrees, folds it into [0, 360), then rounds
    /// to the nearest 45-degree sector. For example, a delta of (1, 1) gives 45 and index 1,
    /// NorthEast. A delta of (0, -1) gives -90, then 270, then index 6, South.
    /// </summary>
    private Direction TranslateToDirections(Vector2 startCoord, Vector2 endCoord)
    {
        double radAngle = Math.Atan2(endCoord.y - startCoord.y, endCoord.x - startCoord.x);
        double angle = radAngle * 180.0 / Math.PI;
        if (angle < 0)
        {
            angle = 360 + angle;
        }

        // The ninth entry repeats East so that angles from 337.5 up to 360, which round to index
        // 8, wrap back to East.
        Direction[] enumDirections = { Direction.East, Direction.NorthEast, Direction.North, Direction.NorthWest, Direction.West, Direction.SouthWest, Direction.South, Direction.SouthEast, Direction.East };
        
        return enumDirections[(int)Math.Round((angle % 360) / 45)];
    }

    /// <summary>
    /// Clearing m_IsActive makes MarchManager remove and destroy this march on its next Update.
    /// </summary>
    public void MarchCompleted()
    {
        m_IsActive = false;
        m_TimePassed = 0.0f;
        animator.transform.localPosition = GridHelperClass.Instance.GridToWorld(cacheResource.CoordFinish.x, cacheResource.CoordFinish.y);
    }

    public void SetColliderState(bool isOn)
    {
        marchCollider.enabled = isOn;
    }

    /// <summary>
    /// The position is the start cell's world position plus the share of totalTravel covered by the
    /// elapsed time. Once elapsed time reaches TotalTime, the march completes and is not moved
    /// further here.
    /// </summary>
    public void UpdateMarch(float dt)
    {
        m_TimePassed += dt;
        if (m_TimePassed < TotalTime)
        {
            animator.transform.localPosition = GridHelperClass.Instance.GridToWorld(cacheResource.CoordInitMarch) + GetTraveledDistance();
        }
        else
        {
            MarchCompleted();
        }
    }

    /// <summary>
    /// Reapplies the sprite, controller and facing each time the object is enabled. SetAnimator's
    /// null checks handle the case where it has not been set up yet.
    /// </summary>
    private void OnEnable()
    {
        SetAnimator();
    }

    /// <summary>
    /// Splits the trip into normal and forest stages, then chooses one speed so that the whole trip
    /// lasts exactly TotalTime. It records the time at which each forest boundary is crossed.
    /// </summary>
    private void ComputeMarchDetails(int forestGridRadius)
    {
        // A march can arrive already under way. For example, RealTime 100 and InitialTimeLeft 40
        // start the clock at 60 elapsed seconds.
        m_TimePassed = TotalTime - cacheResource.InitialTimeLeft;

        // Measured in world units, while the percentages below come from grid distances. Only
        // their ratios are used to scale this vector.
        m_MarchDetails.totalTravel = GridHelperClass.Instance.GridToWorld(cacheResource.CoordFinish) - GridHelperClass.Instance.GridToWorld(cacheResource.CoordInitMarch);

        m_MarchDetails.travelType = MarchTravelType.Default;

        // Both ends are measured from the war zone center of the start cell's kingdom, which
        // matches the frame of the points returned by IntersectsForest.
        Vector2 vectorStart = cacheResource.CoordInitMarch - WarZone.GetCenterGridCoordinates(Game.Instance.Kingdoms.GetRealKingdomId(cacheResource.CoordInitMarch));
        Vector2 vectorEnd = cacheResource.CoordFinish - WarZone.GetCenterGridCoordinates(Game.Instance.Kingdoms.GetRealKingdomId(cacheResource.CoordInitMarch));

        Vector2 p1_zero = Vector2.zero;
        Vector2 p2_zero = Vector2.zero;

        m_MarchDetails.travelType = IntersectsForest(cacheResource.CoordInitMarch, cacheResource.CoordFinish, ref p1_zero, ref p2_zero);
        Vector2 intersection;
        if (m_MarchDetails.travelType != MarchTravelType.Default)
        {
            switch (m_MarchDetails.travelType)
            {
                // The slow part comes first. With normal speed v, fraction p, length L and factor
                // f, TotalTime = L*(p/f + 1-p)/v, which is solved for v. Example: L=10, p=0.5,
                // TotalTime=45 gives v=1, a crossing at 5/(1*0.125)=40s, and 5s for the rest.
                case MarchTravelType.StartsSlow:
                    // Of the two circle points, the one lying on the segment is the real boundary
                    // crossing.
                    intersection = IsPointOnSegment(vectorStart, vectorEnd, p1_zero) ? p1_zero : p2_zero;
                    m_MarchDetails.intersectionDistancePercent = Vector2.Distance(vectorStart, intersection) / Vector2.Distance(vectorStart, vectorEnd);


                    float totalSpeedSlow = m_MarchDetails.totalTravel.magnitude * (1.0f - m_MarchDetails.intersectionDistancePercent + m_MarchDetails.intersectionDistancePercent / forestSlowFactor) / TotalTime;
                    m_MarchDetails.intersercionTimePassed = m_MarchDetails.totalTravel.magnitude * m_MarchDetails.intersectionDistancePercent / (totalSpeedSlow * forestSlowFactor);
                    break;
                // The slow part comes last, so the crossing is reached at normal speed. With the
                // same numbers, v=1 and the crossing is at 5s, which leaves 40s in the forest.
                case MarchTravelType.EndsSlow:
                    intersection = IsPointOnSegment(vectorStart, vectorEnd, p1_zero) ? p1_zero : p2_zero;
                    m_MarchDetails.intersectionDistancePercent = Vector2.Distance(vectorStart, intersection) / Vector2.Distance(vectorStart, vectorEnd);
                    totalSpeedSlow = m_MarchDetails.totalTravel.magnitude * (m_MarchDetails.intersectionDistancePercent + (1.0f - m_MarchDetails.intersectionDistancePercent) / forestSlowFactor) / TotalTime;
                    m_MarchDetails.intersercionTimePassed = m_MarchDetails.totalTravel.magnitude * m_MarchDetails.intersectionDistancePercent / totalSpeedSlow;
                    break;
                // The trip is normal, then forest, then normal. The two crossing fractions are
                // sorted, and only the middle stretch is divided by the factor when solving for v.
                // The second crossing time is the first one plus the middle stretch covered at
                // v*f.
                case MarchTravelType.SlowedMiddle:
                    float intersectionPercentZero = Vector2.Distance(vectorStart, p1_zero) / Vector2.Distance(vectorStart, vectorEnd);
                    float intersectionPercentoOne = Vector2.Distance(vectorStart, p2_zero) / Vector2.Distance(vectorStart, vectorEnd);
                    m_MarchDetails.intersectionDistancePercent = Math.Min(intersectionPercentZero, intersectionPercentoOne);
                    m_MarchDetails.secondIntersectionDistancePercent = Math.Max(intersectionPercentZero, intersectionPercentoOne);

                    float middleDistance = m_MarchDetails.secondIntersectionDistancePercent - m_MarchDetails.intersectionDistancePercent;
                    totalSpeedSlow = m_MarchDetails.totalTravel.magnitude * (1.0f - middleDistance + middleDistance / forestSlowFactor) / TotalTime;
                    m_MarchDetails.intersercionTimePassed = m_MarchDetails.totalTravel.magnitude * m_MarchDetails.intersectionDistancePercent / totalSpeedSlow;
                    m_MarchDetails.secondIntersectionTimePassed = m_MarchDetails.intersercionTimePassed + m_MarchDetails.totalTravel.magnitude * (m_MarchDetails.secondIntersectionDistancePercent - m_MarchDetails.intersectionDistancePercent) / (totalSpeedSlow * forestSlowFactor);
                    break;
            }
        }

    }

    /// <summary>
    /// Estimates duration from grid distances and a given speed without creating a march. Each
    /// forest stretch is divided by speed*forestSlowFactor. For example, a 20-cell trip at speed 2
    /// takes 10 with no forest and 80 when all of it is in the forest.
    /// </summary>
    public static float GetMarchTotalTimePreview(Vector2 startPos, Vector2 endPos, float speed)
    {
        Vector2 vectorStart = startPos - WarZone.GetCenterGridCoordinates(Game.Instance.Kingdoms.GetRealKingdomId(startPos));
        Vector2 vectorEnd = endPos - WarZone.GetCenterGridCoordinates(Game.Instance.Kingdoms.GetRealKingdomId(startPos));

        Vector2 p1_zero = Vector2.zero;
        Vector2 p2_zero = Vector2.zero;

        March.MarchTravelType travelType = IntersectsForest(startPos, endPos, ref p1_zero, ref p2_zero);

        float totalTime = 0.0f;

        switch (travelType)
        {
            case MarchTravelType.StartsSlow:
                Vector2 intersection = IsPointOnSegment(vectorStart, vectorEnd, p1_zero) ? p1_zero : p2_zero;
                totalTime += Vector2.Distance(vectorStart, intersection) / (speed * forestSlowFactor);
                totalTime += Vector2.Distance(intersection, vectorEnd) / speed;
                break;
            case MarchTravelType.EndsSlow:
                intersection = IsPointOnSegment(vectorStart, vectorEnd, p1_zero) ? p1_zero : p2_zero;
                totalTime += Vector2.Distance(vectorStart, intersection) / speed;
                totalTime += Vector2.Distance(intersection, vectorEnd) / (speed * forestSlowFactor);
                break;
            // This assumes p1_zero is nearer the start, which holds because
            // GetZeroForestIntersectionPoints returns the smaller-parameter root as p1_zero.
            case MarchTravelType.SlowedMiddle:
                totalTime += Vector2.Distance(vectorStart, p1_zero) / speed;
                totalTime += Vector2.Distance(p1_zero, p2_zero) / (speed * forestSlowFactor);
                totalTime += Vector2.Distance(p2_zero, vectorEnd) / speed;
                break;
            case MarchTravelType.AllSlow:
                totalTime += Vector2.Distance(vectorStart, vectorEnd) / (speed * forestSlowFactor);
                break;
            default:
                totalTime += Vector2.Distance(vectorStart, vectorEnd) / speed;
                break;
        }
        return totalTime;
    }



    /// <summary>
    /// By the triangle inequality, X lies on segment AB exactly when |XA| + |XB| equals |AB|. The
    /// check allows an absolute tolerance of 0.001 grid units.
    /// </summary>
    public static bool IsPointOnSegment(Vector2 A, Vector2 B, Vector2 X)
    {
        return Math.Abs(Vector2.Distance(X, A) + Vector2.Distance(X, B) - Vector2.Distance(A, B)) <= 0.001;
    }

    // Where the line through A and B crosses the forest circle (radius WarZoneRadius) around the war zone
    // of A's kingdom. The points are relative to that war zone's center; false when the line misses it.
    public static bool GetZeroForestIntersectionPoints(Vector2 A, Vector2 B, ref Vector2 p1_zero, ref Vector2 p2_zero)
    {
        Vector2 center = WarZone.GetCenterGridCoordinates(Game.Instance.Kingdoms.GetRealKingdomId(A));
        Vector2 start = A - center;
        Vector2 direction = B - A;

        // Substitutes start + t*direction into x² + y² = R², giving a*t² + b*t + c = 0. Here t=0
        // is A and t=1 is B.
        float a = direction.x * direction.x + direction.y * direction.y;
        float b = 2.0f * (start.x * direction.x + start.y * direction.y);
        float c = start.x * start.x + start.y * start.y - Game.Instance.WarZoneRadius * Game.Instance.WarZoneRadius;
        float discriminant = b * b - 4.0f * a * c;

        // a is zero when A equals B, leaving no line to intersect. A negative discriminant means
        // the line passes outside the circle. In both cases the ref outputs are left unchanged.
        if (a == 0.0f || discriminant < 0.0f)
        {
            return false;
        }

        float root = (float)Math.Sqrt(discriminant);
        // The points lie on the infinite line, so t may fall outside [0, 1]; callers check them
        // with IsPointOnSegment. p1_zero always has the smaller t, and a tangent line gives the
        // same point twice.
        p1_zero = start + direction * ((-b - root) / (2.0f * a));
        p2_zero = start + direction * ((-b + root) / (2.0f * a));
        return true;
    }

    /// <summary>
    /// Sorts a path by whether each end lies strictly inside the forest circle. If both ends lie
    /// outside, the path counts as SlowedMiddle only when the midpoint of the circle's chord lies
    /// on the segment. The ref points are filled whenever the line meets the circle, whatever the
    /// result.
    /// </summary>
    public static MarchTravelType IntersectsForest(Vector2 A, Vector2 B, ref Vector2 p1_zero, ref Vector2 p2_zero)
    {
        Vector2 vectorStart = A - WarZone.GetCenterGridCoordinates(Game.Instance.Kingdoms.GetRealKingdomId(A));
        Vector2 vectorEnd = B - WarZone.GetCenterGridCoordinates(Game.Instance.Kingdoms.GetRealKingdomId(A));

        MarchTravelType travelType = MarchTravelType.Default;
        // The comparison is strict, so an end exactly on the circle counts as outside.
        if (vectorStart.magnitude < Game.Instance.WarZoneRadius)
        {
            if (vectorEnd.magnitude < Game.Instance.WarZoneRadius)
            {
                travelType = MarchTravelType.AllSlow;
            }
            else
            {
                travelType = MarchTravelType.StartsSlow;
            }
        }
        else
        {

            if (vectorEnd.magnitude < Game.Instance.WarZoneRadius)
            {
                travelType = MarchTravelType.EndsSlow;
            }

        }


        if (GetZeroForestIntersectionPoints(A, B, ref p1_zero, ref p2_zero))
        {
            Vector2 p = (p1_zero + p2_zero) / 2.0f;
            if (travelType == MarchTravelType.Default && IsPointOnSegment(vectorStart, vectorEnd, p))
            {
                travelType = MarchTravelType.SlowedMiddle;
            }
        }


        return travelType;
    }
    /// <summary>
    /// Overload for callers that need only the path type and not the crossing points.
    /// </summary>
    public static MarchTravelType IntersectsForest(Vector2 A, Vector2 B)
    {
        Vector2 p1_zero = Vector2.zero;
        Vector2 p2_zero = Vector2.zero;

        return IntersectsForest(A, B, ref p1_zero, ref p2_zero);
    }

    /// <summary>
    /// Maps elapsed time to the share of distance covered by adding up each stage. Each stage adds
    /// its clamped time divided by its duration, times its distance share. Default and AllSlow move
    /// at one rate, so they are linear.
    /// </summary>
    private Vector3 GetTraveledDistance()
    {
        float traveledPercentInMarch;
        switch (m_MarchDetails.travelType)
        {
            case MarchTravelType.SlowedMiddle:
                float firstDistancePerc = Math.Min(m_TimePassed, m_MarchDetails.intersercionTimePassed);
                float distanceSlowed = Math.Max(0, Math.Min(m_TimePassed - m_MarchDetails.intersercionTimePassed, m_MarchDetails.secondIntersectionTimePassed - m_MarchDetails.intersercionTimePassed));
                float middleDistance = m_MarchDetails.secondIntersectionDistancePercent - m_MarchDetails.intersectionDistancePercent;
                float secondDistance = Math.Max(0, m_TimePassed - m_MarchDetails.secondIntersectionTimePassed);

                // Each term is clamped to its own stage, so finished stages add their full share
                // and later stages add zero until they begin.
                traveledPercentInMarch = firstDistancePerc / m_MarchDetails.intersercionTimePassed * m_MarchDetails.intersectionDistancePercent + distanceSlowed / (m_MarchDetails.secondIntersectionTimePassed - m_MarchDetails.intersercionTimePassed) * (middleDistance) + secondDistance / (TotalTime - m_MarchDetails.secondIntersectionTimePassed) * (1.0f - m_MarchDetails.secondIntersectionDistancePercent);
                break;
            case MarchTravelType.StartsSlow:
            case MarchTravelType.EndsSlow:
                // One formula serves both cases. The stage times from ComputeMarchDetails already
                // record which side is slow. For the StartsSlow example, t=20 gives 20/40*0.5 =
                // 0.25, and t=42 gives 0.5 + 2/5*0.5 = 0.7.
                firstDistancePerc = Math.Min(m_TimePassed, m_MarchDetails.intersercionTimePassed);
                distanceSlowed = Math.Max(0, m_TimePassed - m_MarchDetails.intersercionTimePassed);
                traveledPercentInMarch = firstDistancePerc / m_MarchDetails.intersercionTimePassed * m_MarchDetails.intersectionDistancePercent + distanceSlowed / (TotalTime - m_MarchDetails.intersercionTimePassed) * (1.0f - m_MarchDetails.intersectionDistancePercent);
                break;
            default:
                traveledPercentInMarch = m_TimePassed / TotalTime;
                break;
        }



        // The world-space totalTravel is scaled by that share. Z is kept at 0, so the sprite stays
        // on the map plane.
        return new Vector3(m_MarchDetails.totalTravel.x * traveledPercentInMarch, m_MarchDetails.totalTravel.y * traveledPercentInMarch, 0);

    }

    /// <summary>
    /// The declared values are what the animator's Direction integer receives, and they differ from
    /// the order of TranslateToDirections' array.
    /// </summary>
    public enum Direction
    {
        South,
        West,
        North,
        East,
        SouthEast,
        SouthWest,
        NorthWest,
        NorthEast
    }

    /// <summary>
    /// RallyStart is set explicitly to -1, so None is 0 and each later member counts up from there.
    /// </summary>
    public enum Type
    {
        RallyStart = -1,
        None,
        Attack,
        Return,
        Gather,
        Scout,
        ScoutReturn,
        ReturningAttack,
        Trade,
        ReturningTrade,
        AttackMonster,
        ReturningAttackMonster,
        Reinforce,
        ReturningReinforce,
        RallyJoin,
        Rally
    }

    public enum MarchOwner
    {
        User,
        Alliance,
        Enemy
    }

    /// <summary>
    /// Where the forest circle slows a path: nowhere, only between the ends, at the start, at the
    /// end, or over the whole path.
    /// </summary>
    public enum MarchTravelType
    {
        Default,
        SlowedMiddle,
        StartsSlow,
        EndsSlow,
        AllSlow
    }

    /// <summary>
    /// Fractions are shares of the trip length from the start. The two times are elapsed seconds at
    /// the first and second forest crossings, and totalTravel is the world offset from start to
    /// finish.
    /// </summary>
    private struct MarchDetails
    {
        public MarchTravelType travelType;
        public float intersectionDistancePercent;
        public float secondIntersectionDistancePercent;
        public float intersercionTimePassed;
        public float secondIntersectionTimePassed;
        public Vector3 totalTravel;
    }
}
