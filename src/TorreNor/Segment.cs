/*
 * Small 2D geometry types: an intersection result that may hold a point, and a bounded segment
 * that can measure a point's distance and position along it.
 */
using UnityEngine;

namespace TorreNor
{
    public struct IntersectResult
    {
        public bool isExist;
        public Vector2 _position;

        public IntersectResult(bool isExist, Vector2 position)
        {
            this.isExist = isExist;
            _position = position;
        }
        public IntersectResult(Vector2 position)
            : this(false, position)
        {
        }

        /// <summary>
        /// Setting position marks the result as existing; the single-argument constructor does not.
        /// </summary>
        public static readonly IntersectResult noExist = new IntersectResult(false, Vector2.zero);

        public Vector2 position
        {
            get { return _position; }
            set
            {
                isExist = true;
                _position = value;
            }
        }

        public override string ToString()
        {
            if (isExist)
                return "IntersectResult: (" + position.x + ", " + position.y + ").";
            else
                return "IntersectResult: no exist.";
        }
    }

    public struct Segment // segment of line with bound ends
    {
        Vector2 _start;
        Vector2 _end;
        Vector2 _center;

        public Segment(Vector2 start, Vector2 end)
        {
            _start = start;
            _end = end;
            // The centre is computed once here because the struct's fields never change after
            // construction.
            _center = 0.5f * (_start + _end);
        }
        public Vector2 start { get { return _start; } }
        public Vector2 end { get { return _end; } }
        public Vector2 center { get { return _center; } }

        /// <summary>
        /// x is the signed perpendicular distance (cross product over length, positive to the left
        /// of start to end); y is the projection k, 0 at start and 1 at end. Example: segment
        /// (0,0)-(2,0) and point (1,1) give (1, 0.5).
        /// </summary>
        public Vector2 GetDistanceK(Vector2 point) // return vector(distance, k)
        {
            Vector2 my = end - start;
            float d = my.sqrMagnitude;
            float l = Mathf.Sqrt(d);
            point -= start;
            return new Vector2((my.x * point.y - my.y * point.x) / l, (my.x * point.x + my.y * point.y) / d); 
        }

        /// <summary>
        /// Linear interpolation; values of k outside 0 to 1 reach past the ends.
        /// </summary>
        public Vector2 GetPoint(float k)
        {
            return (1.0f-k) * start + k * end;
        }
    }
}
